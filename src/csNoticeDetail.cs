/*
 * Creates a notice detail popup from a prefab and reports when it closes. getComponentFromPrefab
 * instantiates the object through getObjectFromPrefab, which parents it, sets scale 0.1 and local
 * z -300. It then fetches the csNoticeDetail component. OnClose first runs the inherited OnBack
 * and then raises evClose for any subscriber.
 */
using UnityEngine;

public class csNoticeDetail : csPopupComponentBase {
    public static csNoticeDetail getComponentFromPrefab(GameObject parent){
        csNoticeDetail component = null;
        GameObject item = getObjectFromPrefab(parent);
        
        component = item.GetComponent<csNoticeDetail>();
        
        // When the prefab carries no csNoticeDetail, the error is logged and null is returned, so
        // callers have to check the result.
        if (component == null) {
            Debug.LogError("csNoticeDetail is null !!!");
        }
    
        return component;
    }
    
    public static GameObject getObjectFromPrefab(GameObject parent){
        string path = C.getPrefabPath() + "Notice/NoticeDetail";
        GameObject item = (GameObject)Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity);
        
        if(item == null) {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
    
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);
        
        return item;
    }
    
    
    
    
    
    #region delegate
    public delegate void CloseNoticeDetail();
    #endregion

    #region event
    public event CloseNoticeDetail evClose;
    #endregion
    
    #region private variable
    #endregion
    
    #region unity
    protected override void Awake() {
        base.Awake();
    }

    protected override void Start () {
        base.Start();
    }
    
    void OnDestroy(){
    }

    protected override void Update () {
        base.Update();
    }
    #endregion
    
    #region callback
    /// <summary>
    /// OnBack runs before subscribers are notified, so the inherited back handling has already
    /// happened when evClose fires.
    /// </summary>
    private void OnClose()
    {
        OnBack();
        
        if (evClose != null) {
            evClose();
        }
    }
    #endregion
}
