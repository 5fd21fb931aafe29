/*
 * Holds one alarm's type, text and new flag, and shows it as a table row whose button reports the
 * alarm back to its owner. Init must store the data before Start runs, because Start applies it
 * once. A click then raises evClickButton with the same csNewInfo.
 */
using System;
using UnityEngine;

public class csNewInfo
{
	public enum Type
	{
		/// <summary>
		/// This is the default for a new csNewInfo and the value csMyRoomNewInfo uses when the
		/// server sends no alarm_type.
		/// </summary>
		Error				= 100,
		System				= 0,
		FriendCommit		= 1,
		FriendInvite		= 2,
		Message				= 3,
		FanclubMemberAdd	= 4,
		FanclubMessage		= 5,
		FanclubGetStory		= 6,
		Nice				= 7,
		BoardUpdate			= 8,
		GetItem				= 9,
		GetAvatar			= 10,
		
		MissionClear			= 11,			
	}
	
	private bool _new_state = false;
	public Type _type = Type.Error;
	private string _content = string.Empty;
	
	public string Content
	{
		set{ _content = value; }
		get{ return _content; }		
	}
	
	public void SetNewState(bool state)
	{
		_new_state = state;
	}
	
	public bool GetNewState()
	{
		return _new_state;
	}
}

public class csMyRoomNewInfoListItem : csTableItemBase
{
	#region delegate 
	public delegate void ClickButton( csNewInfo info );
	#endregion

	#region event
	public event ClickButton evClickButton = null;
	#endregion

	#region Constant, Readonly
	/// <summary>
	/// Indexes into the inherited ObjList, so the prefab's object order must match these values.
	/// </summary>
	private enum kObjectType {
		label_content,
		sprite_icon,
		obj_button,
	}
	#endregion

	#region SerializedField (Inspector)
	#endregion

	#region Normal member, Property
	private csNewInfo _newInfo = null;

	public csNewInfo NewInfo
	{
		get { return _newInfo;}
	}
	#endregion

	#region Static Method (Make Instance)
	#endregion

	#region MonoBehaviour Method
	protected override void Start () 
	{
		base.Start();
		// Without an Init call, the row keeps the prefab's own text and icon.
		if(_newInfo != null)
		{
			UILabel content = ObjList[(int)kObjectType.label_content].GetComponent<UILabel>();
			UISprite icon = ObjList[(int)kObjectType.sprite_icon].GetComponent<UISprite>();
			
			// Nice인 경우 버튼을 없앰.
			if(_newInfo._type == csNewInfo.Type.Nice)
			{
				ObjList[(int)kObjectType.obj_button].SetActive(false);
			}
			
			if(_newInfo.GetNewState())
			{
				icon.spriteName = "etc_126";//New 이미지
			}
			else
			{
				icon.spriteName = "etc_08";//발자국 이미지
			}
			
			icon.MakePixelPerfect();
			content.text = _newInfo.Content;
		}
	}
	
	public void Init(csNewInfo info)
	{
		_newInfo = info;
	}
	
	
	protected override void Update () 
	{
		base.Update();
		
	}
	#endregion

	#region Private Method
	protected override void setChildNonActive()
	{
	}
		
	protected override void setChildOnActive()
	{
	}
		
	#endregion

	#region Packet Send
	#endregion

	#region Callback Function
	private void OnClickButton()
	{
		// Raised without a null check; csMyRoomNewInfo.addItem subscribes right after Init.
		evClickButton(_newInfo);
	}
	#endregion

	#region Coroutine Method
	#endregion
}
