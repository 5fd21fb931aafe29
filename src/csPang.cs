/*
 * Plays a short burst by changing a panel's clip area, then removes itself after 0.3 seconds.
 */
using UnityEngine;

public class csPang : MonoBehaviour
{
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TeaTime/Pang";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        item.transform.localPosition = new Vector3(0, -200, 9);

        return item;
    }

    void Awake()
    {
        // Passes the range 100 to 300, 0.15 seconds, EaseOutQuad and the name of Pang, whose float
        // argument sizes the clip square.
        iTweenManager.PlayWithHashTable(100f, 300f, 0.15f, "Pang", "EaseOutQuad", gameObject);
    }

    // Use this for initialization
    void Start()
    {
        Invoke("close", 0.3f);
    }

    void Pang(float v)
    {
        // The clip area stays centred, so a v of 200 shows a 200 by 200 square around the panel's
        // origin.
        GetComponent<UIPanel>().clipRange = new Vector4(0, 0, v, v);
    }

    private void close()
    {
        Destroy(gameObject);
    }
}
