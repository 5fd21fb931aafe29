/*
 * Popup for buying a set item. Init stores the set info and passes its item list to the list
 * manager, and Start shows the set's contents. A buy action hands the stored info to evClickBuy
 * listeners and then closes the popup.
 */
using UnityEngine;

public class csBuySetItem : csPopupComponentBase {

	[SerializeField] private csBuySaleListManager _itemListManager;
	[SerializeField] private UILabel _labelTitle;
	[SerializeField] private UILabel _labelMyCoin;
	[SerializeField] private UILabel _labelAllCoin;
	[SerializeField] private UILabel _labelDetail;
	[SerializeField] private GameObject _objCoin;

	private csSetItemInfo _set_item_info;
	private bool isSendBuy;
	private string _strTitle = string.Empty;

	//	//구입 클릭 이벤트
	public delegate void ClickBuy(csSetItemInfo Info);
	public event ClickBuy evClickBuy;

	//	//취소 클릭 이벤트
	public delegate void CancelBuy();
	public event CancelBuy evCancelBuy;

	/// <summary>
	/// Loads the popup prefab, puts it under the given parent at a 0.1 scale and a local z of -500,
	/// and returns it.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string setPopPath = C.getPrefabPath() + "Common/BuySetItem";
		
		GameObject newObject = Instantiate(Resources.Load(setPopPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if (newObject == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		newObject.transform.parent = parent.transform;		
		newObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(newObject.transform, -500.0f);
		
		return newObject;	
	}	

	protected override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// Init must run before Start, because Start reads the stored info.
	/// </summary>
	protected override void Start () {
		base.Start ();

		
		_labelDetail.text = _set_item_info.Contents;
	}
	
	/// <summary>
	/// When no listener is attached, nothing happens, and the popup is not closed either.
	/// </summary>
	private void OnBuy()
	{
		if (evClickBuy != null) {
			evClickBuy (_set_item_info);
			OnClose ();
		}
	}

	private void OnClose()
	{
		OnBack ();
	}

	public void Init( csSetItemInfo info )
	{
		_set_item_info = info;
		_itemListManager.InitItemsIds (info.Items);
	}	
}
