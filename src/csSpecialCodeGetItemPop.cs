/*
 * Popup that shows the image of one item. A caller creates it with getObjectFromPrefab and passes
 * the item id to Init, Start then loads the texture, and closing the popup changes scene.
 */
using UnityEngine;

public class csSpecialCodeGetItemPop : csPopupComponentBase {

	[SerializeField]
	private UITexture _texture;

	private string _itemId;


	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string res = "Prefabs/Common/SpecialCodeGetItem";
		GameObject obj = Instantiate (Resources.Load (res), new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject; 
		
		if (obj == null) 
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);

		csAssistFunc.LocalTransformSetZ (obj.transform, -300f);

		return obj;
	}

	// Use this for initialization
	protected override void Awake () {

		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {

		base.Start();

		// Init must run before Start, since Start reads _itemId; with no id, the texture is left
		// as it is.
		if(!string.IsNullOrEmpty(_itemId)) {
			// The image is found by the item's ItemId under Item/. Depending on C.IsLoadResource,
			// it is either loaded directly or filled into _texture from an asset bundle by an
			// added ResourcesLoadFromLocal component.
			csItemInfo itemInfo = csGameManager.GetItemInfo(_itemId);

            // 이미지 로컬
            if (C.IsLoadResource)
            {
                _texture.mainTexture = ResourcesLoadFromLocal.Load("Item/" + itemInfo.ItemId) as Texture;
            }
            else
            {
                ResourcesLoadFromLocal loader = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
                loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), itemInfo.ItemId, _texture);
            }
            // 이미지 로컬
        }
	}

	public void Init(string itemId) {
		_itemId = itemId;
	}

	private void OnDestroy()
	{
	}

	private void OnClose()
	{
		// Moves to the MAILBOX scene without stacking, passing MYROOM in the swap data.
		GM.MoveSceneNoStack(csGameManager.SceneState.MAILBOX, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
	}
}
