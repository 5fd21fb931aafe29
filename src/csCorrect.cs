/*
 * Shows a short-lived quiz result overlay. getObjectFromPrefab builds it under a parent at scale
 * 0.1 and local z -300. Awake calls ScaleAnimationShow and adds a collider if needed, and Start
 * plays a sound and calls OnBack half a second later. OnBack hands the method name close to
 * ScaleAnimationClose; close raises evClose and destroys the object.
 */
using UnityEngine;

public class csCorrect : MonoBehaviour {
    #region public variable
    public delegate void OnClose();
    public event OnClose evClose;
    #endregion
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Quiz/Correct";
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
        // A collider is added only when the prefab lacks one, so a collider already set in the
        // prefab is left unchanged.
        if (gameObject.GetComponent<BoxCollider>() == null) {
			BoxCollider col = gameObject.AddComponent<BoxCollider>();
			col.center = new Vector3(0f, 0f, 1f);
			col.size = new Vector3(96000, 64000, 1f);
        }
    }
    void Start()
    {
        // Invoke finds OnBack by name after 0.5 seconds, so renaming that method breaks this call
        // without a compile error.
        Invoke("OnBack", 0.5f);
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        string file_path = "Sound/se31";
        GM.SoundManager.play( file_path );
    }
    void OnBack()
    {
        csAssistFunc.ScaleAnimationClose(gameObject, "close");
    }
    void close(){
        if (evClose != null) {
            evClose();
        }
        
        Destroy(gameObject);
    }
}
