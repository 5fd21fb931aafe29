/*
 * Body view of the notice popup, switched in by csNotice.moveBodyView. The lifecycle overrides
 * only defer to csTabContentBase. InitView only logs the title, date and body it receives.
 */
using UnityEngine;
using kr.axe;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csNoticeBody : csTabContentBase 
{
	#region Extend Variable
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
	}

	public void InitView(string title, string date, string body)
	{
		MyDebug.LogFotmat("title = @0, date = @1, body = @2", title, date, body);
	}

	public override void ViewClear() {
		base.ViewClear();
	}

	void OnDestroy () 
	{
	
	}

	void OnGUI()
	{
	}
}
