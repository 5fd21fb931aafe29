/*
 * Shows a selected state by swapping a UISprite between a normal and a highlight sprite name.
 * Start applies the Inspector value, and setSelected changes it afterwards.
 */
using UnityEngine;

public class csHighlightButton : MonoBehaviour {
	[SerializeField]
	private UISprite _sprite;
	
	[SerializeField]
	private string normalName;
	
	[SerializeField]
	private string highlightName;
	
	[SerializeField]
	private bool _isSelected;	

	public bool IsSelected
	{
		get{ return _isSelected; }
	}
	
	// Use this for initialization
	void Start () {
		if( _isSelected == true )
		{
			_sprite.spriteName = highlightName;
		}
		else
		{
			_sprite.spriteName = normalName;		
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setSelected(bool flag){
		// Returns early when the state is unchanged, so repeated calls with the same flag leave
		// the sprite alone.
		if( _isSelected == flag )
			return;
		
		
		_isSelected = flag;
		
		if( _isSelected == true )
		{
			_sprite.spriteName = highlightName;
		}
		else
		{
			_sprite.spriteName = normalName;		
		}
	}
}
