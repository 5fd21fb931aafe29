/*
 * Popup asking whether to use an item. InitSaleId, called before Start, stores the item and adds
 * the caller's handlers. Start fills the labels and the image, and OnUse and OnCancel raise the
 * matching handler and then close the popup through OnBack.
 */
using UnityEngine;

public class csUseItem : csPopupComponentBase {

	public delegate void UseItem (csItemInfo itemInfo);
	public delegate void Cancel (csItemInfo itemInfo);

	[SerializeField]
	private UILabel _labelItemDetail;

	[SerializeField]
	private UILabel _labelQuestion;

	private csItemInfo _itemInfo;

	[SerializeField]
	private UITexture _textureItem;

	/// <summary>
	/// Decides between using the item here and sending it elsewhere, but only when a move handler
	/// was given.
	/// </summary>
	private bool _isUsableThisView;
	private string _strQustion;

	// 이 씬에서 사용함
	public event UseItem _evUseItem;
	// 어디로 가서라도 무조건 사용하기
	public event UseItem _evMoveUseView;
	public event Cancel _evCancel;


	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string res = C.getPrefabPath() + "Common/UseItem";
		GameObject obj = Instantiate (Resources.Load (res), new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject; 
		
		if (obj == null) 
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		
		csAssistFunc.LocalTransformSetZ (obj.transform, -450f);
		
		return obj;
	}
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {

		base.Start();

		if(_labelItemDetail != null)
			_labelItemDetail.text = _itemInfo.Contents;

		// The default question replaces @s in string I000019 with the item name; a non-empty
		// strQuestion passed to InitSaleId overrides it.
		if(_labelQuestion != null)
			_labelQuestion.text = csGameManager.GetString("I000019").Replace("@s", _itemInfo.Name);

		if(!string.IsNullOrEmpty(_strQustion))
			_labelQuestion.text = _strQustion;

		// The image is found by ItemId under Item/ and is loaded either directly or from an asset
		// bundle, depending on C.IsLoadResource.
		if(_textureItem != null) {
			if (C.IsLoadResource)
			{
				_textureItem.mainTexture = ResourcesLoadFromLocal.Load("Item/" + _itemInfo.ItemId) as Texture;
			}
			else
			{
				ResourcesLoadFromLocal loader = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
				loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), _itemInfo.ItemId, _textureItem);
			}
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Inits the sale identifier.
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="evUse">Ev use.</param>
	public void InitSaleId(string itemId, bool isUsableThisView, string strQuestion, UseItem evUse, UseItem evCantUse, Cancel evCancel)
	{
		_itemInfo = csGameManager.GetItemInfo(itemId);
		_isUsableThisView = isUsableThisView;
		_strQustion = strQuestion;

		// Handlers are added with +=, so calling InitSaleId twice makes each event run both
		// handlers.
		_evUseItem += evUse;

		_evMoveUseView += evCantUse;

		_evCancel += evCancel;
	}

	/// <summary>
	/// Raises the use event.
	/// </summary>
	private void OnUse()
	{
		MyDebug.Log("OnUse");

		// With no move handler, the item is always used here. With one, _isUsableThisView chooses
		// between _evUseItem and _evMoveUseView, and the chosen handler runs before OnBack closes
		// the popup.
		if(_evMoveUseView != null) {

			MyDebug.Log("OnUse1");

			// 사용할 수 있는 아이템, 장비판이면 여기서 사용 해야 함, 이지역에서 사용
			if(_isUsableThisView) {
				
				MyDebug.Log("OnUse2");

				if(_evUseItem != null) {
					_evUseItem(_itemInfo);
				}

			} else {
				// 딴 곳으로 가서 해야하는 아이템
				
				Debug.Log("OnUse3");

				_evMoveUseView(_itemInfo);
			}
		} else {
			MyDebug.Log("OnUse4");

			if(_evUseItem != null) {
				_evUseItem(_itemInfo);
			}
		}

		OnBack();
	}

	/// <summary>
	/// Raises the cancel event.
	/// </summary>
	private void OnCancel()
	{
		if(_evCancel != null) {
			_evCancel(_itemInfo);
		}

		OnBack();
	}
}
