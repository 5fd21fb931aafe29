/*
 * Coin-purchase popup. The static factories instantiate a prefab under a parent at 0.1 scale and
 * local z -550; the two-argument one also records the MyCard flag in the static isMyCard. Start
 * swaps the title sprite when the mission-coin flag is on, registers SetCoin for "EC_refresh" and
 * fills the coin label; OnDestroy removes that registration. OnBuy forwards the chosen item to
 * evBuyCoin, and OnPopClose raises evClose before OnBack.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;


public class csBuyCoin : csPopupComponentBase {
	public delegate void BuyCoin(Dictionary<string, string> dic);
	public delegate void ClosePop();
	
	public event BuyCoin evBuyCoin;
	public event ClosePop evClose;

	[SerializeField] private BoxCollider frontCollider; // tween이 적용 되지 않은 최상단 bg 콜라이더 참조
	
	[SerializeField] private UISprite _spriteTitle;
	[SerializeField] private UILabel _labelCoin;

	static private bool isMyCard = false;

	private List<Dictionary<string, string>> _coinItemList;
	
	/// <summary>
	/// Gets the object from prefab.
	/// </summary>
	/// <returns>The object from prefab.</returns>
	/// <param name="parent">Parent.</param>
	public static GameObject getObjectFromPrefab(GameObject parent, bool is_mycard) {
		MyDebug.Log("isMyCard : " + is_mycard);
		csGameManager GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csGameManager>();
		string prefab_path = string.Empty;
		isMyCard = is_mycard;
		if( is_mycard ) {
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_MyCard";
		} else {
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_Google";
		}
		GameObject item = Instantiate(Resources.Load(prefab_path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if (item == null) {
			MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
			item.transform.parent = parent.transform;
			item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			csAssistFunc.LocalTransformSetZ(item.transform, -550f);
					
		return item;
	}
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		csGameManager GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csGameManager>();
		string prefab_path = string.Empty;
		// Every market case resolves to the same BuyCoin_Google prefab path.
		switch (GM.GameInfo.marketType) {
		case MaketType.ANDROID:
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_Google";
			break;
		case MaketType.IPHONE:
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_Google";
			break;
		case MaketType.Naver:
		case MaketType.SK:
		case MaketType.Rakuten:
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_Google";
			break;
		default:
			prefab_path = C.getPrefabPath()+"Common/BuyCoin_Google";
			break;
		}
		GameObject item = Instantiate(Resources.Load(prefab_path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if (item == null) {
			MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
			item.transform.parent = parent.transform;
			item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			csAssistFunc.LocalTransformSetZ(item.transform, -550f);
					
		return item;
	}

	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();

		// 골드 특가 팝업 팝업 타이틀 텍스트
		if(GM.GameInfo.bOpenMissionCoin) {
			_spriteTitle.spriteName = "coin_txt_01";
			_spriteTitle.MakePixelPerfect();
		}

		// event
		GM.registEvent("EC_refresh", gameObject, "SetCoin");
		
		SetCoin();
	}
	
	public void init(BuyCoin cb) {
		// Assigning the event inside its own class replaces every earlier subscriber rather than
		// adding one.
		evBuyCoin = cb;
	}
	
	private void OnDestroy() {
		// event
		GM.removeEvent("EC_refresh", gameObject, "SetCoin");
	}
	
	private void OnGUI() {
		
	}
	
	private void OnApplicationPause(bool WaitAMoment) {
		// Only a resume (argument false) changes anything: the front collider is turned off if it
		// is enabled, and pausing leaves it as it is.
		if( !WaitAMoment && frontCollider.enabled ) {
			frontCollider.enabled = false;
		}
	}
	
	/// <summary>
	/// Raises the buy event.
	/// </summary>
	/// <param name="dic">Dic.</param>
	private void OnBuy(Dictionary<string, string> dic) {
		Debug.Log("OnBuy");
		// With no subscriber, the purchase request is dropped without any other effect.
		if (evBuyCoin != null) {
			Debug.Log("evBuyCoin");
			evBuyCoin(dic);
		}
	}
	
	private void SetCoin() {
		// Shows UserInfo.Coin as stored; it is read again each time "EC_refresh" fires.
		_labelCoin.text = GM.GameInfo.UserInfo.Coin;
	}
	
	private void OnPopClose() {
		if (evClose != null) {
			evClose();
		}
		// evClose listeners run before OnBack is called.
		OnBack();
	}
}
