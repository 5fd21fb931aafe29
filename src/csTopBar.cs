/*
 * Top bar shared by screens, with back, coin, free-charge, home and help buttons plus a coin count
 * and a title sprite. Awake finds the object tagged GameManager. If there is none, it calls
 * csGameManager.MoveToGameManagerCreateScene and leaves GM null, a case that Start, OnDestroy and
 * setCoinLabel check for. Start shows the coin count and registers setCoinLabel for the EC_refresh
 * event, which OnDestroy removes. UpdateCoinLabel lets other code refresh a bar without holding a
 * reference to it.
 */
using UnityEngine;
using kr.axe;
using p31.widget;


public class csTopBar : MonoBehaviour 
{
	/// <summary>
	/// The values are indices into objsOn and objsOff, so the button order in the inspector must
	/// match them.
	/// </summary>
	public enum ObjType 
	{
		back = 0,
		coin,
		free,
		home,
		help
	}
	
	public delegate void TopBarBack();
	public event TopBarBack		evBack = null;

	public delegate void TopBarHelp();
	public event TopBarHelp		evHelp = null;

	[SerializeField]
	private UnityEngine.GameObject[]	objsOn 			= new UnityEngine.GameObject[5];
	[SerializeField]
	private UnityEngine.GameObject[] 	objsOff			= new UnityEngine.GameObject[4];
	[SerializeField]
	private UILabel						_labelCoin		= null;

	[SerializeField] 
	private UISprite					_spriteTitle	= null;

	private UnityEngine.GameObject		_targetObj		= null;
	public UnityEngine.GameObject TargetObj { set { _targetObj = value; } }

	[HideInInspector]
	private csGameManager				_gm				= null;
	protected csGameManager GM { get { return _gm ; } }

	/// <summary>
	/// Opened by OnHelp in the COLLECT scene; the other scenes with help use fixed addresses.
	/// </summary>
	public string						help_url		= string.Empty;

	public static UnityEngine.GameObject getObjectFromPrefab(GameObject parent)
	{
		string strName = C.getPrefabPath() + "Common/TOPBAR";

		GameObject obj = Instantiate(Resources.Load(strName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

		obj.transform.parent			= parent.transform;
		obj.transform.localScale	= new Vector3(1, 1, 1) ;
		
		// z를 -5f로 맞춰줘야 큰패널에서도 보임
		csAssistFunc.LocalTransformSetZ(obj.transform, -5f);

		return obj;
	}	
	
	void Awake()
	{
		GameObject objGM = GameObject.FindGameObjectWithTag("GameManager");
		if(objGM == null)
		{
			csGameManager.MoveToGameManagerCreateScene();
		}
		else
		{
			_gm = objGM.GetComponent<csGameManager>();
		}
	}

	public static void UpdateCoinLabel()
	{
		// FindObjectOfType returns the first active csTopBar it finds, so with several bars only
		// one is refreshed.
		csTopBar topBar = Object.FindObjectOfType(typeof(csTopBar)) as csTopBar;

		if(topBar != null)
		{
			topBar.setCoinLabel();
		}
	}

	// Use this for initialization
	void Start () 
	{
		setCoinLabel();

		// The free button shows only on Android and outside IsKatokMode.
		if( Application.platform == RuntimePlatform.Android && !C.IsKatokMode)
		{
			objsOn[(int)ObjType.free].SetActive(true);
		}
		else
		{
			objsOn[(int)ObjType.free].SetActive(false);
		}

		// The event is bound by method name, so setCoinLabel must keep that name.
		if( GM != null )
			GM.registEvent("EC_refresh", gameObject, "setCoinLabel");
	}

	void OnDestroy()
	{
		if(GM != null)
			GM.removeEvent("EC_refresh", gameObject, "setCoinLabel");
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape)) {
		}
	}

	void onTopPrev()
	{
		// A subscriber to evBack replaces the default MovePrevScene instead of adding to it.
		if(evBack != null)
		{
			evBack();
		}
		else
			GM.MovePrevScene();
	}

	void onTopCoin()
	{
		GM.BuyCoin(string.Empty);
	}

	void OnFree()
	{
		MyDebug.Log("OnFree");
		GM.PopFreeCharge(GameObject.FindGameObjectWithTag("MainPanel"));
	}

	void OnHelp()
	{
		// Only REMAKE, GACHA and COLLECT open a page. REMAKE and GACHA choose between two fixed
		// addresses by IsKatokMode, and any other scene does nothing.
		switch(GM.eSceneState)
		{
			case csGameManager.SceneState.REMAKE:
			{
				if( C.IsKatokMode )
					Application.OpenURL ("http://community-one.example/15");
				else
					Application.OpenURL ("http://community-two.example/55");
				break;
			}
			case csGameManager.SceneState.GACHA:
			{
				if( C.IsKatokMode )
					Application.OpenURL ("http://community-one.example/19");
				else
					Application.OpenURL ("http://community-two.example/59");
				break;
			}
			case csGameManager.SceneState.COLLECT:
			{
				Application.OpenURL (help_url);
				break;
			}
		}
	}	

	void evCompleteFreeCharge(string message)
	{
		MyDebug.Log("evCompleteFree");
		csPopup.showPopupOK("", "", csGameManager.GetString("ETC00011"), null);
	}

	void evShowList()
	{
		// isQuitSafeMode stays raised while the loading indicator shows and is lowered in
		// evCompleteFree.
		GM.isQuitSafeMode = true;
		GM.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
	}

	void evCompleteFree()
	{
		GM.isQuitSafeMode = false;
		GM.StopLoading();
		evCompleteFreeCharge("");
	}

	void OnTopHelp()
	{
		if(evHelp != null)
		{
			evHelp();
		}
	}

	void OnTopHome()
	{
		GM.MoveSceneHome();
	}

	public void setCoinLabel()
	{
		if(GM != null)
		{
			_labelCoin.text	= GM.GameInfo.UserInfo.Coin;			
		}
	}
	
	/// <summary>
	/// Each object is null-checked before use. For example, setBtnEnable(coin, false) hides
	/// objsOn[1] and shows objsOff[1].
	/// </summary>
	public void setBtnEnable(ObjType btnType, bool isEnable)
	{
		if(objsOn[(int)btnType] != null)
		{
			objsOn[(int)btnType].SetActive(isEnable);
		}
		
		if(objsOff[(int)btnType] != null)
		{
			objsOff[(int)btnType].SetActive(!isEnable);
		}		
	}
	/// <summary>
	/// Unlike setBtnEnable, this hides both versions of the coin button.
	/// </summary>
	public void setRemoveCoinBtn()
	{
		if(objsOn[(int)ObjType.coin] != null)
		{
			objsOn[(int)ObjType.coin].SetActive(false);
		}
		
		if(objsOff[(int)ObjType.coin] != null)
		{
			objsOff[(int)ObjType.coin].SetActive(false);
		}
	}
	/// <summary>
	/// Hides only the on object and leaves objsOff untouched.
	/// </summary>
	public void setRemoveHelpBtn()
	{
		if(objsOn[(int)ObjType.help] != null)
		{
			objsOn[(int)ObjType.help].SetActive(false);
		}
	}

	public void setTitle(UIAtlas atlas, string spriteName)
	{
		_spriteTitle.atlas = atlas;
		_spriteTitle.spriteName = spriteName;
		// MakePixelPerfect resizes the sprite to the native size of the new image.
		_spriteTitle.MakePixelPerfect();
	}

	public void setTitle(string spriteName)
	{
		_spriteTitle.spriteName = spriteName;
		_spriteTitle.MakePixelPerfect();
	}
}
