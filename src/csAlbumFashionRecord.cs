/*
 * Popup that shows one recorded outfit: a title with its stage, a judgment badge, the bag, dress
 * and shoe item names, and an avatar dressed in those parts. Callers create it with
 * getObjectFromPrefab, then call one Init overload, optionally followed by setHistoryData. All of
 * this has to happen before Start runs, because Start reads the stored parts, stage and type to
 * fill the UI. The Yes, No and Change handlers forward to events that owners subscribe to.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAlbumFashionRecord : csPopupComponentBase {

	#region type
	/// <summary>
	/// The values follow a pattern: the tens digit is the strength (0 little, 1 normal, 2 very) and
	/// the units digit is the style (1 beauty, 2 cute, 3 carrier).
	/// </summary>
	public enum FashionType{
		NONE			= 0,
		VERY_CUTE		= 22,
		CUTE			= 12,
		LITTLE_CUTE		= 2,
		VERY_BEAUTY		= 21,
		BEAUTY			= 11,
		LITTLE_BEAUTY	= 1,
		VERY_CARRIER	= 23,
		CARRIER			= 13,
		LITTLE_CARRIER	= 3
	}
	
	/// <summary>
	/// Maps a judgment string to the enum by exact match, so "12" gives CUTE and any unlisted text
	/// gives NONE; str must not be null, since Equals is called on it.
	/// </summary>
	public static FashionType ConvertFashionTypeFromString(string str)
	{
		FashionType enumType = FashionType.NONE;
		if(str.Equals("1")){
			enumType = FashionType.LITTLE_BEAUTY;
		}else if(str.Equals("2")){
			enumType = FashionType.LITTLE_CUTE;
		}else if(str.Equals("3")){
			enumType = FashionType.LITTLE_CARRIER;
		}else if(str.Equals("11")){
			enumType = FashionType.BEAUTY;
		}else if(str.Equals("12")){
			enumType = FashionType.CUTE;
		}else if(str.Equals("13")){	
			enumType = FashionType.CARRIER;
		}else if(str.Equals("21")){
			enumType = FashionType.VERY_BEAUTY;
		}else if(str.Equals("22")){
			enumType = FashionType.VERY_CUTE;
		}else if(str.Equals("23")){
			enumType = FashionType.VERY_CARRIER;
		}
		return enumType;		
	}

	public enum SceneType{
		NONE = 0,
		ALBUM,
		FASHION_CHECK
	}

	#endregion

	#region members & Uis
	[SerializeField]
	private UILabel labelBag = null;
	[SerializeField]
	private UILabel labelDress = null;
	[SerializeField]
	private UILabel labelShoes = null;
	[SerializeField]
	private UILabel labelTitel = null;
	[SerializeField]
	private UISprite spriteState = null;
	[SerializeField]
	private UISprite SpriteAvatarBG = null;
	
	private string _stage = string.Empty;
	private string _persent = string.Empty;
	
	private Dictionary<string, string> _avatarParts = null;	// アバターのパーツ情報.
	
	private FashionType _type = FashionType.NONE;

	private GameObject _objAvatarW = null;

	#endregion
	
	#region Proeprties
	public event PopupActionYes evActionYes;
	public event PopupActionNo evActionNo;
	public event PopupActionNo evActionChange;
	
	public GameObject ObjAvatarW {
		get { return _objAvatarW;}
	}
	#endregion
	#region function
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string uri = C.getPrefabPath()+"Album/Fashion/AlbumFashionRecord";
		GameObject item = Instantiate(Resources.Load(uri), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(item == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);
		
		return item;
	}
	#endregion
	#region MonoBehaviour functions
	
	// Use this for initialization

	protected override void Awake(){
		base.Awake ();
	}

	protected override void Start () {
		// 先にスーパークラスの描画系の処理流す.
		base.Start ();

		if(labelTitel != null){
		}

		if(spriteState != null){
			// Picks the badge sprite from the stored type, e.g. BEAUTY (11) gives
			// fashion_check_btn_elegant_02; beauty types use the elegant sprites and carrier types
			// the neat ones.
			switch(this._type){
				case FashionType.NONE:
					spriteState.spriteName = "fashion_check_btn_normal";
					break;
				case FashionType.VERY_BEAUTY:
					spriteState.spriteName = "fashion_check_btn_elegant_03";
					break;
				case FashionType.BEAUTY:
					spriteState.spriteName = "fashion_check_btn_elegant_02";
					break;
				case FashionType.LITTLE_BEAUTY:
					spriteState.spriteName = "fashion_check_btn_elegant_01";
					break;
				case FashionType.VERY_CUTE:
					spriteState.spriteName = "fashion_check_btn_cute_03";
					break;
				case FashionType.CUTE:
					spriteState.spriteName = "fashion_check_btn_cute_02";
					break;
				case FashionType.LITTLE_CUTE:
					spriteState.spriteName = "fashion_check_btn_cute_01";
					break;
				case FashionType.VERY_CARRIER:
					spriteState.spriteName = "fashion_check_btn_neat_03";
					break;
				case FashionType.CARRIER:
					spriteState.spriteName = "fashion_check_btn_neat_02";
					break;
				case FashionType.LITTLE_CARRIER:
					spriteState.spriteName = "fashion_check_btn_neat_01";
					break;
			}
		}
		spriteState.MakePixelPerfect();
		// The title is the ETC00005 string with each "@d" replaced by the stage, so a number from
		// setHistoryData shows only if it was called after Init.
		labelTitel.text = csGameManager.GetString("ETC00005").Replace("@d", this._stage);
		SetLabelFromItem("MO", labelBag);
		SetLabelFromItem("DR", labelDress);
		SetLabelFromItem("SH", labelShoes);
		setAvatarParts();
	}

	/// <summary>
	/// A missing part key leaves the label active with empty text; otherwise the label shows the
	/// name from that item's avatar info.
	/// </summary>
	private void SetLabelFromItem(string partsKey, UILabel lbl) {
		if(!_avatarParts.ContainsKey(partsKey)){
			lbl.gameObject.SetActive(true);
			lbl.text = string.Empty;
			return;
		}
		csAvatarItemInfo itemInfo = csGameManager.GetAvatarInfo(_avatarParts[partsKey]);
		string name = itemInfo.Name;
		lbl.text = name;
	}
	
	// アバターw を設定する.
	private void setAvatarParts() {
		// The avatar is created only once, under the scene object named AvatarW, and placed at
		// x=0, y=0; later calls just re-apply the stored parts to it.
		GameObject avatarWObj = GameObject.Find("AvatarW");
		if (_objAvatarW == null) {
			_objAvatarW = csAvatarW.getObjectFromPrefab(avatarWObj);
			csAssistFunc.LocalTransformSetXAndY(_objAvatarW.transform,0,0);
		}
		_objAvatarW.GetComponent<csAvatarW>().setAvatarImagesFromDic(_avatarParts);
	}

	#endregion

	#region Init Method
	/// <summary>
	/// Copies the parts so that later changes by the caller do not reach the popup.
	/// </summary>
	public void Init(Dictionary<string, string> avatarParts, string stage, FashionType type){
		_avatarParts = new Dictionary<string, string>(avatarParts);
		_stage = stage;
		_type = type;
	}

	/// <summary>
	/// Keeps the caller's dictionary itself, not a copy, and leaves the stage unchanged, so the
	/// title shows an empty stage unless setHistoryData is called.
	/// </summary>
	public void Init(Dictionary<string, string> avatarParts, FashionType type, SceneType scene_type)
	{
		_avatarParts = avatarParts;
		_type = type;
	}

	/// <summary>
	/// Takes parts, stage and type from an album entry, copying its parts dictionary.
	/// </summary>
	public void Init(csAlbumFashionInfo info, SceneType scene_type)
	{
		_avatarParts = new Dictionary<string, string>(info.AvatarParts);
		_stage = info.StageNo;
		_type = info.Type;
	}

	/// <summary>
	/// Overwrites the stage set by Init, so it must come after Init; the percent is kept as text.
	/// </summary>
	public void setHistoryData(int storyNum, int percent)
	{
		_stage = storyNum.ToString();
		_persent = percent.ToString();
	}
	#endregion

	#region event Handler
	public delegate void PopupActionYes();
	public delegate void PopupActionNo();
	public delegate void PopupActionChange();
	
	/// <summary>
	/// ダイアログのYESボタンが押下された場合のハンドラ
	/// </summary>
	private void OnYes() {
		// The event is raised only when someone has subscribed to it.
		if(evActionYes != null) evActionYes();
		// Yes is the only handler that goes on to call OnBack after raising its event.
		OnBack();
	}
	
	/// <summary>
	/// ダイアログのNOボタンが押下された場合のハンドラ
	/// </summary>
	private void OnNo() {
		if(evActionNo != null) evActionNo();
		
	}

	/// <summary>
	/// ダイアログのChangeボタンが押下された場合のハンドラ
	/// </summary>
	private void OnChange() {
		if(evActionChange != null) evActionChange();
		
	}
	#endregion
	
}
