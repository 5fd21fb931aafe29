/*
 * Fills one mailbox row from its csMailBoxInfo, which must be assigned through Info before Start
 * runs. Start writes the name, title and count labels, loads the thumbnail from an Avatar or Item
 * folder, and hides the count background for avatars. When OnGet runs, the row marks itself
 * selected and raises evGetItem with its present id for the mailbox screen to handle. IsSelected
 * exposes the flag the screen reads when gathering selected presents.
 */
using System;
using UnityEngine;

public class csMailBoxListItem : csTableItemBase
{
	#region ===================================================== ENUM
	/// <summary>
	/// Each value indexes ObjList, so the order must match that list's entries.
	/// </summary>
	private enum kObjectType
	{
        label_count,
        label_title,
        label_name,
        obj_count_bg,
        texture_thumbnail
    };
	#endregion

	#region 구조체

	#endregion

	#region 델리게이트
	public delegate void OnGetItem(string present_id);
	#endregion


	#region SerializeField, private변수

	private bool					_isSelected;
	private csMailBoxInfo			_info;
	#endregion

	#region 이벤트
	public event OnGetItem evGetItem;
	#endregion

	#region 프로퍼티
	public bool IsSelected { get { return _isSelected; } }
	public csMailBoxInfo Info { get { return _info; } set { _info = value; } }
	#endregion
	#region 펑션

	protected override void Start ()
	{
		base.Start ();

		if (null != _info)
		{
			string path = string.Empty;
			string countStr = string.Empty;
			string msg = csGameManager.GetString("P000012");
			// Takes the first ten characters of the registration date as yyyy-MM-dd and adds 14
			// days, so day 1 of a month yields day 15, appended to the P000012 string as MM/dd;
			// ParseExact throws if those characters do not match the format.
			DateTime d = DateTime.ParseExact(Info.RregistDate.Substring(0,10),"yyyy-MM-dd",null);
			d = d.AddDays(double.Parse("14"));
			msg += d.ToString("MM/dd");
			
			string title = string.Empty;
			string name = string.Empty;
			csAvatarItemInfo avatarInfo = null;


			switch (Info.ItemType)
			{
				case csMailBoxInfo.MailBoxItemType.Avatar:
					ObjList[(int)kObjectType.obj_count_bg].SetActive( false );
					path = "AvatarItem/";
					avatarInfo = csGameManager.GetAvatarInfo( Info.ItemId );
					title = Info.Title;
					name = avatarInfo.Name;
					break;
				case csMailBoxInfo.MailBoxItemType.Item:
					
					// If the item lookup throws, only the name is cleared; the path, count and
					// title already set stay.
					try
					{
						path = "Item/";
						countStr = Info.Cnt;
						title = Info.Title;
						name = csGameManager.GetItemInfo( _info.ItemId ).Name;
					}
					catch
					{
						name = string.Empty;
					}
					break;
			}

			ObjList[(int)kObjectType.label_name].GetComponent<UILabel>( ).text = name;
			ObjList[(int)kObjectType.label_title].GetComponent<UILabel>( ).text = title;
			ObjList[(int)kObjectType.label_count].GetComponent<UILabel>( ).text = countStr;

			// path stays empty for any type other than Avatar or Item, so the thumbnail is then
			// looked up by ItemId alone.
			if (C.IsLoadResource)
			{
				Texture t = ResourcesLoadFromLocal.Load(path + Info.ItemId);
				ObjList[(int)kObjectType.texture_thumbnail].GetComponent<UITexture>( ).mainTexture = t;
			}
			else
			{
				ResourcesLoadFromLocal rs = base.gameObject.AddComponent<ResourcesLoadFromLocal>( );
				rs.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( path ), Info.ItemId, ObjList[(int)kObjectType.texture_thumbnail].GetComponent<UITexture>( ) );
			}
		}

		// Runs even when Info is null, re-applying the stored flag.
		setSelect( _isSelected );
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update ();
	}
	
	
    protected override void setChildNonActive()
    {
        
    }



    /// <summary>
    /// Repeats the avatar count-background hiding when the row's children are reactivated.
    /// </summary>
    protected override void setChildOnActive()
    {
        MyDebug.Log("Info.ItemType : " + Info.ItemType);

        switch (Info.ItemType)
        {
            case csMailBoxInfo.MailBoxItemType.Avatar:
                ObjList[(int)kObjectType.obj_count_bg].SetActive(false);
                break;
            case csMailBoxInfo.MailBoxItemType.Item:
                break;
        }

        setSelect(_isSelected);
	}
	
	

	private void OnGet()
	{
		setSelect( true );
		
		if (null != evGetItem)
			evGetItem( _info.PresentId );
	}

	public void setSelectTutorial()
	{
		setSelect( true );
	}
	
	/// <summary>
	/// Stores the flag; when C.IsShowDebugLogsLog is on and the row is selected, it also writes its
	/// id, name and contents to the console and to two DebugLogs entries on the game manager.
	/// </summary>
	private void setSelect(bool flag)
	{
		_isSelected = flag;

		if (C.IsShowDebugLogsLog)
		{
			if (_isSelected)
			{
				string name = string.Empty;
				string contents = string.Empty;
				switch (Info.ItemType)
				{
					case csMailBoxInfo.MailBoxItemType.Avatar:
						name = csGameManager.GetAvatarInfo( Info.ItemId ).Name;
						contents = Info.Title;
						break;
					case csMailBoxInfo.MailBoxItemType.Item:
						name = Info.Title;
						contents = Info.Contents;
						break;
				}

				string DebugStr1 = "ItemId = [" + _info.ItemId + "] | Title= [" + name + "]";
				string DebugStr2 = "Contents : " + contents;
				Debug.Log( DebugStr1 );
				Debug.Log( DebugStr2 );

				var gManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>( );
				gManager.DebugLogs[ "MAILBOX SELECTED2" ] = DebugStr2;
				gManager.DebugLogs[ "MAILBOX SELECTED1" ] = DebugStr1;
			}
		}
	}
	#endregion
}
