/*
 * Paged tip viewer that shows a pair of numbered sprites for each page. With no mode set, it
 * starts at page 1 and the arrows move between 1 and nMaxSize. A mode set through SetMode before
 * Start shows just that one page, with both arrows hidden. Closing calls evClosed before OnBack.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csTipAll : csPopupComponentBase { 
	public delegate void OnClosed();
	public OnClosed evClosed;

	public enum Mode { 
		None,
		Tip_Event,
		Tip_MiniGame,
		Tip_Reform,
	};
	Mode _mode;

	[SerializeField] UISprite _sprite;
	[SerializeField] UISprite _spriteTitle;
	
	private	const string TIP = "tip_";
	private	const string TIP_TITLE = "tip_title_";

	[SerializeField] GameObject _objButtonL;
	[SerializeField] GameObject _objButtonR;
	int current_count;
	[SerializeField] int nMaxSize = 6; 


	public static GameObject	getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Help/TipAll" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -550);

		return item;
	}

	protected override void Start ()
	{
		base.Start();
		
		if( _mode == Mode.None) {
			current_count = 1;
			_objButtonL.SetActive( false );
		}
		else {
			// The enum value is the page number: Tip_Event is 1, Tip_MiniGame 2 and Tip_Reform 3.
			current_count = (int)_mode;
			_objButtonL.SetActive( false );
			_objButtonR.SetActive( false );
		}
		
		setImages( current_count );
	}

	public void SetMode( Mode mode )
	{
		_mode = mode;
	}


	void OnClickLeft() {

		// Page 1 is the lower bound, and the left arrow is hidden on reaching it.
		if( current_count <= 1 ) {
			return;
		}
		
		setImages( --current_count );

		if( current_count == 1 ) {
			_objButtonL.SetActive( false );
		}
		else {
			_objButtonL.SetActive( true );			
			_objButtonR.SetActive( true );			
		}
	}

	void OnClickRight() {
		
		// nMaxSize is the upper bound, and the right arrow is hidden on reaching it.
		if( current_count >= nMaxSize ) {
			return;
		}
		
		setImages( ++current_count );
		
		if( current_count == nMaxSize ) {
			_objButtonR.SetActive( false );
		}
		else {
			_objButtonL.SetActive( true );			
			_objButtonR.SetActive( true );			
		}
	}
	
	void setImages( int n )
	{
		// Page numbers are padded to two digits, so page 3 selects the sprites tip_03 and
		// tip_title_03.
		_sprite.spriteName = TIP + n.ToString("00");
		_spriteTitle.spriteName = TIP_TITLE + n.ToString("00");
		// Resizes the title so each title sprite shows at its own pixel size.
		_spriteTitle.MakePixelPerfect();
	}


	// ✗버튼 
	void OnClose() {
		if( evClosed != null ) {
			evClosed();
		}
		
		OnBack();
	}
}
