/*
 * Pops in a small banner with a scale animation and removes it after two seconds.
 */
using UnityEngine;

public class csFever : MonoBehaviour {


    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TeaTime/Fever";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        item.transform.localPosition = new Vector3(0, 250, -50);

        return item;
    }

    void Awake()
    {
        csAssistFunc.ScaleAnimationShow(gameObject);
    }

	// Use this for initialization
	void Start ()
    {
        // Start destroys the object directly after two seconds. OnBack is the path that plays the
        // closing scale animation first, passing the name of close.
        Invoke("close", 2.0f);
	}

	void OnBack()
    {
        csAssistFunc.ScaleAnimationClose(gameObject, "close");
    }

    private void close()
    {
        Destroy(gameObject);
    }
}
