/*
 * One row of the notice list. A click raises evTouch with the row's Index from csTableItemBase,
 * and csNoticeList uses that index to open the body view.
 */
using UnityEngine;
using kr.axe;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csNoticeListItem : csTableItemBase 
{
	public delegate void NoticeListItemTouch(int index);
	public event NoticeListItemTouch		evTouch	= null;

	#region Extend Variable
	[SerializeField]
	private UILabel				_labelTitle		= null;

	[SerializeField]
	private UILabel				_labelDate		= null;

	#endregion
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	/// <summary>
	/// Overridden as empty, so no child objects are toggled here.
	/// </summary>
	protected override void setChildNonActive()
	{
	}
	
	protected override void setChildOnActive()
	{
	}

	void OnClick()
	{
		evTouch(Index);
	}
}
