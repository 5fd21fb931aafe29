/*
 * Works like csCorrect but with the "Quiz/Wrong" prefab and the se32 sound. It is instantiated
 * under a parent and given a collider if it lacks one. It plays the sound in Start and calls
 * OnBack by name half a second later. close raises evClose before destroying the object.
 */
using UnityEngine;

public class csWrong : MonoBehaviour {
    #region public variable
    public delegate void OnClose();
    public event OnClose evClose;
    #endregion
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Quiz/Wrong";
        GameObject item = (GameObject)Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity);
        if(item == null) {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        item.transform.localPosition = new Vector3(0f, 0f, -300f);
        return item;
    }
    void Awake() {
        csAssistFunc.ScaleAnimationShow(gameObject);
        if (gameObject.GetComponent<BoxCollider>() == null) {
			BoxCollider col = gameObject.AddComponent<BoxCollider>();
			col.center = new Vector3(0f, 0f, 1f);
			col.size = new Vector3(96000, 64000, 1f);
        }
    }
    void Start() {
        // The delay is in seconds, and the string must match OnBack's name for Invoke to find it.
        Invoke("OnBack", 0.5f);
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        string file_path = "Sound/se32";
        GM.SoundManager.play( file_path );
    }
    void OnBack() {
        csAssistFunc.ScaleAnimationClose(gameObject, "close");
    }
    void close(){
        if (evClose != null) {
            evClose();
        }
        
        Destroy(gameObject);
    }
}
