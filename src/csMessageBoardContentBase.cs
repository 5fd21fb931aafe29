/*
 * Shows one page of a user's guestbook comments and handles posting, deleting and visiting
 * commenters. setType and setUserId must run before Init, because the list request sends both the
 * stored type and the stored user id. Init clears the table and asks for page 1. receiveData turns
 * each GuestBookGetList reply into list items. A successful add or delete clears the table and
 * reloads page 1. Each created item reports remove and visit clicks back here, which lead to a
 * confirm popup and then a delete request or a scene change.
 */
using UnityEngine;

public class csMessageBoardContentBase : csTabContentBase {
	
	/// <summary>
	/// Subclasses use this as the upper bound on comment length before calling sendComment.
	/// </summary>
	protected const int kMAX_COMMENT_LEN = 50;
	
	[SerializeField] private csDownloadManager _downloadManager;
	[SerializeField] private csTableItemManager _tableManager;
	
	private string user_id = string.Empty;
	
	/// <summary>
	/// Set by setUserId and passed to every item created afterwards. Items made before a later
	/// setUserId keep the old value.
	/// </summary>
	private bool isMine;
	
	/// <summary>
	/// Stays -1 until Init or a reload sets it to 1. evAddAction compares against it to skip repeat
	/// requests.
	/// </summary>
	protected int currentPage = -1;
	/// <summary>
	/// Recomputed from total_cnt on each list reply, at 10 comments per page.
	/// </summary>
	protected int mMaxPage;
	
	/// <summary>
	/// Holds the text of the first entry of the most recent list reply. It is emptied at the start
	/// of each reply, so it stays empty when the page has no entries.
	/// </summary>
	private string _lastedComment = string.Empty;
	
	private eMessageType type = eMessageType.Visit;
	
	protected override void Awake () {
		base.Awake();
	}
	
	protected override void Start () {
		base.Start();
	}
	
	public override void Init ()
	{
		base.Init ();
		
		// Starts from an empty table, then always requests page 1 with 10 entries for the stored
		// user id.
		_tableManager.removeAllItem();
		_tableManager.StartUpdate();
		
		currentPage = 1;
		sendGetCommentList(currentPage,10,user_id);
	}
	
	public void setType(eMessageType type)
	{
		this.type = type;
	}
	
	public void setUserId(string user_id)
	{
		this.user_id = user_id;
		// isMine is true only when the board belongs to the logged-in user.
		isMine = this.user_id.Equals(GM.GameInfo.UserInfo.UserID);
	}
	
	public virtual csFanclubCommentListItem Add(csFanclubCommentInfo info)
	{
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "FanClub/FanclubCommentListItem",-1f);
		
		csFanclubCommentListItem obj = item.GetComponent<csFanclubCommentListItem>();
		obj.Init(info,isMine);
		obj.setDownloadmanager(_downloadManager);
		obj.evRemove += evRemoveComment;
		obj.evVisit += evVisit;
		
		return obj;
	}
	
	public override void ViewClear ()
	{
		base.ViewClear ();
	}
	
	private void evRemoveComment(csFanclubCommentInfo commentInfo)
	{
		// The comment id is passed as the popup key so that evRemoveYes receives it and can send
		// it to the server.
		csPopup.showPopupYESNO(commentInfo.CommentId,string.Empty,csGameManager.GetString("A000005"),evRemoveYes,null);
	}
	
	private void evRemoveYes(string key)
	{
		sendRemoveComment(key);
	}
	
	/// <summary>
	/// The key is ignored. The list is rebuilt from page 1 so the deleted entry disappears and
	/// paging restarts.
	/// </summary>
	private void evRemoveComplete(string key)
	{
		_tableManager.removeAllItem();
		_tableManager.StartUpdate();
		
		currentPage = 1;
		sendGetCommentList(currentPage,10,user_id);
	}
	
	/// <summary>
	/// Evs the visit from message board content base.
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	private void evVisit(csFanclubCommentInfo info)
	{
		MyDebug.Log("OnVisit " + info.Nickname + " " + info.UserId);
		// Clicking your own comment does nothing; no prompt is shown.
		if( info.UserId.Equals(GM.GameInfo.UserInfo.UserID) )
			return;
		csPopup.showPopupYESNO(string.Empty,string.Empty,csGameManager.GetString("FR00016").Replace("@s",info.Nickname),
			(string key) => { 
				// On confirm, the lambda's captured info supplies the commenter's user id, and the
				// scene moves to that user's friend room.
				csSwapFriendUserData swapFriendData = new csSwapFriendUserData(csGameManager.SceneState.RANKING,2,0,info.UserId);
				
				GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, (csSceneSwapData)swapFriendData);
				
				
			},null);
	}
	
	private void evAddAction(int page)
	{
		// Ignores pages below 1, above mMaxPage or equal to the current page. For example, with
		// mMaxPage 3, page 4 is dropped. It also returns while NetManager.isConnect is true. Items
		// of the new page are appended; the table is not cleared here.
		if(page <= 0 || this.currentPage == page || page > this.mMaxPage)
			return;
		
		if(GM.NetManager.isConnect)
			return;

		currentPage = page;
		sendGetCommentList(currentPage,10,user_id);	
	}
	
	protected void sendComment(string comment)
	{
		// The request payload alternates keys and values.
		string[] datas =
		{
			"user_id",user_id
			,"comments",comment

		};
		
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.GuestBookAddComments,gameObject,receiveData);
	}
	
	private void sendRemoveComment(string commentId)
	{
		// idxs carries the comment id and boardid the board owner's id.
		string[] datas =
		{
			 "idxs",commentId
			,"boardid",user_id
		};
		
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.GuestBookDeleteComments,gameObject,receiveData);
	}
	
	private void sendGetCommentList(int page,int maxList,string userId)
	{			
		string[] datas =
		{
			 "page",page.ToString()
			,"max_list",maxList.ToString()
			,"user_id",userId
			,"type",((int)type).ToString()
		};
		
		// Only the list request registers receiveError. Add and delete requests pass just
		// receiveData.
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.GuestBookGetList,gameObject,receiveData,receiveError);
	}
	
	/// <summary>
	/// For the Error type the raw message is shown. Otherwise the message is parsed as JSON and its
	/// res_message is shown, unless the message is empty, which returns false with no popup.
	/// </summary>
	private bool receiveError(csNetManager.Url_Type type,string errorMessage)
	{
		if(type == csNetManager.Url_Type.Error)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK,string.Empty,errorMessage);
		}
		else
		{
			if(errorMessage == null || errorMessage.Equals(string.Empty))
			{
				return false;
			}
			JSONObject jso = new JSONObject(errorMessage);
			csPopup.showPopup(ePOPUP_TYPE.OK,string.Empty,jsoUtil.jsoStringRead(jso,"res_message"));
		}

		return true;
	}
	
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false. Any other reply returns true, even when the result check
		// fails and nothing is updated.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
			case csNetManager.Url_Type.GuestBookGetList:
				
				_lastedComment = string.Empty;
				
				int totalCnt = jsoUtil.jsoIntRead(jso,"res_data","total_cnt");
				// Gives ceil(total/10) pages, with at least 1. For 25 comments: 25/10 + 1 = 3. For
				// 20: 20/10 + 1 = 3, then the exact-multiple rule subtracts 1, giving 2. For 0 the
				// >= 10 guard keeps it at 1.
				mMaxPage = (totalCnt / 10) + 1;
				if(totalCnt >=10 && totalCnt % 10 == 0)
					mMaxPage -= 1;

				int cnt = jsoUtil.jsoIntRead(jso,"res_data","board_cnt");
				
				for(int i = 0; i < cnt; ++i)
				{
					string idx = jsoUtil.jsoStringRead(jso,"res_data","board",i,"idx");
					string comments = jsoUtil.jsoStringRead(jso,"res_data","board",i,"comments");
					// This local user_id shadows the field and holds the comment author's id. The
					// field keeps the board owner's id.
					string user_id = jsoUtil.jsoStringRead(jso,"res_data","board",i,"user_id");
					string nickname = jsoUtil.jsoStringRead(jso,"res_data","board",i,"nickname");
					string avatar = jsoUtil.jsoStringRead(jso,"res_data","board",i,"avatar");
					string registdate = jsoUtil.jsoStringRead(jso,"res_data","board",i,"registdate");
					
					byte _auto = jsoUtil.jsoByteRead(jso,"res_data","board",i,"auto");
					
					//nice_flag
					string nice_flag = jsoUtil.jsoStringRead(jso,"res_data","board",i,"nice_flag");
					
					// Only a nice_flag of exactly "Y" counts as true. The ownership argument
					// compares the author with the logged-in user.
					csFanclubCommentInfo info = new csFanclubCommentInfo(idx,user_id,nickname,comments,registdate ,false ,user_id.Equals(GM.GameInfo.UserInfo.UserID),avatar,_auto , nice_flag.Equals("Y"));
					
					Add(info);
					
					if(i == 0)
					{
						_lastedComment = comments;
					}
				}
				
				break;
				
			case csNetManager.Url_Type.GuestBookAddComments:

				// After posting, the list reloads from page 1 so the new comment is shown. Then
				// the collection count from the same reply is drawn on the MainPanel object.
				_tableManager.removeAllItem();
				_tableManager.StartUpdate();

				currentPage = 1;
				sendGetCommentList(currentPage,10,user_id);
				
				int cnt_2 = jsoUtil.jsoIntRead(jso,"res_data","collection_cnt");
				GM.DrawGetColletionItem(cnt_2,GameObject.FindGameObjectWithTag("MainPanel"));
				
				break;

			case csNetManager.Url_Type.GuestBookDeleteComments:
				
				evRemoveComplete(string.Empty);
				
				break;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// These values go into the list request's type field.
	/// </summary>
	public enum eMessageType
	{
		User = 0,
		Visit,
	}
}
