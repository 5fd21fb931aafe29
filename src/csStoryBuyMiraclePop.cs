/*
 * Yes/no popup that spends one miracle item on the current story stage. Yes sends the use request
 * with the current part, character and stage, and only a successful reply closes the popup and
 * raises evYes. No and close shut the popup at once and raise evNo.
 */
using UnityEngine;

public class csStoryBuyMiraclePop : csPopupComponentBase {

	public delegate void OnClick();
	
	public event OnClick evYes;
    public event OnClick evNo;

    [SerializeField]
    private UITexture	textureThumb;



    public static GameObject getObjectFromPrefab( GameObject parent ) {
        string strPath	= C.getPrefabPath() + "Story/StoryBuyMiraclePop";
        Object obj		= Resources.Load( strPath );
        GameObject item	= Instantiate( obj , new Vector3( 0, 0, 0 ) , Quaternion.identity ) as GameObject;
        if( item == null ) {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3( 0.100f , 0.100f , 1f );
        csAssistFunc.LocalTransformSetZ( item.transform , -300.0f );

        return item;
    }

	protected override void Awake () {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
        // The thumbnail is cleared on start, so any texture set on the prefab is not shown.
        textureThumb.mainTexture = null;
	}

    private void OnYes() {
        // The item ID comes from the sale_item_list_02 key, and the count is fixed at one.
        string[] paramData = {
            "item_id",  csGameManager.GetKeyItem("sale_item_list_02"),
            "cnt",      "1",
            "part_no",   GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
            "char_no",  GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
            "stage_no", GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString()
		};
        GM.NetManager.SendPacket(paramData, csNetManager.Url_Type.ShopUseMiracle, this.gameObject, ReceiveData);
    }

    private void OnNo() {
        OnBack();

        if (evNo != null)
        {
            evNo();
        }
    }

    private void OnClose() {
        OnBack();

        if (evNo != null) {
            evNo();
        }
    }

    /// <summary>
    /// A failed result check leaves the popup open with no event raised. Only a null or empty reply
    /// returns false.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty)) {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);
        Debug.Log("story Receive type : " + type);
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopUseMiracle:
                    OnBack();
                    if (evYes != null)
                    {
                        evYes();
                    }
                    break;
            }
        }

        return true;
    }
}
