/*
 * Swaps the sprite names of up to two NGUI sprites to match this object's collider state and the
 * hover and press events it receives. Each sprite has its own normal, hover, pressed and disabled
 * names. Enablement is read from the attached collider. OnEnable refreshes both sprites, and
 * releasing a press restores them from the current hover state.
 */
using UnityEngine;

public class cs2ndRelationButton : MonoBehaviour
{	
	public UISprite target;
	public UISprite target2; // Second Sprite. column
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	
	public string normalSprite2;
	public string hoverSprite2;
	public string pressedSprite2;
	public string disabledSprite2;
	
	/// <summary>
	/// Whether the collider is currently enabled.
	/// </summary>
	
	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			// Unity's bool test on a Collider is false for a missing or destroyed component, so
			// with no collider the button counts as disabled.
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;

			// With no collider the setter does nothing, and it redraws only when the enabled value
			// actually changes.
			if (!col) return;
			
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateImage();
			}
		}
	}

	void Awake () {}
	
	void OnEnable() 
	{ 
		UpdateImage();
		UpdateImage2();
	}

	/// <summary>
	/// Update the button's visuals as necessary.
	/// </summary>
	
	void UpdateImage ()
	{
		if (target != null)
		{
			if (isEnabled)
			{
				// Hover comes from UICamera's current highlight of this object, so a refresh while
				// the pointer is over the button keeps the hover sprite.
				target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;
			}
			else
			{
				target.spriteName = disabledSprite;
			}
			target.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Update the button's visuals as necessary.
	/// </summary>
	
	void UpdateImage2 ()
	{
		if (target2 != null)
		{
			if (isEnabled)
			{
				target2.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite2 : normalSprite2;
			}
			else
			{
				target2.spriteName = disabledSprite2;
			}
			target2.MakePixelPerfect();
		}
	}

	void OnHover (bool isOver)
	{
		if (enabled && target != null)
		{
			target.spriteName = isOver ? hoverSprite : normalSprite;
			target.MakePixelPerfect();
			
			// The second sprite follows hover only when the first sprite is assigned, because this
			// check is nested inside that one.
			if (target2 != null)
			{
				target2.spriteName = isOver ? hoverSprite2 : normalSprite2;
				target2.MakePixelPerfect();
			}
		}	
	}
	void OnPress (bool pressed)
	{
		if (pressed)
		{
			target.spriteName = pressedSprite;
			target.MakePixelPerfect();
			
			if (target2 != null)
			{
				target2.spriteName = pressedSprite2;
				target2.MakePixelPerfect();
			}
		}
		else
		{
			UpdateImage();
			
			if (target2 != null)
			{
				UpdateImage2();
			}
		}
	}
}
