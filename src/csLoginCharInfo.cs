/*
 * Popup showing one character chosen by number, in either a new-character form or an
 * existing-character form. setCharNo and the mode setters must be called before Start, which
 * parses the number and activates one entry of _charList after Awake has hidden all of them. Set
 * calls OnBack and then raises evSelectOk with the number. Meet moves to the story loading scene,
 * tagging the data with the character-change or login scene state depending on IsChangeMode.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csLoginCharInfo : csPopupComponentBase
{
	public delegate void SelectOK( string charNo );
	public event SelectOK evSelectOk;
	
	private string _charNo;
	[SerializeField] private List<GameObject>	_charList;

	[SerializeField] private GameObject			_btnMeet;
	[SerializeField] private GameObject			_btnSet;

	private bool _isChangeMode;
	private bool _isNew;
	
	public bool IsChangeMode {
		set{ _isChangeMode = value; }
	}
	
	public bool IsNew {
		set{ _isNew = value; }
	}

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Login/LoginCharInfoChangeMode" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -300);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();

		foreach( GameObject obj in _charList ) {
			obj.SetActive( false );
		}
	}

	protected override void Start ()
	{
		base.Start();

		// _charNo must be a numeric string; a null or non-numeric value makes int.Parse throw
		// here.
		int no = int.Parse( _charNo );
		if( _isNew ) {
			// New characters use the index offset by +2 and existing ones by -1, so number 1 shows
			// index 3 when new and index 0 otherwise; the list must be long enough for either
			// index.
			_charList[no+2].SetActive( true );
			// Both buttons are hidden for a new character.
			_btnMeet.SetActive( false );
			_btnSet.SetActive( false );
		}
		else {
			_charList[no-1].SetActive( true );
		}
	}
	
	public void setCharNo( string charno ){
		_charNo = charno;
	}

	void OnDestroy ()
	{

	}

	void OnGUI()
	{
	}

	void OnBackToSelectChar()
	{
		OnBack();
	}

	void OnSet()
	{
		// OnBack runs before the event is raised, so listeners act after the popup has been
		// dismissed.
		OnBack();
		if( evSelectOk != null ) {
			evSelectOk( _charNo );
		}
	}
	
	void OnMeet()
	{
		csLoadStorySwapData swapData = null;

		if( _isChangeMode ) {
			swapData  = new csLoadStorySwapData( csGameManager.SceneState.CHANGECHARA, StoryType.CHAR_CALL, int.Parse( _charNo ) );
		}
		else {
			swapData  = new csLoadStorySwapData( csGameManager.SceneState.LOGIN, StoryType.CHAR_CALL, int.Parse( _charNo ) );
		}
		
		swapData.ScenePrevInitType = 3; 	//특별초기화 
		// The swap data is handed to the story loading scene.
		GM.MoveScene( csGameManager.SceneState.STORY_LOAD, swapData );
	}
}
