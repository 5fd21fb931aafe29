/*
 * One clothing-kind tab. A click hands this item and its kind string to evTouch subscribers, and
 * SetSpriteOnImage swaps the sprite between the on and off names while recording whether the tab
 * is selected.
 */
using UnityEngine;

public class csClothesKindListItem : MonoBehaviour {

	public delegate void KindListItemTouch(csClothesKindListItem item, string kind);
	public event KindListItemTouch evTouch = null;

	[SerializeField]
	private string _kind = string.Empty;
	
	[SerializeField]
	private string _nameOn = string.Empty;
	
	[SerializeField]
	private string _nameOff = string.Empty;
	
	[SerializeField]
	private UISprite _sprite;


	[SerializeField]
	private bool isMan;

	public string Kind
	{
		get
		{
			return _kind;
		}
	}

	private bool _isSelected;

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
	}

	void Start () {	
	}

	private void OnClick()
	{
		evTouch(this, _kind);
	}
	
	public void SetSpriteOnImage(bool flag)
	{
		// With no on-sprite name the call changes nothing, so IsSelected stays false for such
		// tabs.
		if (string.IsNullOrEmpty(_nameOn))
		{
			return;
		}
		
		string nextName = flag ? _nameOn : _nameOff;

		// Skips the assignment only when both the flag and the current sprite name already match.
		if (flag == _isSelected && _sprite.spriteName.Equals(nextName))
		{
			return;
		}

		_isSelected = flag;
		_sprite.spriteName = nextName;
	}
}
