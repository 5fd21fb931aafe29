// Stand-in for NGUI's UIImageButton: holds its sprite names and shows the normal one on its sprite while its collider is enabled; nothing is drawn.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	UISprite mTarget;

	/// <summary>
	/// The sprite the button changes: the first one on it or below it.
	/// </summary>
	UISprite target
	{
		get
		{
			if (mTarget == null) mTarget = GetComponentInChildren<UISprite>();
			return mTarget;
		}
	}

	/// <summary>
	/// Whether the button's collider is enabled; a button without one is never enabled.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col == null) return;

			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateImage();
			}
		}
	}

	void OnEnable ()
	{
		UpdateImage();
	}

	/// <summary>
	/// An enabled button shows its normal sprite, or its hover sprite while the pointer is over it. The
	/// disabled look is the scene's art, which is not kept, so a disabled button keeps its sprite.
	/// </summary>
	void UpdateImage ()
	{
		UISprite t = target;
		if (t != null && isEnabled)
		{
			t.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;
			t.MakePixelPerfect();
		}
	}
}
