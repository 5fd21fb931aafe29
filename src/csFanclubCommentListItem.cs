/*
 * Renders one comment row in the comment board's table and handles its buttons. Init stores the
 * comment and the leader flag before Start runs. Start picks the own or other layout from IsMine,
 * fills in nickname, date and text, shows the remove button for own comments or for a leader, and
 * queues the avatar download. The remove and visit buttons only raise events for the board. The
 * nice button sends a request when HP is at least 10, and otherwise offers to use a candy or open
 * the shop list. Server replies update the shared game info and send ELH_refresh.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class csFanclubCommentListItem : csTableItemBase 
{
	/// <summary>
	/// Set by tag lookup in Start; OnNice and the reply handler rely on Start having run.
	/// </summary>
	private csGameManager _gm;

	private csFanclubCommentInfo _commentInfo;
	/// <summary>
	/// When true, the remove button also shows on other players' comments.
	/// </summary>
	private bool _isLeader;

	//----------------------------------------------------------
	public delegate void OnClickButton(csFanclubCommentInfo info);
    public event OnClickButton evVisit;
    //----------------------------------------------------------
    public delegate void FanclubCommentRemove(csFanclubCommentInfo info);
    public event FanclubCommentRemove evRemove;
    //----------------------------------------------------------

	private enum kObjectType
	{
		/// <summary>
		/// Each value is an index into ObjList, so this order must match the objects in ObjList. 0
		/// and 1 are the two layouts, members ending in 01 belong to the own layout and those
		/// ending in 02 to the other one, and btn_nice is index 13.
		/// </summary>
		obj_TypeMy =0,
		obj_TypeOther,

		btn_remove01,
		btn_remove02,

		label_comment01,
		label_comment02,

		label_date01,
		label_date02,

		label_nick01,
		label_nick02,

		texture_pic01,
		texture_pic02,

		sprite_bg01,
        /// <summary>
        /// Used only in the other-player layout.
        /// </summary>
        btn_nice,

	}

	public csFanclubCommentInfo CommentInfo 
	{	
		get { return _commentInfo; }	
	}

    protected override void Start()
    {
        base.Start();

		GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
		_gm = gameManager.GetComponent<csGameManager>();


		// Without an Init call CommentInfo stays null and nothing is filled in.
		if(this.CommentInfo != null)
		{
			GameObject objRemove = null;
			UILabel labelNick = null;
			UILabel labelDate = null;
			UILabel labelComment = null;
			UITexture texturePic = null;

		    if(this.CommentInfo.IsMine)
		    {
		        ObjList[(int)kObjectType.obj_TypeMy].SetActive(true);
			    ObjList[(int)kObjectType.obj_TypeOther].SetActive(false);
			    
			    objRemove = ObjList[(int)kObjectType.btn_remove01];
			    labelNick = ObjList[(int)kObjectType.label_nick01].GetComponent<UILabel>();
			    labelDate = ObjList[(int)kObjectType.label_date01].GetComponent<UILabel>();
			    labelComment = ObjList[(int)kObjectType.label_comment01].GetComponent<UILabel>();
				texturePic = ObjList[(int)kObjectType.texture_pic01].GetComponent<UITexture>();

		    }
		    else
		    {
		        ObjList[(int)kObjectType.obj_TypeMy].SetActive(false);
			    ObjList[(int)kObjectType.obj_TypeOther].SetActive(true);

			    // The nice button appears only for MessageType 2, and is then enabled or disabled
			    // by IsNice.
			    ObjList[(int)kObjectType.btn_nice].SetActive(_commentInfo.MessageType == 2);
			    
			    objRemove = ObjList[(int)kObjectType.btn_remove02];
			    labelNick = ObjList[(int)kObjectType.label_nick02].GetComponent<UILabel>();
			    labelDate = ObjList[(int)kObjectType.label_date02].GetComponent<UILabel>();
			    labelComment = ObjList[(int)kObjectType.label_comment02].GetComponent<UILabel>();
				texturePic = ObjList[(int)kObjectType.texture_pic02].GetComponent<UITexture>();
				
				csAssistFunc.SetEnableGameObject(ObjList[(int)kObjectType.btn_nice], _commentInfo.IsNice);
		    }

		    objRemove.SetActive(this.CommentInfo.IsMine || _isLeader);
			labelNick.text = this.CommentInfo.Nickname;
			labelComment.text = this.CommentInfo.Comment;
	        
			string strDate = this.CommentInfo.RegistDate;
			labelDate.text = strDate;
			
			// The avatar's file name is derived from its URL. The board hands in _downloadManager
			// through setDownloadmanager.
			_downloadManager.addDownloadTexture(this.CommentInfo.UrlAvatar, csAssistFunc.ConvertUrlImageToFilename(this.CommentInfo.UrlAvatar), texturePic);
		}

    }


    public void Init(csFanclubCommentInfo info, bool isLeader)
    {
        _commentInfo = info;
		_isLeader = isLeader; 
    }
    
    
    override protected void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Nothing is hidden when the row goes inactive.
    /// </summary>
    override protected void setChildNonActive()
    {
    }

    /// <summary>
    /// Reapplies the layout, nice and remove button visibility from Start without touching the
    /// texts, so changes to those rules must be made in both places.
    /// </summary>
    override protected void setChildOnActive()
    {
		GameObject objRemove = null;
		
	    if(this.CommentInfo.IsMine)
	    {
	        ObjList[(int)kObjectType.obj_TypeMy].SetActive(true);
		    ObjList[(int)kObjectType.obj_TypeOther].SetActive(false);
		    
		    objRemove = ObjList[(int)kObjectType.btn_remove01];
	    }
	    else
	    {
	        ObjList[(int)kObjectType.obj_TypeMy].SetActive(false);
		    ObjList[(int)kObjectType.obj_TypeOther].SetActive(true);
		    
            ObjList[(int)kObjectType.btn_nice].SetActive(_commentInfo.MessageType == 2);
			csAssistFunc.SetEnableGameObject(ObjList[(int)kObjectType.btn_nice], _commentInfo.IsNice);

		    objRemove = ObjList[(int)kObjectType.btn_remove02];
	    }

	    objRemove.SetActive(this.CommentInfo.IsMine || _isLeader);
    }

    /// <summary>
    /// Forwards to the board, which asks for confirmation before deleting.
    /// </summary>
    void OnRemove()
    {
       if(evRemove != null)
       {
           evRemove(_commentInfo);
       }
    }
    
    /// <summary>
    /// Forwards to the board, which ignores the player's own comments.
    /// </summary>
    void OnVisit()
    {
        if(evVisit != null)
        {
            MyDebug.Log("OnVisit !null");
            evVisit(_commentInfo);
        }
     	else
     	{
     		MyDebug.Log("OnVisit null");
     	}
    }
    
    void OnNice()
    {
		// Sending a nice needs HP of at least 10. The parameter nice_type is sent as "-1", and the
		// server reply carries the new HP.
		if(this._gm.GameInfo.UserInfo.HP >= 10)
		{
			sendNice(_gm.GameInfo.UserInfo.UserID, _commentInfo.UserId, "-1");
		}
		else
		{
            csPopup.showPopupYESNO(string.Empty,
                                   string.Empty,
                                   csGameManager.GetString("MG00002"),
                                   evUseCandy,
                                   null);
		}
    }
	
	/// <summary>
	/// Runs on yes. It uses one full candy if the player holds any, and otherwise opens the shop
	/// list for the same item key. The nice is not sent after the candy is used; the player must
	/// tap again.
	/// </summary>
	private void evUseCandy(string key)
	{
	    if(this._gm.GameInfo.HaveItemInfo.FullCandy > 0)
	    {
	        Debug.Log("this._gm.GameInfo.HaveItemInfo.FullCandy : " + this._gm.GameInfo.HaveItemInfo.FullCandy);
            // The item id is read from the XML string table under sale_item_list_03.
            string itemId = this._gm.StringManager.GetKeyItemFromXML("sale_item_list_03");
            sendUseCandy(itemId, "1");
        }
        else // 상점 캔디 구입 리스트로 연결 
        {
            string itemId = this._gm.StringManager.GetKeyItemFromXML("sale_item_list_03");
        
            GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csBuySaleItems comp = obj.GetComponent<csBuySaleItems>();
		    comp.InitSaleItemList(itemId);
        }
	}
    
    /// <summary>
    /// The parameter named snapIndex is sent as nice_type.
    /// </summary>
    void sendNice(String fromId, String toId, String snapIndex)
    {
        string[] param = 
        {
            "from_id",  fromId,
            "to_id",  toId,
			"nice_type", snapIndex
        };

        _gm.NetManager.SendPacket(param, csNetManager.Url_Type.NiceSetNiceSend, this.gameObject, receiveData);
    }	
    
    private void sendUseCandy(string itemId, string cnt)
	{
		// Only item and count carry values; the part, char, stage and scene fields are sent empty.
		string[] param = 
		{
			"item_id", itemId,
			"cnt", cnt,
			"part_no", string.Empty,
            "char_no", string.Empty,
            "stage_no", string.Empty,
            "scene_no", string.Empty
		};

		_gm.NetManager.SendPacket(param, csNetManager.Url_Type.ShopUseCandy, this.gameObject, receiveData);
	}

    bool receiveData(csNetManager.Url_Type type, String jsonStr)
    {
        // Returns false only for an empty reply; any other reply returns true, whether or not the
        // result check passes.
        if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;

        JSONObject jsonRoot = new JSONObject(jsonStr);

        //json파싱의 메인 루틴
        if (jsoUtil.jsoResultCheck(jsonRoot))
        {
            switch (type)
            {
                case csNetManager.Url_Type.NiceSetNiceSend:
                    // Dia is kept as a string and HP as an int, both taken as given by the reply.
                    string am = jsoUtil.jsoStringRead(jsonRoot, "res_data", "dia");
                    int hp = jsoUtil.jsoIntRead(jsonRoot, "res_data", "hp");
                    string strMsg = csGameManager.GetString("M000004");

                    csPopup.showPopupOK(string.Empty, string.Empty, strMsg, null);

			        this._gm.GameInfo.UserInfo.Dia = am;
					this._gm.GameInfo.UserInfo.HP = hp;
					
					// The nice is marked spent locally and its button disabled through
					// SetEnableGameObject.
					_commentInfo.IsNice = false;
					csAssistFunc.SetEnableGameObject(ObjList[(int)kObjectType.btn_nice], false);
				
					csGameManager.SendEvent("ELH_refresh");
			        
			        int collectionCount = jsoUtil.jsoIntRead(jsonRoot, "res_data", "collection_cnt");
			        
			        // Shows the collection items gained, counted by collection_cnt, on the main
			        // panel.
			        _gm.DrawGetColletionItem(collectionCount, GameObject.FindGameObjectWithTag("MainPanel"));
					
                    break;
				case csNetManager.Url_Type.ShopUseCandy:
					{
						string itemId = jsoUtil.jsoStringRead(jsonRoot, "res_data", "item_id");
						int useCount = jsoUtil.jsoIntRead(jsonRoot, "res_data", "use_cnt");
						int nowCount = jsoUtil.jsoIntRead(jsonRoot, "res_data", "n_cnt");
						int nowHp = jsoUtil.jsoIntRead(jsonRoot, "res_data", "hp");
						int addHp = jsoUtil.jsoIntRead(jsonRoot, "res_data", "add_hp");
						
						// Candy count and HP are replaced by the server's values rather than
						// adjusted locally.
						_gm.GameInfo.HaveItemInfo.FullCandy = nowCount;
						_gm.GameInfo.UserInfo.HP = nowHp;
						
						csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("CM00013"), null); 
						
						csGameManager.SendEvent("ELH_refresh");
					}
					break;
            }
        }
        return true;
    }

}
