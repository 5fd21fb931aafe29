/*
 * A table row type with nickname and thumbnail slots; all of its overrides do nothing beyond the
 * base class, and clicking it does nothing.
 */
using UnityEngine;

public class csFanclubMemberListItem : csTableItemBase
{
	private enum kObjectType
	{
		Label_NickName	= 0,
		Tex_Thumnail	= 1,
	}

	#region 
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}
	#endregion

	#region virtual Fuction
	protected override void setChildNonActive()
	{

	}

	protected override void setChildOnActive()
	{

	}
	#endregion

	#region click Event
	protected override void OnClick()
	{
	}
	#endregion
}
