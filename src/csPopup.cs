using UnityEngine;
using System.Collections;

/// <summary>
/// Standard message pop-up: the type decides which buttons are shown, and every callback receives
/// the key given when it was opened.
/// </summary>
public class csPopup : MonoBehaviour {
	private ePOPUP_TYPE	_type;
	private string		_key;
	
	public GameObject		lbTitle;
	public GameObject		lbMessage;
	public GameObject		imgbtnNo;
	public GameObject		imgbtnYes;
	public GameObject		imgbtnOk;
	
	public UILabel		_btnNo;
	public UILabel		_btnYes;
	public UILabel		_btnOk;
	
	private string		_strYes;
	private string		_strNo;
	private string		_strOk;
	
    /// <summary>
    /// Static, so only one quit prompt is tracked at a time; it is set while a quit prompt is open.
    /// </summary>
    public static bool isQuitPop = false;
	
	// Marks this instance as the quit prompt; it makes Yes quit the app and Escape close the prompt.
	private bool _isQuitPop = false;
	
	#region Delegate
	public delegate void PopupActionYes( string key );
	public delegate void PopupActionNo( string key );
	public delegate void PopupActionOk( string key );
	public delegate void PopupActionBack( string key );
	
	public event PopupActionYes	evActionYes;
	public event PopupActionNo	evActionNo;
	public event PopupActionOk	evActionOk;
	public event PopupActionBack	evActionBack;
	#endregion
	#region externalCall
	
	/// <summary>
	/// 타이틀, 디스크립션만 있는 기본, no버튼 팝업 띄우기
	/// </summary>
	/// <returns>
	/// The popup.
	/// </returns>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	public static GameObject showPopup(ePOPUP_TYPE	type, string title, string message)
	{
		GameObject popup = getPopup();
		
		if(null != popup)
		{
			csPopup popupComponent = popup.GetComponent<csPopup>();
			// The key is empty here; the OK and yes/no variants set their own key afterwards.
			popupComponent.Init(type, string.Empty, title, message); 
		}

		return popup;
	}
    /// <summary>
    /// 타이틀, 디스크립션만 있는 기본, no버튼 팝업 띄우기
    /// </summary>
    /// <returns>
    /// The popup.
    /// </returns>
    /// <param name='type'>
    /// Type.
    /// </param>
    /// <param name='title'>
    /// Title.
    /// </param>
    /// <param name='message'>
    /// Message.
    /// </param>
    public static GameObject showBigPopup(ePOPUP_TYPE type, string title, string message)
    {
        GameObject popup = getBigPopup();

        if (null != popup)
        {
            csPopup popupComponent = popup.GetComponent<csPopup>();
            popupComponent.Init(type, string.Empty, title, message);
        }

        return popup;
    }

    /// <summary>
    /// 타이틀, 디스크립션만 있는 기본, no버튼 팝업 띄우기
    /// </summary>
    /// <returns>
	/// The popup no button.
	/// </returns>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	public static GameObject showPopupNoBtn(string title, string message)
	{
		return showPopup(ePOPUP_TYPE.NOBTN, title, message);
	}
	
	/// <summary>
	/// 타이틀, 디스크립션만 있는 기본, ok버튼만 있는 팝업 띄우기
	/// </summary>
	/// <returns>
	/// The popup ok.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='actionOk'>
	/// Action ok.
	/// </param>
	public static GameObject showPopupOK(string	key, string title, string message, PopupActionOk actionOk = null)
	{
		return showPopupOK(key, title, message, actionOk, null, null);
	}
	
	public static GameObject showPopupOK(string	key, string title, string message, PopupActionOk actionOk, string strOk)
	{
		return showPopupOK(key, title, message, actionOk, null, strOk);
	}
	
	public static GameObject showPopupOK(string	key, string title, string message, PopupActionOk actionOk, PopupActionBack actionBack)
	{
		return showPopupOK(key, title, message, actionOk, actionBack, null);
	}
	
	public static GameObject showPopupOK(string	key, string title, string message, PopupActionOk actionOk, PopupActionBack actionBack, string strOk)
	{
		// The OK variant ignores any yes or no labels; a null strOk falls back to the default text
		// in Start.
		GameObject popup = showPopup(ePOPUP_TYPE.OK, title, message);
		
		if(null != popup)
		{
			csPopup popupComponent = popup.GetComponent<csPopup>();
			popupComponent.InitKey(key);
			
			if ( null != actionOk )
			{
				popupComponent.evActionOk += actionOk;
			}
			
			if ( null != actionBack )
			{
				popupComponent.evActionBack += actionBack;
			}
			
			// This runs before Start, so the labels given here win over the defaults.
			popupComponent.InitStr(null,null,strOk);
		}
		
		return popup;
	}
    public static GameObject showBigPopupOK(string key, string title, string message, PopupActionOk actionOk, PopupActionBack actionBack)
    {
        GameObject popup = showBigPopup(ePOPUP_TYPE.OK, title, message);

        if (null != popup)
        {
            csPopup popupComponent = popup.GetComponent<csPopup>();
            popupComponent.InitKey(key);

            if (null != actionOk)
            {
                popupComponent.evActionOk += actionOk;
            }

            if (null != actionBack)
            {
                popupComponent.evActionBack += actionBack;
            }

            // An empty string counts as unset in Start, so the default OK label is used.
            popupComponent.InitStr(null, null, string.Empty);
        }

        return popup;
    }
	/// <summary>
	/// 타이틀, 디스크립션만 있는 기본, ok, no버튼이 있는 팝업 띄우기
	/// </summary>
	/// <returns>
	/// The popup YESN.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='actionYes'>
	/// Action yes.
	/// </param>
	/// <param name='actionNO'>
	/// Action no.
	/// </param>
	public static GameObject showPopupYESNO(string	key, string title, string message, PopupActionYes actionYes, PopupActionNo actionNO = null)
	{
		return showPopupYESNO(key, title, message, actionYes, actionNO, null, null);
	}
	
	public static GameObject showPopupYESNO(string	key, string title, string message, PopupActionYes actionYes, PopupActionNo actionNO, string strYes, string strNo)
	{
		return showPopupYESNO(key, title, message, actionYes, actionNO, null, strYes, strNo);
	}
	
	
	
	public static GameObject showPopupQuit()
	{
		// Set before the pop-up is built; the pop-up itself is then marked as the quit prompt.
		isQuitPop = true;
		GameObject popup = showPopupYESNO( string.Empty,string.Empty,csGameManager.GetString("ETC00008"),null,null,null,null );
		if(null != popup)
			popup.GetComponent<csPopup>()._isQuitPop = true;
		return popup;
	}
	
	public static GameObject showPopupYESNO(string	key, string title, string message, PopupActionYes actionYes, PopupActionNo actionNO, PopupActionBack actionBack, string strYes, string strNo)
	{

		GameObject popup = showPopup(ePOPUP_TYPE.YESNO, title, message);
		
		if(null != popup)
		{
			csPopup popupComponent = popup.GetComponent<csPopup>();
			popupComponent.InitKey(key);
			
			if ( null != actionYes )
			{
				popupComponent.evActionYes += actionYes;
			}
			
			if ( null != actionNO )
			{
				popupComponent.evActionNo += actionNO;
			}
			
			if ( null != actionBack )
			{
				popupComponent.evActionBack += actionBack;
			}
			
			popupComponent.InitStr(strYes, strNo, null);
			
		}
		
		return popup;
	}
	#endregion
	
	#region internalCall
	/// <summary>
	/// 팝업을 캐릭터 탭으로 이동으로 만들기 위해서 Getter null 처리.
	/// </summary>
	/// <returns>
	/// The popup.
	/// </returns>
	private static GameObject getPopup()
	{
		GameObject popup = null;
		
		GameObject mainpanel  =  GameObject.FindWithTag("MainPanel");
		
		if ( null == mainpanel )
		{
			Debug.Log("$$$$$$$$$$$$ Set Tag!!! MainPanel $$$$$$$$$$$$$$");
		}
		else
		{
			popup = createInstance(mainpanel);
		}
		
		return  popup;
	}
    private static GameObject getBigPopup()
    {
        GameObject popup = null;
		GameObject mainpanel  =  GameObject.FindWithTag("MainPanel");
        
        if ( null == mainpanel )
		{
			Debug.Log("$$$$$$$$$$$$ Set Tag!!! MainPanel $$$$$$$$$$$$$$");
		}
		else
		{
            popup = createInstanceBig(mainpanel);
		}
		
		return  popup;
    }
	
	
	private static GameObject createInstance(GameObject target)
	{
		// Both pop-ups sit at z -600 under the main panel so they draw in front of its content.
		string path = C.getPrefabPath() + "Popup/Popup";
		
		GameObject popup = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
        if(null == popup) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

        popup.transform.parent = target.transform;
        // Starts nearly invisible; animationShow in Init grows it to full size.
        popup.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		csAssistFunc.LocalTransformSetZ(popup.transform, -600);

        return popup;
	}
    private static GameObject createInstanceBig(GameObject target)
    {
        string path = C.getPrefabPath() + "Popup/BigPopup";

        GameObject popup = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (null == popup) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

        popup.transform.parent = target.transform;
        popup.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        csAssistFunc.LocalTransformSetZ(popup.transform, -600);

        return popup;
    }
	#endregion
	
	void Start()
	{
		// In the Korean build the labels keep the prefab's text and any custom strings are
		// ignored.
		if(C.IsKorVer)
			return;
		if(string.IsNullOrEmpty(_strNo))
			_strNo  = csGameManager.GetString("CM00002");
		
		if(string.IsNullOrEmpty(_strOk))
			_strOk  = csGameManager.GetString("CM00003");
		
		if(string.IsNullOrEmpty(_strYes))
			_strYes = csGameManager.GetString("CM00001");
		
		if(null != _btnNo)
			_btnNo.text  = _strNo;
		
		if(null != _btnYes)
			_btnYes.text = _strYes;
		
		if(null != _btnOk)
			_btnOk.text  = _strOk;
	}
	
	
#region initData
	private void InitKey(string key)
	{
		_key = key;
	}
	
	private void InitType(ePOPUP_TYPE	type, string key)
	{
		// 타입에 맞는 팝업 생성 및 설정.
		_type = type;
		_key = key;
		
		// Only the buttons for the type are switched on; the prefab is expected to start with all
		// of them off, and NOBTN shows none.
		switch(_type)
		{
			case ePOPUP_TYPE.OK:
				imgbtnOk.SetActive(true);
				break;
			
			case ePOPUP_TYPE.YESNO:
				imgbtnNo.SetActive(true);
				imgbtnYes.SetActive(true);
				break;
		}
	}
	
	// 기본 템플릿용.
	private void Init(ePOPUP_TYPE type, string key, string title, string message)
	{
		InitType(type, key);
		
		lbTitle.SetActive(true);
		
		UILabel l;
		l = lbTitle.GetComponent<UILabel>();
		l.text = title;
		
		lbMessage.SetActive(true);
		
		l = lbMessage.GetComponent<UILabel>();
		// "@n" in a message becomes a line break.
		message = message.Replace("@n", "\n");
		l.text = message;
		
		animationShow();
	}
	
	// 이전방식 child template용
	private void Init(ePOPUP_TYPE	type, string key, string message)
	{
		InitType(type, key);
		
		lbMessage.SetActive(true);
		
		UILabel l;
		l = lbMessage.GetComponent<UILabel>();
		
		l.text = message;
		
		animationShow();
	}
	
	private void InitStr(string strYes, string strNo, string strOk)
	{
		
		_strNo = strNo;
		_strYes = strYes;
		_strOk = strOk;
	}
#endregion

	void OnDestroy()
	{
        // Clears the quit flag so the next ordinary pop-up does not quit on Yes.
        if( _isQuitPop )
            isQuitPop = false;
		// Handlers are dropped so the pop-up holds no references to callers after it is gone.
		evActionNo = null;
		evActionOk = null;
		evActionYes = null;
	}
	
	void Update()
	{
		// Escape closes only the quit prompt; other pop-ups ignore it here.
		if (Input.GetKeyUp("escape"))
		{
            if (_isQuitPop)
            {
				animationClose();
            }
		}
	}
	
#region buttonAction
	private void OnOk()
	{
		// The callback runs before closing, so it sees the pop-up still on screen.
		if(null != evActionOk)
			evActionOk(_key);
		animationClose();
	}
	
	private void OnYes()
	{
		if( _isQuitPop )
		{
			// Quits without raising the yes event or closing the prompt.
			Application.Quit();
			return;
		}
		
		if( null != evActionYes )
			evActionYes(_key);
		animationClose();
	}
	
	
	private void OnNo()
	{
		if(null != evActionNo)
			evActionNo(_key);
		animationClose();
	}
	
	
	private void OnBack()
	{
		if(null != evActionBack)
			evActionBack(_key);
		animationClose();
	}
	
#endregion
	
	private void closePopup()
	{
		Destroy(gameObject);
	}
	
#region animation
	private void animationShow()
	{
		iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.3f);
	}
	
	private void animationClose()
	{
		Hashtable val = new Hashtable();
		
		val.Add("x", 0.01f);
		// Shrinks unevenly before removal; closePopup is called by name once the animation ends.
		val.Add("y", 0.1f);
		val.Add("time", 0.1f);
		
		val.Add("oncompletetarget", gameObject);
		val.Add("oncomplete", "closePopup");
		
		iTween.ScaleTo(gameObject, val);
	}
#endregion
}
