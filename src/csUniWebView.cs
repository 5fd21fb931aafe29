/*
 * Shows a web page inside a popup as either a common notice or an event notice, using a UniWebView
 * component added to the popup's own game object. Init stores the address, and for the typed
 * overload the popup type, before Start runs. Start then shows one of two child objects, turns
 * fixed margins into screen-pixel insets and opens the view. Page messages reach WebviewEvent, and
 * every close path goes through OnClose, which detaches the handlers, destroys the popup and
 * raises the close event that matches the type.
 */
using System;
using System.Collections;
using UnityEngine;

public class csUniWebView : csPopupComponentBase
{
    [SerializeField]
    GameObject _objCommon;
    [SerializeField]
    GameObject _objEvent;

    /// <summary>
    /// Reference resolution the margins are laid out against; its ratio 960 / 640 = 1.5 decides
    /// whether the screen gets side offsets.
    /// </summary>
    public int manualWidth = 960; 		//the width of game(e.g. 960, not Screen.width)
	public int manualHeight = 640;		//the height of game(e.g. 640, not Screen.height)

    public delegate void CloseEventPop(bool flg);

	/// <summary>
	/// Read in Start and OnClose, so Init(Type, string) must set it before Start runs.
	/// </summary>
	private Type _type = Type.COMMON;

	private string Url;
    private float scale;
	private float drawX;
	private float drawY;
	private float drawRight;
	private float drawBottom;
	private string _errorMessage;
	private UniWebView _webView;
    /// <summary>
    /// Set by OnActivate and handed to evCloseEventPop when an EVENT popup closes.
    /// </summary>
    private bool isCheck = false;

	private float fButtonWidth;
	private float fButtonHeight;
	public bool boolOnClick = false;
    
	public delegate void ClosePop();
	public event ClosePop evClosePop;
    
    public event CloseEventPop evCloseEventPop;

    /// <summary>
    /// Loads the WebViewPop prefab from Resources, parents it under the given object with unit
    /// scale and sets its local Z to -600 through csAssistFunc.
    /// </summary>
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
        
		if(_type == Type.COMMON)
		{
			_objCommon.SetActive(true);
			_objEvent.SetActive(false);
		}
		else if(_type == Type.EVENT)
		{
			_objCommon.SetActive(false);
			_objEvent.SetActive(true);
		}
		
		// On iPhone the raw screen size is used without the portrait swap, and the base margins
		// 22.5 and 17.5 are not multiplied by scale.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			float screenAspect = screenWidth / screenHeight;
			
			float horOffset = 0.0f;
			
			scale = screenHeight / manualHeight;
			
			if(screenAspect > (float)manualWidth / (float)manualHeight) {
				horOffset = (screenWidth - manualWidth * scale) / 2;
			}
			
			float drawHorSpace = screenWidth - screenHeight;
			float drawHorOffset = 0;
			
			drawHorOffset = drawHorSpace * 0.5f;
            
			drawHorSpace *= -0.5f;
			
			drawX = 22.5f + horOffset * 0.5f;
			drawY = 17.5f;
			drawRight = drawHorSpace + drawX;
			drawBottom = drawHorOffset + 55.0f;
		}
		else {
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			// Swapping makes the maths assume landscape, so 640x1136 is treated as 1136x640.
			if(Screen.width < Screen.height)
			{
				screenWidth = Screen.height;
				screenHeight = Screen.width;
			}
			float screenAspect = screenWidth / screenHeight;
			
			float horOffset = 0.0f;
			
			scale = screenHeight / manualHeight;
			
			// For 1136x640 the ratio 1.775 exceeds 1.5, scale is 1 and horOffset is (1136 - 960) /
			// 2 = 88, so left and right become 133.
			if(screenAspect > (float)manualWidth / (float)manualHeight) {
				horOffset = (screenWidth - manualWidth * scale) / 2;
			}
			
			drawX = 45.0f*scale + horOffset;
			drawY = 35.0f*scale;
			drawRight = 45.0f*scale + horOffset;
			drawBottom = 110.0f*scale;

            // Exceeds 1 when the screen is narrower than 1.5; for 1024x768 it is 1.125, so the
            // margins 54, 42, 54 and 132 shrink to 48, about 37.3, 48 and about 117.3.
            float oftDrawHorSpace = (float)(screenHeight*manualWidth) / (float)(screenWidth*manualHeight);
            if( oftDrawHorSpace > 1.0f )
            {
                drawX /= oftDrawHorSpace;
                drawY /= oftDrawHorSpace;
                drawRight /= oftDrawHorSpace;
                drawBottom /= oftDrawHorSpace;
            }            
            
		}

		ActivateWebView();
    }
	
	/// <summary>
	/// Hides the native view while the app is paused and shows it again on resume.
	/// </summary>
	protected override void OnApplicationPause(bool WaitAMoment)
	{
		base.OnApplicationPause(WaitAMoment);

		MyDebug.Log("OnApplicationPause : " + WaitAMoment);;
		if(!WaitAMoment)
        {
			_webView.Show();
		}
		else
        {
			_webView.Hide();
		}
	}
	
	public void Init(Type type, string link)
	{
		_type = type;
		Init(link);
	}
	
	/// <summary>
	/// Treats param as name/value pairs: with link "news" and { "id", "5", "page", "2" } the
	/// address ends in news?id=5&amp;page=2&amp;, since each name is followed by '=' and each value
	/// by '&amp;'.
	/// </summary>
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
		MyDebug.Log("url : " +  sUrl);
	}
	
	public void Init(string link)
	{
		Url = link;
	}
	
	void OnDestroy()
	{
		MyDebug.Log("OnDestroy");
	}
	
	protected override void Update()
	{
		base.Update();
    }
    void OnActivate( bool flg) 
    {
        isCheck = flg;
    }
	/// <summary>
	/// Reuses a UniWebView already on the object, but the four handlers are attached only when the
	/// component is created here. Insets are built as top, left, bottom, right and truncated to
	/// int.
	/// </summary>
	private void ActivateWebView() {
		_webView = GetComponent<UniWebView>();
		if (_webView == null) {
			_webView = gameObject.AddComponent<UniWebView>();
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        }
		_webView.insets = new UniWebViewEdgeInsets((int)drawY, (int)drawX, (int)drawBottom, (int)drawRight);
        _webView.url = Url;
		_webView.Load();
		_errorMessage = null;
		_webView.Show();
		_webView.HideToolBar(true);
    }
	
	private void DeactivateWebView() {
    }

	/// <summary>
	/// gacha and event close the popup and move to that scene with MYROOM as swap data. Any other
	/// value but close loses its first four characters, meant to be "url=", and opens in the system
	/// browser only if it is an absolute http or https address.
	/// </summary>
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
			string url = val.Substring("url=".Length);
			OnClose();
			if(IsWebUrl(url))
			{
				Application.OpenURL(url);
			}
		}
	}

	/// <summary>
	/// TryCreate rejects relative or malformed text, and the scheme check rejects every scheme
	/// other than http and https.
	/// </summary>
	private static bool IsWebUrl(string url)
	{
		Uri uri;
		return Uri.TryCreate(url, UriKind.Absolute, out uri)
			&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
	}
	
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
			webView.Show();
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage;
        }
    }
	
	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {

    }

    public void ShowAlertInWebview(float time, bool first) {

    }
	private void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
	}
	
	/// <summary>
	/// Returns true only for the view this popup owns, after tearing the popup down.
	/// </summary>
	private bool OnWebViewShouldClose(UniWebView webView) {
		if (webView == _webView) {
			OnClose();
			_webView = null;            
			
			return true;
		}
		return false;
    }
	/// <summary>
	/// Handlers are removed first so the view stops calling back into this popup. Unity destroys at
	/// the end of the frame, so the close event below still runs.
	/// </summary>
	private void OnClose()
	{
        _webView.OnReceivedMessage -= OnReceivedMessage;
		_webView.OnLoadComplete -= OnLoadComplete;
		_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		
        Destroy(_webView);
		Destroy(gameObject);

		if(_type == Type.COMMON)
		{
			if(evClosePop != null)
			{
				evClosePop();
			}
		}
		else if(_type == Type.EVENT)
		{
			if(evCloseEventPop != null)
			{
				evCloseEventPop(isCheck);
			}
		}
	}
	
	/// <summary>
	/// Same teardown as OnClose after a 0.1 second wait, but raises neither close event.
	/// </summary>
	IEnumerator delayClose()
	{
		yield return new WaitForSeconds(0.1f);
		_webView.OnReceivedMessage -= OnReceivedMessage;
		_webView.OnLoadComplete -= OnLoadComplete;
		_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;

		Destroy(_webView);
		Destroy(gameObject);
	}
    /// <summary>
    /// Chooses which child object Start shows and which close event OnClose raises.
    /// </summary>
    public enum Type
    {
        COMMON,
        EVENT,
    }
}
