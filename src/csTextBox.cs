using UnityEngine;

/// <summary>
/// Toggles the serialized _obj on each click instead of toggling itself.
/// </summary>
public class csTextBox : MonoBehaviour {
    [SerializeField]
    private GameObject _obj;
    // Use this for initialization
    void Start () 
	{
    }
    
	// Update is called once per frame
	void Update () 
	{
	}
    
    private void OnClick()
    {
        MyDebug.Log("OnSelectObject");
        // Flips _obj between active and inactive.
        if(_obj.activeSelf == false)
            _obj.SetActive(true);
        else
            _obj.SetActive(false);
    }
}
