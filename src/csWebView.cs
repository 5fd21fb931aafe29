/*
 * Shows a web page in a popup through the static WebMediator plugin instead of a UniWebView
 * component. Start computes margins, registers this object's WebviewEvent method as the plugin's
 * callback by name and loads the address Init stored. Destroying the popup hides the plugin view
 * and loads about:blank.
 */
using System.Collections;
using UnityEngine;

#pragma warning disable 0219

public class csWebView : csPopupComponentBase
{
    public int manualWidth = 960; 		//the width of game(e.g. 960, not Screen.width)
	public int manualHeight = 640;		//the height of game(e.g. 640, not Screen.height)
	private string Url;
	private float scale;
	private float drawX;
	private float drawY;
	private float drawRight;
	private float drawBottom;

	private float fButtonWidth;
	private float fButtonHeight;
	public bool boolOnClick = false;

	public delegate void ClosePop();
	public event ClosePop evClosePop;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string sStr = C.getPrefabPath() + "Common/" + "WebViewPop";
		GameObject obj = Instantiate(Resources.Load(sStr), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1,1,1);
		csAssistFunc.LocalTransformSetZ(obj.transform,-600);

		return obj;
	}

	protected override void Start()
	{
		base.Start();
		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		if(Screen.width < Screen.height)
		{
			screenWidth = Screen.height;
			screenHeight = Screen.width;
		}
		float screenAspect = screenWidth / screenHeight;
		
		float horOffset = 0.0f;
		
		// Scale comes from the shorter side after the swap; for 1024x768 it is 1.2.
		scale = screenHeight / manualHeight;
		
		if(screenAspect > (float)manualWidth / (float)manualHeight) {
			horOffset = (screenWidth - manualWidth * scale) / 2;
		}
		
		// Unlike the UniWebView classes, these base margins are not multiplied by scale; for
		// 1136x640 left and right are 45 + 88 = 133.
		drawX = 45.0f + horOffset;
		drawY = 35.0f;
		drawRight = 45.0f + horOffset;
		drawBottom = 110.0f;

        // Above 1 on screens narrower than 960:640, and all margins are divided by it; on 1024x768
        // it is 1.125.
        float oftDrawHorSpace = (float)(screenHeight*manualWidth) / (float)(screenWidth*manualHeight);
        if( oftDrawHorSpace > 1.0f )
        {
            drawX /= oftDrawHorSpace;
            drawY /= oftDrawHorSpace;
            drawRight /= oftDrawHorSpace;
            drawBottom /= oftDrawHorSpace;
        }

		SetSkin();

		// The plugin reaches this component through the game object name and the method name
		// WebviewEvent.
		WebMediator.Install(gameObject.name, "WebviewEvent");
		ActivateWebView();
	}
	public void Init(string link, string[] param)
	{
		string sUrl = "";
		sUrl = C.getUrl() + link + "?";
		for(int i = 0; i < param.Length; i++)
		{
			sUrl += param[i];
			if(i % 2 == 1)
			{
				sUrl += "&";
			}
			else if(i % 2 == 0)
			{
				sUrl += "=";
			}
		}
		Url = sUrl;
	}
	
	public void Init(string link)
	{
		Url = link;
	}
	
	void OnDestroy()
	{
		DeactivateWebView();
	}
	
	protected override void Update()
	{
		base.Update();
    }
	private void SetSkin()
	{
	}
	private void ActivateWebView() {
		MyDebug.Log("TESTURL" + Url);
		WebMediator.LoadUrl(Url);
		// SetMargin takes left, top, right, bottom, an order different from UniWebViewEdgeInsets.
		WebMediator.SetMargin((int)drawX,(int)drawY,(int)drawRight,(int)drawBottom);
		WebMediator.Show();
    }

	/// <summary>
	/// Loading about:blank after hiding clears the page from the shared plugin view.
	/// </summary>
	private void DeactivateWebView() {
		WebMediator.Hide();
		WebMediator.LoadUrl("about:blank");
    }

	public void WebviewEvent(string val)
	{
		if(val == "gacha")
		{
			OnClose();
			GM.MoveScene(csGameManager.SceneState.GACHA, new csSceneSwapData(csGameManager.SceneState.MYROOM));
		}
		else if(val == "event")
		{
			OnClose();
			GM.MoveScene(csGameManager.SceneState.EVENT, new csSceneSwapData(csGameManager.SceneState.MYROOM));
		}
		else if(val == "close")
		{
			OnClose();
		}
		else{
			// An external link opens the browser here but leaves the popup open.
			string url = val.Substring("url=".Length);
			if(IsWebUrl(url))
			{
				Application.OpenURL(url);
			}
		}
	}

	private static bool IsWebUrl(string url)
	{
		System.Uri uri;
		return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
	/// <summary>
	/// The close event runs after Destroy is requested, because Unity removes the object at the end
	/// of the frame.
	/// </summary>
	private void OnClose()
	{
		Destroy(gameObject);
		if(evClosePop != null)
		{
			evClosePop();
		}
	}
	
	/// <summary>
	/// Destroys the popup after a 0.1 second wait without raising evClosePop.
	/// </summary>
	IEnumerator delayClose()
	{
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
}
