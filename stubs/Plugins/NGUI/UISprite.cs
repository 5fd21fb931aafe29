// Stand-in for NGUI's UISprite: holds its atlas, sprite name, type, fill direction and fill amount; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	public enum FillDirection
	{
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360,
	}

	UIAtlas mAtlas;
	string mSpriteName = "";
	Type mType = Type.Simple;
	FillDirection mFillDirection = FillDirection.Radial360;
	float mFillAmount = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = string.IsNullOrEmpty(value) ? "" : value; }
	}

	public virtual Type type { get { return mType; } set { mType = value; } }

	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }

	/// <summary>
	/// How much of a filled sprite shows, from 0 to 1.
	/// </summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// <summary>
	/// The atlas's material, or null without an atlas.
	/// </summary>
	public Material material { get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; } }

	/// <summary>
	/// A sliced or tiled sprite keeps the size it was given and is only put on the pixel grid. A simple
	/// or filled sprite would take its size from the atlas's art, which is not loaded here, so it keeps
	/// its scale as it is.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		if (type == Type.Sliced || type == Type.Tiled) base.MakePixelPerfect();
	}
}
