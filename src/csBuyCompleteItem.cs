/*
 * Popup shown after a purchase, displaying the obtained item's image and name. GetItemId must be
 * set after getObjectFromPrefab and before Start runs, because Start looks the item up by that id.
 * The OK and close handlers each raise their own event, if it has a subscriber, and then call
 * OnBack.
 */
using System;
using System.Text;
using UnityEngine;

public class csBuyCompleteItem : csPopupComponentBase {
    public delegate void ActionOK();
    public delegate void CloseGetItemPop();

    public event ActionOK evActionOK;
    public event CloseGetItemPop evClosePop;

    [SerializeField] private UILabel _labelGetItemInfo; // 얻은 아이템 설명 라벨
    [SerializeField] private UITexture _textureScenarioItemImage; // 시나리오 아이템 이미지이며 트로피 아이템 이미지를 보여주기 위해 변수명은 그대로 둠.
    string _getItemId; // 얻은 아이템 ID

    /// <summary>
    /// 오브젝트 생성
    /// </summary>
    /// <param name="parent">Parent.</param>
    public static GameObject getObjectFromPrefab(GameObject parent) {
		string prefab_path = C.getPrefabPath()+"Common/BuyCompleteItem";
        GameObject item = Instantiate(Resources.Load(prefab_path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);

        return item;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        
        csItemInfo _temp = csGameManager.GetItemInfo(_getItemId);
        
        // 이미지
        if (C.IsLoadResource) {
			Texture myTex = ResourcesLoadFromLocal.Load("Item/" + _temp.ItemId);
			_textureScenarioItemImage.mainTexture = myTex;
		} else {
			ResourcesLoadFromLocal www = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
			www.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"),_temp.ItemId,_textureScenarioItemImage);
		}
        
        // "@s1" in the US000010 text is replaced with the item's name.
        _labelGetItemInfo.text = csGameManager.GetString("US000010").Replace("@s1", _temp.Name);
    }

    void OnDestroy() { }

    // Update is called once per frame
    protected override void Update() {
        base.Update();
    }
    
    /// <summary>
    /// 확인버튼
    /// </summary>
    void OnOK() {
        if (evActionOK != null) {
            evActionOK();
        }
        OnBack();
    }
    
    /// <summary>
    /// 닫기 팝업
    /// </summary>
    private void OnClosePop()
    {
        if (evClosePop != null) {
            evClosePop();
        }
        OnBack();
    }
    
    /// <summary>
    /// 얻을 아이템 ID
    /// </summary>
    public string GetItemId {
        // Write-only; the id is read only in Start.
        set { _getItemId = value; }
    }
}
