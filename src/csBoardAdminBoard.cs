/*
 * A popup that lists board posts fetched from the server, ten per page. getObjectFromPrefab
 * attaches it to a parent at 0.1 scale and local z -300. Start starts the table and asks for page
 * 1. receiveData works out the page count and adds one list item for each returned board entry.
 * Clicking an item closes the popup and passes that item's csBoardInfo to the subscribers of
 * evClickItem. A request error shows a popup and also closes the board.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class csBoardAdminBoard : csPopupComponentBase
{ 
	[SerializeField] private csDownloadManager _downloadManager;
	[SerializeField] private csTableItemManager _tableManager;
	public delegate void OnClickButton(csBoardInfo info);

	/// <summary>
	/// Stays -1 until Start sets it to 1. evAddAction compares against it so the page already shown
	/// is not requested again.
	/// </summary>
	private int currentPage = -1; 

	/// <summary>
	/// Stays 0 until the first list reply. Until then evAddAction rejects every page, because any
	/// page above 0 is greater than mMaxPage.
	/// </summary>
	private int mMaxPage;
	private OnClickButton evClickButton;	

    /// <summary>
    /// Exposes the private delegate only for adding and removing handlers, so outside code cannot
    /// invoke it.
    /// </summary>
    public event OnClickButton evClickItem
    {
		add {
			evClickButton += value;
		}
		remove {
			evClickButton -= value;
		}
    }

    public static GameObject getObjectFromPrefab(GameObject parent)
	{   
		string path = C.getPrefabPath() + "Board/BoardAdminBoard";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if ( item == null ) 
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
		}   

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3( 0.1f, 0.1f, 1f );

		csAssistFunc.LocalTransformSetZ( item.transform, -300f );

		return item;
	} 

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () { 
		base.Start (); 

		// The table update is started before the first request, so the reply has a running table
		// to add rows into.
		_tableManager.StartUpdate();
		currentPage = 1; 
		sendGetAdminList( currentPage, 10 );
	}

    public void Init()
    {

    }

	void OnDestroy(){
		// Removes the rows created by addItem when the popup is destroyed.
		_tableManager.removeAllItem();
	}
	  
	private void OnClose(){
		OnBack();
	}

	private void addItem(csBoardInfo info){
		Debug.Log ("@@@@@@@@@@"); 
		GameObject itemObj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Board/BoardAdminListItem", -1f);
		csBoardAdminListItem item = itemObj.GetComponent<csBoardAdminListItem>();
		item.Init(info);
		item.setDownloadmanager(_downloadManager);
		// Each row reports its click back to this popup, and the popup forwards it to its own
		// subscribers.
		item.evClickItem += OnClickItem;
	}

	void evAddAction(int page)
	{ 
		// Accepts only pages from 1 to mMaxPage that differ from the current page. It also does
		// nothing while GM.NetManager.isConnect is true.
		if (page <= 0 || currentPage == page || page > mMaxPage)
			return;

		if (GM.NetManager.isConnect)
			return;

		currentPage = page;
		sendGetAdminList( currentPage, 10 ); 
	}

	private void OnClickItem( csBoardInfo bi ) 
	{ 
		// The popup is closed before the subscribers get the clicked post.
		OnBack(); 
		evClickButton( bi );
	} 
	
	#region net
	void sendGetAdminList( int page, int maxList )
	{   
		// The request parameters go as alternating name and value pairs, for example
		// "page","1","max_list","10".
		string[] p = {"page", page.ToString(), "max_list", maxList.ToString() }; 
		GM.NetManager.SendPacket( p, csNetManager.Url_Type.BoardGetRenewMyList, gameObject, receiveData, receiveError );
	} 
	
	bool receiveError( csNetManager.Url_Type type, string errorMessage )
	{   
		// For the list request the raw error text is shown. For any other type the text is parsed
		// as JSON and its RES_MESSAGE is shown. Both paths then close the popup and return true.
		// Only an empty message on another type returns false without closing.
		switch( type ) { 

		case csNetManager.Url_Type.BoardGetRenewMyList:
			csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, errorMessage );
		break;    
		default:
			if (errorMessage == null || errorMessage.Equals ( string.Empty ) )
		 	   return false;

			JSONObject json = new JSONObject( errorMessage );
			csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, jsoUtil.jsoStringRead( json, kKEY.RES_MESSAGE )); 
		break; 
		} 

		OnBack();
		return true;
	} 
	
	bool receiveData( csNetManager.Url_Type type, string jsonStr )
	{   
		// An empty reply returns false. Any other reply returns true, even when jsoResultCheck
		// fails and no rows are added.
		if (jsonStr == null || jsonStr.Equals ( string.Empty ) )
			return false;
		
		JSONObject json = new JSONObject( jsonStr );  

		if (jsoUtil.jsoResultCheck(json))
		{  
			switch( type )
			{    
				case csNetManager.Url_Type.BoardGetRenewMyList:

				int total_cnt = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, kKEY.TOTAL_CNT );

				// This is a ceiling division by 10: 25 gives 2 + 1 = 3 pages, 30 gives 3, and any
				// count under 10, including 0, gives 1.
				if( total_cnt < 10 ) mMaxPage = 1;
				else{
					mMaxPage = total_cnt/10;
					if( (total_cnt % 10) != 0 )
					{
					mMaxPage += 1;
					}
				}

				// The loop count comes from the BOARD_CNT field and not from the length of the
				// "boards" array, so each index up to that count is read.
				int management_cnt = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, kKEY.BOARD_CNT );

				Debug.Log ("@@@@@@@@@@");

				for (int i =0 ; i < management_cnt ; i++)
				{  

					string bidx = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.B_IDX );
					byte btype = jsoUtil.jsoByteRead( json, kKEY.RES_DATA, "boards", i, kKEY.B_TYPE ); 
					int userid = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, "boards", i, kKEY.user_id ); 
					string nickname = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.nickname ); 
						string avatarb = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.AVATAR_B );
						string avatarstr = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.AVATAR ); 
						string title = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.TITLE);
						string contents = jsoUtil.jsoStringRead( json, kKEY.RES_DATA, "boards", i, kKEY.CONTENTS);
						int readcnt = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, "boards", i, kKEY.READ_CNT);
						int bookmarkcnt = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, "boards", i, kKEY.BOOKMARK_CNT); 
						int commentcnt = jsoUtil.jsoIntRead( json, kKEY.RES_DATA, "boards", i, kKEY.COMMENT_CNT); 
						string registdate = jsoUtil.jsoStringRead(json, kKEY.RES_DATA, "boards", i, kKEY.REGISTDATE);
						addItem(new csBoardInfo(bidx, btype, userid, nickname, avatarb, avatarstr, title, contents, readcnt, bookmarkcnt, commentcnt, registdate, (byte)0));
				}
				break;
			}
		} 

		return true;
	} 
	#endregion 
}
