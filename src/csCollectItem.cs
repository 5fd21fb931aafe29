/*
 * Displays one slot in the collection list and reports taps on its buy button. The list calls Init
 * with an item's data. Init toggles the buy and move buttons from the item's open flag, loads a
 * thumbnail chosen by item type and fills the count labels. OnBuy then hands the stored
 * CollectItemInfo to evBuyItem. CollectItemInfo is the plain data holder filled from the server's
 * collection list.
 */
using UnityEngine;

public class csCollectItem : MonoBehaviour
{
	public delegate void OnBuyItem( CollectItemInfo info );
	public event OnBuyItem evBuyItem;
	
	[SerializeField]
	private UITexture _textureThumb;
	[SerializeField] 
	private UILabel _labelCnt;
	[SerializeField]
	private UILabel _labelNeedCnt;
	[SerializeField]
	private GameObject _objBtnBuy;
	[SerializeField]
	private GameObject _objBtnMove;

	
	private CollectItemInfo _info;
	private int _position;
	private csGameManager _gm;

	void Awake()
	{
		// Needs a GameObject named "GameManager" in the scene; _gm is used by Init for story
		// items, which the list calls as soon as it shows the slot.
		_gm = GameObject.Find("GameManager").GetComponent<csGameManager>();
	}

	/// <summary>
	/// Called from the list after activation.
	/// </summary>
	public void Init( CollectItemInfo info, int position )
	{
		_info = info;
		_position = position;
		
		// The move button is optional in the prefab; when it is absent, an opened item still shows
		// the buy button.
		if ( info.IsOpen && _objBtnMove != null )
		{
			_objBtnBuy.SetActive( false );
			_objBtnMove.SetActive( true );
		}
		else
		{
			_objBtnBuy.SetActive( true );
			if ( _objBtnMove != null )
				_objBtnMove.SetActive( false );
		}
		
		Texture tex;
		string folder = string.Empty;
		string file = string.Empty;
		// Item types U and A load by item id from their own folders. S looks up the collect item
		// and names its thumbnail by character number. Any other type leaves folder and file
		// empty.
		if ( _info.ItemType.Equals( "U" ) )
		{
			folder = "Item/";
			file = _info.ItemId;
		}
		else if ( _info.ItemType.Equals( "A" ) )
		{
			folder = "AvatarItem/";
			file = _info.ItemId;
		}
		else if ( _info.ItemType.Equals( "S" ) )
		{
			csCollectItemInfo storyitem = _gm.StringManager.getCollectItem( _info.ItemId );
			folder = "Collect/";
			file = "thumb_" + storyitem.CharNo;
		}
		
		// With C.IsLoadResource set, the texture loads at once. Otherwise a loader component is
		// added that fills _textureThumb from an asset bundle under the documents path.
		if (C.IsLoadResource)
		{
			tex = (Texture)ResourcesLoadFromLocal.Load( folder + file );
			
			if ( _textureThumb != null ) 
			{
				_textureThumb.mainTexture = tex;
			}
		}
		else 
		{
			// create the local and from server both
			ResourcesLoadFromLocal abload = this.gameObject.AddComponent< ResourcesLoadFromLocal >();
			
			abload.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( folder ), file, _textureThumb );
		}

		_labelNeedCnt.text = csGameManager.GetString( "E000046" ).Replace( "@d", _info.NeedCnt.ToString() );
		// A count of 1 or less hides the count label; for example, Cnt 3 shows x3.
		if ( _info.Cnt > 1 )
		{
			_labelCnt.text = "x" + _info.Cnt.ToString();
		}
		else
		{
			_labelCnt.gameObject.SetActive( false );
		}
	}

	void Update()
	{

	}

	void OnBuy()
	{
		MyDebug.Log( "OnBuy item_id : " + _info.ItemId );

		if ( evBuyItem != null )
		evBuyItem( _info );
		else
		MyDebug.Log( "evBuyItem == null" );
	}
}

public class CollectItemInfo
{
	private string item_id = string.Empty;
	private string evt_id = string.Empty;
	private string item_type = string.Empty;
	private string name = string.Empty;
	private int cnt = 0;
	private int need_cnt = 0;
	private bool is_open = false;

	public string ItemId
	{
		get { return item_id; }
		set { item_id = value; }
	}
	
	public string EvtId
	{
		get { return evt_id; }
		set { evt_id = value; }
	}

	public string ItemType
	{
		get { return item_type; }
		set { item_type = value; }
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	public int Cnt
	{
		get { return cnt; }
		set { cnt = value; }
	}

	public int NeedCnt
	{
		get { return need_cnt; }
		set { need_cnt = value; }
	}

	public bool IsOpen
	{
		get { return is_open; }
		set { is_open = value; }
	}
}
