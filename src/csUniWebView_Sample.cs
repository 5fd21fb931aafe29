/*
 * Opens a UniWebView over a plain MonoBehaviour with the same margin calculation as the popup
 * class. Init stores the address, Start computes the insets and opens the view, and a close
 * request from the page destroys the game object.
 */
using UnityEngine;

#pragma warning disable 0219

public class csUniWebView_Sample : MonoBehaviour {
    /// <summary>
    /// Reference resolution; the margins scale by screen height over 640.
    /// </summary>
    public int manualWidth = 960; 		//the width of game(e.g. 960, not Screen.width)
	public int manualHeight = 640;		//the height of game(e.g. 640, not Screen.height)
    private string Url;
    private float scale;
	private float drawX;
	private float drawY;
	private float drawRight;
	private float drawBottom;
	private string _errorMessage;
	private UniWebView _webView;

	void Start()
	{        
		// On iPhone the screen size is used as reported, with no portrait swap and no scaling of
		// the 22.5 and 17.5 base margins.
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
			// Treats a portrait screen as landscape so the aspect test below compares the long
			// side with the short one.
			if(Screen.width < Screen.height)
			{
				screenWidth = Screen.height;
				screenHeight = Screen.width;
			}
			float screenAspect = screenWidth / screenHeight;
			
			float horOffset = 0.0f;
			
			scale = screenHeight / manualHeight;
			
			if(screenAspect > (float)manualWidth / (float)manualHeight) {
				horOffset = (screenWidth - manualWidth * scale) / 2;
			}
			
			drawX = 45.0f*scale + horOffset;
			drawY = 35.0f*scale;
			drawRight = 45.0f*scale + horOffset;
			drawBottom = 110.0f*scale;

            // Above 1 only for screens narrower than 960:640; every margin is then divided by it,
            // for example by 1.125 on 1024x768.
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
	/// Init the instance with the specified url.
	/// </summary>
	/// <param name="url">Url.</param>
	public void Init(string url)
	{
		Url = url;		
		MyDebug.Log("url : " +  url);
	}
	/// <summary>
	/// Keeps the native view hidden while the app is in the background.
	/// </summary>
	void OnApplicationPause(bool WaitAMoment)
	{
		if(!WaitAMoment)
        {
			_webView.Show();
		}
		else
        {
			_webView.Hide();
		}
	}
	/// <summary>
	/// Handlers are attached only when this method adds the component; a UniWebView already on the
	/// object is used as is.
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
	/// Only the view this object owns is closed; other views return false.
	/// </summary>
	private bool OnWebViewShouldClose(UniWebView webView) {
		if (webView == _webView) {
			Destroy(gameObject);
			_webView = null;
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Destroy is deferred, so after OnWebViewShouldClose has cleared _webView this method returns
	/// early and skips the unsubscription.
	/// </summary>
	void OnDestroy()
	{
		if (_webView == null) {
			return;
		}
        _webView.OnReceivedMessage -= OnReceivedMessage;
		_webView.OnLoadComplete -= OnLoadComplete;
		_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
	}
}
