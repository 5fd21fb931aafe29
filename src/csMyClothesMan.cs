/*
 * Dressing panel that links the category selector, the item table and the avatar. Awake subscribes
 * to their events. A category change sets the table's kind, and a part change redraws that part
 * and regrades the full-shot style. When the table asks for the parts, it gets _avatarParts back.
 * InitView and ViewClear start or stop table updates and show or hide the object. OnReset restores
 * the avatar from _avatarParts, and OnSave stores _avatarParts in the user info and sends the
 * table's selected item id.
 */
using UnityEngine;

using System.Collections.Generic;

public class csMyClothesMan : csMyClothesContentBase 
{
	[SerializeField]
	private csMyClothesAvatarFullshot	_avatar;
	public csMyClothesAvatarFullshot	AvatarPanel
	{
		get
		{
			return _avatar;
		}
	}

	[SerializeField]
	private csMyClothesCategory			_category;
	[SerializeField]
	private csMyClothesTable			_table;

	private Dictionary<string, csSetAvatarInfo>		_avatarParts;
	public csAvatarM Avatar
	{
		set
		{
			_avatarM = value;
		}
	}
	public Dictionary<string, csSetAvatarInfo> AvatarParts
	{
		get
		{
			return _avatarParts;
		}
		
		set
		{
			_avatarParts = value;
		}
	}
	private csAvatarM									_avatarM;

	// Use this for initialization
	void Awake()
	{
		csAssistFunc.LocalTransformSetXAndY( this.gameObject.transform , 0.0f , 0.0f );
		_category.evChange 				+= new csMyClothesCategory.MyClothesCategoryChange(evChangeCategory);
		_table.evChangePart					+= new csMyClothesTable.ChangeAvatarPart(evSetAvatarPart);
		_table.evGetParts					+= new csMyClothesTable.GetAvatarParts(evGetParts);
	}

	protected override void Start()
	{

	}

	private void OnDestroy()
	{
	}
	
	public override void InitView()
	{
		this.gameObject.SetActive(true);
		base.InitView();
		_table.StartUpdate();
	}

	public override void ViewClear()
	{
		base.ViewClear();
		_table.StopUpdate();
		this.gameObject.SetActive(false);
	}

	// Reset
	public void OnReset()
	{
		// Table内情報をリセット
		_table.resetSelectedItem();
		// アバターイメージをデフォルトに戻す
		_avatarM.setAvatarImagesFromDic( _avatarParts );
	}

	// Save
	public void OnSave()
	{
		// Stores the same dictionary object, not a copy, so later changes to _avatarParts also
		// show through the user info.
		_clothes.GM.GameInfo.UserInfo.AvatarParts = _avatarParts;
		string itemId = _table.getSelectedAvatarItem();
		_clothes.sendUseAvatarItem(itemId);
	}

	public void setAvatarPart( string kind, string itemid )
	{
		// Does nothing until the Avatar setter has supplied a csAvatarM.
		if( _avatarM != null )
			_avatarM.setAvatarImage(kind, itemid);
	}

	public void setAvatarParts( Dictionary<string,string> dic )
	{
		if( _avatarM != null )
			_avatarM.setAvatarImagesFromDic(dic);
	}

	private void evChangeCategory( string kind )
	{
		Debug.Log(kind);
		_table.setKind(kind);
	}
	
	
	public void evSetAvatarPart( string kind, string itemid, Dictionary<string, csSetAvatarInfo> dic )
	{
		setAvatarPart( kind, itemid );
		_avatar.setAvatarItems(dic);
	}
	
	public void evSetAvatarParts( Dictionary<string,string> dic )
	{
		setAvatarParts(dic);
	}
	
	public Dictionary<string, csSetAvatarInfo> evGetParts()
	{
		return _avatarParts;
	}
}
