// Stand-in for the UniWebView kit's UniWebView component: no web view exists here, so Load hands the address it
// was given to Loaded (or the log) and answers at once with OnLoadComplete(false); no page ever sends a message or
// asks to close.
// Its insets and message types (UniWebViewEdgeInsets, UniWebViewMessage) are in the game's assembly
// (src/UnityEngine.WebViewObject.cs), so this file belongs to that assembly, not to the first-pass one.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public UniWebViewEdgeInsets insets;
    public string url;

    /// <summary>Told each address a web view is asked to load; when unset the address is logged.</summary>
    public static System.Action<string> Loaded;

    public void Load()
    {
        if (Loaded != null) Loaded(url);
        else Debug.Log("UniWebView load: " + url);
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, false, "There is no web view here.");
        }
    }

    public void Show() { }
    public void Hide() { }
    public void HideToolBar(bool animate) { }
}
