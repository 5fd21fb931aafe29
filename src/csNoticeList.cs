/*
 * List view of the notice popup. Init starts a coroutine that waits briefly, fills the table with
 * ten items from the NoticeListItem prefab and subscribes to each item's touch event. ViewClear
 * empties the table so the next Init starts fresh.
 */
using UnityEngine;
using kr.axe;
using System.Collections;
using System.Collections.Generic;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csNoticeList : csTabContentBase 
{
	#region CONSTANT
	#endregion

	#region Extend Variable
	[SerializeField]
	private csTableItemManager		_tableManager	= null;

	[SerializeField]
	private csNotice				_notice			= null;
	#endregion
	

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
	}

	public override void Init() {
		base.Init();
		StartCoroutine("testAdd");
	}

	IEnumerator testAdd()
	{
		yield return new WaitForSeconds(0.01f);
		_tableManager.StartUpdate();
		GameObject item = null;
		csNoticeListItem listItem = null;

		for(int i=0; i<10; ++i)
		{
			item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Notice/NoticeListItem", -1f);
			listItem = item.GetComponent<csNoticeListItem>();
			listItem.evTouch += evTouch;
		}
	}

	public override void ViewClear() {
		base.ViewClear();
		_tableManager.removeAllItem();
	}

	void OnDestroy () 
	{
	
	}

	void OnGUI()
	{
	}

	void evTouch(int index)
	{
		// For a touch on index 7 the title becomes "0007notice", and the date is the seconds since
		// startup as text.
		_notice.moveBodyView(index.ToString("0000") + "notice", Time.time.ToString(), "BODYBODYBODY");
	}
}
