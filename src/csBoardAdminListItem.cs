/*
 * Shows one board post as a table row, using two layouts that depend on who wrote it. Init stores
 * the csBoardInfo, and Start later reads it. Start compares the post's user id with the logged-in
 * user's, turns on the matching layout and fills its title, fixed content text and date. It then
 * asks the download manager for the avatar texture. setChildOnActive applies the same layout
 * choice again, and OnClick hands the stored info to evClickItem subscribers.
 */
using UnityEngine;

public class csBoardAdminListItem : csTableItemBase {
	
	public delegate void OnClickButton(csBoardInfo info);
	
	private csBoardInfo _adminInfo;

	private OnClickButton evClickButton;	

    public event OnClickButton evClickItem {
		add {
			evClickButton += value;
		}
		remove {
			evClickButton -= value;
		}
    }

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		// If Init was not called before Start, the row keeps its prefab content.
		if (_adminInfo != null){

			UILabel title = null;
			UILabel content = null;
			UILabel date = null;
			UITexture pic = null;

			// The numeric UserId is turned into a string and compared with the logged-in user's
			// UserID string.
			if( !_adminInfo.UserId.ToString().Equals(SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>().GameInfo.UserInfo.UserID))	
			{ 
				((GameObject)ObjList[(int)kObjectType.obj_TypeMy]).SetActive(false);
				((GameObject)ObjList[(int)kObjectType.obj_TypeOther]).SetActive(true);
				title = ((GameObject)ObjList[(int)kObjectType.label_title01]).GetComponent<UILabel>();
				content = ((GameObject)ObjList[(int)kObjectType.label_content01]).GetComponent<UILabel>();
				date = ((GameObject)ObjList[(int)kObjectType.label_date01]).GetComponent<UILabel>();
				pic = ((GameObject)ObjList[(int)kObjectType.texture_pic01]).GetComponent<UITexture>();
				// The content label shows a localized fixed string, not the post's Contents.
				content.text = csGameManager.GetString("B000014");
			}else{
				((GameObject)ObjList[(int)kObjectType.obj_TypeMy]).SetActive(true);
				((GameObject)ObjList[(int)kObjectType.obj_TypeOther]).SetActive(false);
				// The own-post layout gets no texture, so pic stays null in this branch.
				title = ((GameObject)ObjList[(int)kObjectType.label_title02]).GetComponent<UILabel>();
				content = ((GameObject)ObjList[(int)kObjectType.label_content02]).GetComponent<UILabel>();
				date = ((GameObject)ObjList[(int)kObjectType.label_date02]).GetComponent<UILabel>();
				content.text = csGameManager.GetString("B000015");
			}

			title.text = _adminInfo.Title;
			// The "@s" placeholder in the localized date format is replaced by the registration
			// date.
			date.text = csGameManager.GetString("B000005").Replace("@s", _adminInfo.Registdate);
			// _downloadManager is the instance passed in through setDownloadmanager. The local
			// filename is derived from the avatar URL.
			_downloadManager.addDownloadTexture(_adminInfo.Avatar, csAssistFunc.ConvertUrlImageToFilename(_adminInfo.Avatar), pic);

		}
	}

	public void Init( csBoardInfo info )
	{
		_adminInfo = info;
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}
    
	protected override void setChildNonActive(){

	}

	protected override void setChildOnActive(){
		// Only the layout toggle is repeated here; the labels keep the values set in Start.
		if( !_adminInfo.UserId.ToString().Equals(SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>().GameInfo.UserInfo.UserID))	
		{ 
			((GameObject)ObjList[(int)kObjectType.obj_TypeOther]).SetActive(true);
			((GameObject)ObjList[(int)kObjectType.obj_TypeMy]).SetActive(false);
		}else{
			((GameObject)ObjList[(int)kObjectType.obj_TypeMy]).SetActive(true);
			((GameObject)ObjList[(int)kObjectType.obj_TypeOther]).SetActive(false);
		}
	}

	protected override void OnClick(){
		evClickButton(_adminInfo);
	}

	/// <summary>
	/// Each value is cast to int and used as an index into ObjList, so reordering the values
	/// changes which object each name refers to.
	/// </summary>
	private enum kObjectType
	{
		obj_TypeOther,
		obj_TypeMy,
		label_title01,
		label_title02,
		label_content01,
		label_content02,
		label_date01,
		label_date02,
		texture_pic01,
	}
}
