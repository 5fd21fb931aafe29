using UnityEngine; 

/// <summary>
/// Loads the same StoryUseItem prefab as csStoryUseItem.
/// </summary>
public class csStoryUseScopePop : csPopupComponentBase
{
    public delegate void OnClick();
    public event OnClick        evYes;
    public event OnClick        evNo;

    public delegate void OnBuyItem();
    public event OnClick        evBuyItem;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string   path   = C.getPrefabPath() + "Story/StoryUseItem";
        // Instantiate the prefab at the world origin
        GameObject   item   = Instantiate(Resources.Load(path)
                                            , new Vector3(0.0f, 0.0f, 0.0f)
                                            , Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null" );
        }

        // Set the new object to be a child of the 'Container' object
        item.transform.parent       = parent.transform;

        // Set the new object to have the same local coordinates as its new parent
        item.transform.localScale   = new Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);

        return  item;
    }


    // Awake is called when the script instance is being loaded.
    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() 
    {
        base.Start();
    }

    private void OnYes()
    {
        // Nothing is sent when Yes is pressed, whatever the Scope count, and no event fires.
        if (GM.GameInfo.HaveItemInfo.LoveScope > 0)
        {
        }
    }

    private void OnNo()
    {
        OnBack();

        if (evNo != null)
            evNo();
    }
    
    private void OnClose()
    {
        OnBack();
        
        if (evNo != null)
            evNo();
    }
}
