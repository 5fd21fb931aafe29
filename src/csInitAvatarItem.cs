/*
 * Selectable item that flips its selected state on click and then reports itself to listeners
 * through evTouchItem. Its kind is looked up on Awake from the item id set in the inspector. The
 * IsSelected setter calls setState only when the value actually changes, whereas a click always
 * flips the state before notifying.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csInitAvatarItem : MonoBehaviour
{
	public delegate void OnTouchItem(csInitAvatarItem item);
	public event OnTouchItem evTouchItem;

	private string _kind = string.Empty;
	[SerializeField] private string _itemId					= string.Empty;
	private bool _isSelected;

	public string Kind {
		get { return _kind; }
	}
	public string ItemID {
		get { return _itemId; }
	}

	void Awake()
	{
		// Awake runs before any Start, so Kind is already available to other scripts in their
		// Start.
		_kind = csGameManager.GetAvatarInfo( _itemId ).Kind;
	}
	
	// Use this for initialization
	void Start ()
	{
		setState();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void setState()
	{

	}

	void OnClick()
	{
		_isSelected = !_isSelected;
		setState();
		
		if( evTouchItem != null )
		{
			evTouchItem( this );
		}
	}

	public bool IsSelected
	{
		get { return _isSelected; }
		set{ 
				if( _isSelected != value ) 
				{
					_isSelected = value;
					setState();
				}
		}
	}


		
}
