using UnityEngine;

public class csiOSWithoutOff : MonoBehaviour 
{
    // Use this for initialization
    void Awake()
    {
        // Also runs in the editor, whose platform differs, so the object survives only on iOS
        // devices.
        if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
          Destroy(gameObject);
        }
        
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update () {

    }
}
