/*
 * Base behaviour for full-screen UI screens. Awake finds the game manager and main panel by tag,
 * and it can also build a top bar and add a large box collider. Start then removes the top bar's
 * coin and help buttons and sets its title from the serialized fields. The top bar's help event is
 * sent on as an "OnHelp" message to this object, so a subclass receives it by defining that
 * method. Closing, by default through OnBack, destroys the whole object.
 */
using UnityEngine;
using System;

public class csFullSCComponentBase : MonoBehaviour
{
	[HideInInspector] private csGameManager _gm;
	private GameObject _mainpanel;
	private csTopBar _topBar;
	
	[SerializeField] private UIAtlas	_titleAtlas;
	[SerializeField] private string 	_titleSpriteName;
	[SerializeField] private bool		_isShowHelp;
	[SerializeField] private bool		isShowTopBar = true;
	[SerializeField] private bool		_useBoxCol = true;
	[SerializeField] private bool		_isShowCoin = true;
	
	protected csGameManager GM	{
		get {return _gm;}
	}
	protected GameObject MAINPANEL {
		get {return _mainpanel;}
	}
	
	protected csTopBar TOPBAR {
		get {return _topBar;}
	}
	

	
	#region Prefab Load
	/// <summary>
	/// Instantiates the Resources prefab at path under parent, resets its local scale to 1 and sets
	/// its local z. It returns the prefab's csFullSCComponentBase, or null if the prefab has none.
	/// </summary>
	public static csFullSCComponentBase getComponentFromPrefab(string path, GameObject parent, float z)
	{
		GameObject ins = Instantiate( Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
		if(null == ins) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		ins.transform.parent = parent.transform;
		ins.transform.localScale = new Vector3(1,1,1);
		
		csAssistFunc.LocalTransformSetZ(ins.transform, z);
		
		return ins.GetComponent<csFullSCComponentBase>();
	}
	#endregion
	
	#region LifeCycle
	virtual protected void Awake()
	{
		GameObject gm = GameObject.FindGameObjectWithTag( "GameManager" );
		// If no object is tagged as the game manager, the scene change is requested and GM stays
		// null for this screen.
		if( null == gm )
		{
            csGameManager.MoveToGameManagerCreateScene();
		}
		else
		{
			_gm = gm.GetComponent<csGameManager>();
		}
		
		_mainpanel = GameObject.FindGameObjectWithTag("MainPanel");
		
		
		// The top bar is built in Awake so that Start and the setters below can use it. When
		// isShowTopBar is false, TOPBAR stays null.
		if ( isShowTopBar )  {
			GameObject topbar =  csTopBar.getObjectFromPrefab(gameObject);
			_topBar = topbar.GetComponent<csTopBar>();
			
			_topBar.evHelp += evTopHelp;
			_topBar.TargetObj = gameObject;
		}
		
		
		
		if(_useBoxCol)
		{
			// An existing collider is kept unchanged. The added one spans 12000 by 9000 units,
			// with its center moved one unit along z.
			if( null == gameObject.GetComponent<BoxCollider>() )
			{
				BoxCollider targetCollider = gameObject.AddComponent<BoxCollider>();
				targetCollider.center = new Vector3(0, 0, 1);
				targetCollider.size = new Vector3(12000, 9000, 1);
			}
		}
		
		
		if (C.IsShowComponentLifeCycleDebugLog) MyDebug.Log("== POPUP COMPONENT CREATE ==. Type is = " + GetType());
	}
	
	virtual protected void Start()
	{
		if ( isShowTopBar ) {
			if ( !_isShowCoin )
				_topBar.setRemoveCoinBtn();
			if ( !_isShowHelp )
				_topBar.setRemoveHelpBtn();
			
			if (_titleAtlas != null)
				_topBar.setTitle(_titleAtlas, _titleSpriteName);
		}
	}
	
	#endregion
	
	
	virtual  protected void close()
	{
		if (C.IsShowComponentLifeCycleDebugLog) MyDebug.Log("== POPUP COMPONENT Destroy ==. Type is = " + GetType());
		
		Destroy(gameObject);
	}
	#region OnGUI
	
	void OnGUI()
	{
	}

	#endregion
	
	virtual protected void OnBack()
	{
		close();
	}
	
	#region externalFunctionCall
	private void evTopHelp()
	{
		gameObject.SendMessage("OnHelp", SendMessageOptions.DontRequireReceiver);
	}
	#endregion
	
	
	#region setter
	protected void setTitle(UIAtlas atlas, string spriteName)
	{
		_titleAtlas = atlas;
		_titleSpriteName = spriteName;
		
		if ( isShowTopBar ) 
			_topBar.setTitle(_titleAtlas, _titleSpriteName);
	}
	
	protected void setEnableBackBtn(bool isEnable)
	{
		_topBar.setBtnEnable( csTopBar.ObjType.back, isEnable );
	}
	
	protected void setEnableHomeBtn(bool isEnable)
	{
		_topBar.setBtnEnable( csTopBar.ObjType.home, isEnable );
	}
	protected void setEnableHelpBtn(bool isEnable)
	{
	}
	protected void setEnableCoinBtn(bool isEnable)
	{
		_topBar.setBtnEnable( csTopBar.ObjType.coin, isEnable );
	}
	
	protected void setRemoveCoinBtn()
	{
		_topBar.setRemoveCoinBtn();
	}

	#endregion
}
