/*
 * Declares an empty admin info type and a board list. The list passes its lifecycle, Init, Add and
 * ViewClear calls straight to csBoardListBase.
 */
using UnityEngine;
using System.Collections.Generic;
using csPacket;

public class csBoardAdminInfo
{
	// 관리 정보를 위한 클래스
}

public class csBoardList : csBoardListBase
{
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();		
	}
	
	public override void Init ()
	{
		base.Init ();
	}

	public override void Add()
	{
		base.Add();
	}

	public override void Add<T>(List<T> items)
	{
		base.Add (items);
	}

	public override	void ViewClear()
	{
		base.ViewClear();		
	}

	protected void evPopupOk(string key)
	{
	}

	private void sendDeleteFriend(string friendId)
	{
	}

	/// <summary>
	/// An empty reply returns false. Any other reply returns true, and its switch has no cases, so
	/// a successful result changes nothing.
	/// </summary>
	bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals (string.Empty)) {
			return false;		
		}
		
		JSONObject jsonData = new JSONObject (jsonStr);
		
		if (jsoUtil.jsoResultCheck (jsonData)) {
			switch (type) {
			}
		}
		return true;
	}
}
