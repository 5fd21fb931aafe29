/*
 * Button for one item type in the items screen. Awake finds the game manager. Start shows a count
 * of "0" and sets the thumbnail for recommended packages from the current character. It then
 * resolves the item id from the type and fills the title and description from that item's info.
 * Using the button raises evOnBuy for the recommended type and evOnAction for every other type,
 * passing the type and item id.
 */
using UnityEngine;

public class csMyItemRootItem : MonoBehaviour
{

	[HideInInspector] private csGameManager _gm;

	[SerializeField] private csMyItems.ItemType _type;
	[SerializeField] private UISprite _spriteThumbnail;
	[SerializeField] private GameObject _objHaveCnt;
	[SerializeField] private UILabel _labelHaveCnt;
	[SerializeField] private UILabel _labelTitle;
	[SerializeField] private UILabel _labelText;

	private string _itemId;

	public csGameManager GM
	{
		get { return _gm; }
	}

	public string ItemId
	{
		get { return _itemId; }
	}

	public csMyItems.ItemType Type
	{
		get { return _type; }
	}

	public delegate void ItemOnAction(csMyItems.ItemType type, string itemId);
	public ItemOnAction evOnAction;

	public delegate void ItemOnBuy(csMyItems.ItemType type, string itemId);
	public ItemOnBuy evOnBuy;

	void Awake()
	{
		GameObject _gameObject = GameObject.FindGameObjectWithTag("GameManager");
		
		if (_gameObject == null) {
			// Without a game manager the scene is switched, and _gm stays null until getKeyItemId
			// looks it up again.
			csGameManager.MoveToGameManagerCreateScene();
			return;
		}
		
		_gm = _gameObject.GetComponent<csGameManager>();
	}
	// Use this for initialization
	void Start ()
	{
		if (_objHaveCnt != null) {
			_objHaveCnt.SetActive(true);
		}
		setItemCount("0");
		if (_type == csMyItems.ItemType.Recommand && _spriteThumbnail != null) {
			// Characters 1 to 3 get their package sprite; any other value leaves the sprite
			// unchanged.
			switch (_gm.GameInfo.CurrentStoryInfo.CurrentChar) {
			case 1 :
				_spriteThumbnail.spriteName = "pkg_01";
				break;
			case 2 :
				_spriteThumbnail.spriteName = "pkg_02";
				break;
			case 3 :
				_spriteThumbnail.spriteName = "pkg_03";
				break;
			default :
				break;
			}
		}
		_itemId = getItemId();
		if (_labelTitle != null) {
			_labelTitle.text = csGameManager.GetItemInfo(_itemId).Name;
		}
		if (_labelText != null) {
			// "@n" in the text is turned into a line break.
			_labelText.text = csGameManager.GetItemInfo(_itemId).SContents.Replace("@n", "\n");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnUse()
	{
		MyDebug.Log("itemid = " + _itemId);
		if (_type == csMyItems.ItemType.Recommand) {
			OnBuy();
		} else {
			OnItem();
		}
	}

	void OnBuy()
	{
		if (evOnBuy != null) {
			evOnBuy(_type, _itemId);
		}
	}

	void OnItem()
	{
		if (evOnAction != null) {
			evOnAction(_type, _itemId);
		}
	}

	public void setItemCount(string cnt)
	{
		if (_objHaveCnt != null) {
			_objHaveCnt.SetActive(true);
		}
		if (_labelHaveCnt != null) {
			// "@d" in the localized text is replaced by the count.
			_labelHaveCnt.text = csGameManager.GetString("SC00061").Replace("@d", cnt);
		}
	}

	public string getItemId()
	{
		return csGameManager.GetKeyItem(getKeyItemId());
	}

	string getKeyItemId()
	{
		if (_gm == null) {
			GameObject g_o = GameObject.FindGameObjectWithTag("GameManager");
			_gm = g_o.GetComponent<csGameManager>();
		}
		bool isSecondStory = (GM.GameInfo.CurrentStoryInfo.eStoryPartType == StoryPartType.SECOND) ? true : false;
		// The default key is the type's number padded to two digits, so a type value of 3 gives
		// "sale_item_list_03". Only PremiumGacha overrides it below.
		string keyItem = "sale_item_list_" + ((int)_type).ToString("00");
		switch (_type) {
		case csMyItems.ItemType.LoveTicket : {
				break;
			}
		case csMyItems.ItemType.MiracleLoveTicket : {
				break;
			}
		case csMyItems.ItemType.FullHeal : {
				break;
			}
		case csMyItems.ItemType.Recommand : {
				break;
			}
		case csMyItems.ItemType.LoveScope : {
				break;
			}
		case csMyItems.ItemType.PremiumGacha : {
				// The second story part uses a separate premium key.
				if(isSecondStory == false) {
					keyItem = "premium";
				} else {
					keyItem = "premium2nd";
				}
				break;
			}
		case csMyItems.ItemType.PremiumGacha5 : {
				break;
			}
		case csMyItems.ItemType.StoryGacha : {
				break;
			}
		}
		return keyItem;
	}
}
