/*
 * Draws one row of the club list table. Init stores the club info and the list mode, and Start
 * needs both. Start shades odd rows and fills the name and member count. It sets the button text
 * from the mode and whether the club is full, then queues the avatar download. The download's
 * callback sets the texture. The button logs a message in Requested mode. In the search modes it
 * shows a popup for a full club or raises evTouchJoinButton.
 */
using UnityEngine;

public class csFanclubClubListItem : csTableItemBase
{
	public delegate void TouchJoinButton(csFanclubClubListItem item);


	/// <summary>
	/// These values index ObjList, so their order must match the order of the objects assigned to
	/// ObjList.
	/// </summary>
	private enum kObjectType
	{		
		btn_btn, 
		label_btn, 
		label_cnt, 
		label_name, 
		sprite_bg, 
		texture_img
	}
		
	private csFanclubClubInfo _info;
	private csFanclubClubList.ListType _type;
	public event TouchJoinButton evTouchJoinButton;
	
	public csFanclubClubInfo Info { get { return _info;}}

	protected override void Start()
	{
		base.Start();

		// Odd-indexed rows switch to sprite "bd_102" and even rows keep the prefab's sprite, so
		// rows 1 and 3 alternate with rows 0 and 2.
		if (this.Index % 2 == 1)
			ObjList[(int)kObjectType.sprite_bg].GetComponent<UISprite>().spriteName = "bd_102";
		
		if (_info != null)
		{
			ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = _info.ClubName;
	
			// "@d1" becomes the current member count and "@d2" the maximum.
			string strLeft = csGameManager.GetString("FA000048").Replace("@d1", _info.CurUserCnt);
				   strLeft = strLeft.Replace("@d2", _info.MaxUserCnt);
			ObjList[(int)kObjectType.label_cnt].GetComponent<UILabel>().text = strLeft;

			switch (_type)
			{
			case csFanclubClubList.ListType.Requested:
				ObjList[(int)kObjectType.label_btn].GetComponent<UILabel>().text = csGameManager.GetString("FA000029");
				break;
			case csFanclubClubList.ListType.SearchRandom:
			case csFanclubClubList.ListType.Search:
				if (_info.checkMaxCount())
					ObjList[(int)kObjectType.label_btn].GetComponent<UILabel>().text = csGameManager.GetString("FA000059");
				else
					ObjList[(int)kObjectType.label_btn].GetComponent<UILabel>().text = csGameManager.GetString("FA000027");
				break;
			}
			UITexture tex = ObjList[(int)kObjectType.texture_img].GetComponent<UITexture>();
			// The requested size is the texture's local scale cast to int. The result arrives
			// through the method named by the string "finishedDownloadImage", so renaming that
			// method breaks the callback.
			this._downloadManager.addDownloadTexture(this._info.ThumbnailAvatar, 
                                                     csAssistFunc.ConvertUrlImageToFilename(this._info.ThumbnailAvatar), 
			                                         (int)tex.transform.localScale.x, 
			                                         (int)tex.transform.localScale.y, 
			                                         this.gameObject, 
			                                         "finishedDownloadImage");
		}
	}

	public void Init(csFanclubClubInfo info, csFanclubClubList.ListType type)
	{
		_info = info;
		_type = type;
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	protected override void setChildNonActive() 
	{
	}
	protected override void setChildOnActive() 
	{
	}
	
	/*
	 * JOIN 버튼을 클릭했을 시
	 */
	private void OnButtonAction()
	{
		switch (_type)
		{
		case csFanclubClubList.ListType.Requested:
			// In Requested mode the button only logs a message and raises no event.
			UnityEngine.Debug.Log("WAITING");
			break;
		case csFanclubClubList.ListType.SearchRandom: // JOIN
		case csFanclubClubList.ListType.Search:
			if (_info.checkMaxCount())
				csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("FA000028"));
			else if (evTouchJoinButton != null)
				evTouchJoinButton(this);
			break;
		}
	}

	void finishedDownloadImage( csDownloadObject downloadObj )
	{
		// A null texture leaves the current image in place.
		if ( downloadObj.texture != null )
		{			
			ObjList[(int)kObjectType.texture_img].GetComponent<UITexture>().mainTexture = downloadObj.texture;
		}
	}
}
