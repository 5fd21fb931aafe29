/*
 * Builds the settings screen. Start shows the coupon button according to bCouponOpen and loads a
 * settings prefab onto MAINPANEL. The On... methods open a web view, the help selection or the
 * coupon popup there.
 */
using UnityEngine;

public class csSetting : csSceneBase
{
	[SerializeField]
	private GameObject objCoupon;

	protected override void Start()
	{
		base.Start();
		objCoupon.SetActive(GM.GameInfo.bCouponOpen);
		string empty = string.Empty;
		empty = C.getPrefabPath() + "Setting/";
		// IsKatokMode picks the SettingMainKakao prefab instead of SettingMain.
		if (C.IsKatokMode)
		{
			empty += "SettingMainKakao";
		}
		else
		{
			empty += "SettingMain";
		}
		csFullSCComponentBase.getComponentFromPrefab(empty, MAINPANEL, -10f);
	}

	private void OnNotice()
	{
		// Key/value pairs for the web view query. OnQA sends the same three pairs to a different
		// path.
		string[] queryValues = new string[6]
		{
			"user_id",
			GM.GameInfo.UserInfo.UserID,
			"app_version",
			Extras.GetAppVersion(),
			"package",
			Extras.getBundleId()
		};
		GameObject objectFromPrefab = csUniWebView.getObjectFromPrefab(MAINPANEL);
		objectFromPrefab.GetComponent<csUniWebView>().Init("/webView/notice", queryValues);
	}

	private void OnQA()
	{
		string[] queryValues = new string[6]
		{
			"user_id",
			GM.GameInfo.UserInfo.UserID,
			"app_version",
			Extras.GetAppVersion(),
			"package",
			Extras.getBundleId()
		};
		GameObject objectFromPrefab = csUniWebView.getObjectFromPrefab(MAINPANEL);
		objectFromPrefab.GetComponent<csUniWebView>().Init("/webView/helpDesk", queryValues);
	}

	private void OnHelp()
	{
		csSelectHelp.getObjectFromPrefab(MAINPANEL);
	}

	private void OnCoupon()
	{
		csCouponPopup.getObjectFromPrefab(MAINPANEL);
	}
}
