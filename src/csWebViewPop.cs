/*
 * Table row that holds a title, subtitle and content set by Init, and shows the title in its first
 * child label on Start. A click handles the content one of two ways. If it matches the URL
 * pattern, the row opens a web view popup under MainPanel with that URL. Otherwise it opens the
 * manual detail popup with the subtitle and content.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon.LoadBalancing;

public class csWebViewPop : csTableItemBase
{
	string _strTitle;
	string _strSubTitle;
	string _strContent;

	protected override void Start ()
	{
		base.Start();
		if( _strTitle != null  ) {
			ObjList[0].GetComponent<UILabel>().text = _strTitle;
		}
	}

	public void Init( string title, string subTitle, string content )
	{
		_strTitle = title;
		_strSubTitle = subTitle;
		_strContent = content;
	}

	protected override void Update ()
	{
		base.Update();
	}

	protected override void setChildNonActive ()
	{

	}
	protected override void setChildOnActive ()
	{

	}
	protected override void OnClick ()
	{
		bool isURL = Regex.IsMatch( _strContent, @"^s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+$" );
		
		if( isURL ) {
			string tempPath = C.getPrefabPath()+"Common/WebViewPop";
			GameObject item	= Instantiate( Resources.Load(tempPath),
											new Vector3(0,0,0),
											Quaternion.identity )
											as GameObject;
			item.transform.parent	= GameObject.FindGameObjectWithTag("MainPanel").transform;
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			csAssistFunc.LocalTransformSetZ(item.transform, -300);
			item.GetComponent<csUniWebView>().Init( _strContent );
		}
		else {
			GameObject item = csHelpManualDetail.getObjectFromPrefab( GameObject.FindGameObjectWithTag ("MainPanel")  );
			csHelpManualDetail detail = item.GetComponent<csHelpManualDetail>();
			detail.Init( _strSubTitle, _strContent);
		}
	}

	enum kObjectType {
		label_title ,
		sprite_btn ,
	}
}
