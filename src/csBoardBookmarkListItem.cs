/*
 * Displays one bookmarked post and lets the user open it or remove the bookmark. The owner calls
 * Init before Start fills the title, content and date labels and queues the avatar download;
 * InitStart does both at once. Removing asks for confirmation and sends a delete request. A
 * successful reply raises evCompleteDel so the owning list reloads.
 */
using UnityEngine;
using csPacket;

public class csBoardBookmarkListItem : csTableItemBase {
	/// <summary>
	/// Indexes into ObjList; the enum order must match the order of objects in ObjList, or labels
	/// receive the wrong text.
	/// </summary>
	private enum kObjectType
	{
		label_title,
        label_content,
        label_date,
        texture_pic,
	};

    public delegate void OnClickButton(csBoardInfo info);
    public delegate void OnCompleteDel();

    private csBoardInfo _boardInfo;
    public event OnClickButton evClickItem;
    public event OnCompleteDel evCompleteDel;

    public csBoardInfo BoardInfo {
        get { return _boardInfo; }
    }

	protected override void Start () {
		base.Start();

        // Nothing is filled in until Init has supplied a post.
        if (BoardInfo != null)
        {
            ObjList[(int)kObjectType.label_title].GetComponent<UILabel>().text = _boardInfo.Title;
            ObjList[(int)kObjectType.label_content].GetComponent<UILabel>().text = _boardInfo.Contents;
            // The localized date text carries an "@s" placeholder, which is replaced by the post's
            // registration date.
            ObjList[(int)kObjectType.label_date].GetComponent<UILabel>().text = csGameManager.GetString("B000005").Replace("@s", _boardInfo.Registdate);
            
            UITexture tex = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>();
            // The avatar URL is also turned into a local file name for the download manager, which
            // loads the image into the texture.
            _downloadManager.addDownloadTexture(_boardInfo.Avatar, csAssistFunc.ConvertUrlImageToFilename(_boardInfo.Avatar), tex);
        }
	}

    public void Init(csBoardInfo info)
    {
        _boardInfo = info;
    }

    public void InitStart(csBoardInfo info)
    {
        _boardInfo = info;
        Start();
    }

	protected override void Update () {
		base.Update();
	}

	override protected void setChildNonActive()
	{
	}

	override protected void setChildOnActive()
	{
	}

    void OnBookmark()
    {
        // After confirmation the post's b_idx is sent; only receiveData is registered, for the
        // reply.
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("B000006"), 
            delegate(string key) {
                csGameManager GM = csGameManager.ShareInstance<csGameManager>();
                string[] sendPacket = new string[]
			    {
                    "b_idx", _boardInfo.Idx.ToString()
			    };
                GM.NetManager.SendPacket(sendPacket, 
                    csNetManager.Url_Type.BoardDelBookMark, 
                    base.gameObject, 
                    new System.Func<csNetManager.Url_Type, string, bool>(this.receiveData));
            }, null);
    }

    protected override void OnClick()
    {
        base.OnClick();
        // Forwards the tapped item's post to the owner after the base click handling.
        evClickItem(_boardInfo);
    }

    bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jsonData = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jsonData))
        {
            switch (type)
            {
                // Only a successful BoardDelBookMark reply raises evCompleteDel.
                case csNetManager.Url_Type.BoardDelBookMark:
                    {
                        evCompleteDel();
                    }
                    break;
                default:
                    break;
            }
        }
        return true;
    }
}
