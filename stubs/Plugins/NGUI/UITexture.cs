// Stand-in for NGUI's UITexture: holds its texture, material, shader and UV rectangle (and a widget's colour); nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;
	Material mMaterial;
	Shader mShader;
	Rect mRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>
	/// The texture set on the widget, or else the one its material holds. Setting it puts it on the
	/// material too.
	/// </summary>
	public Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return (mMaterial != null) ? mMaterial.mainTexture : null;
		}
		set
		{
			mTexture = value;
			material.mainTexture = value;
		}
	}

	/// <summary>
	/// The widget's material; one is made with its shader and texture when none is set, as the widget
	/// in a scene carries one. Setting null drops it.
	/// </summary>
	public Material material
	{
		get
		{
			if (mMaterial == null)
			{
				mMaterial = new Material(mShader);
				mMaterial.mainTexture = mTexture;
			}
			return mMaterial;
		}
		set { mMaterial = value; }
	}

	public Shader shader
	{
		get
		{
			if (mShader != null) return mShader;
			return (mMaterial != null) ? mMaterial.shader : null;
		}
		set
		{
			mShader = value;
			if (mMaterial != null) mMaterial.shader = value;
		}
	}

	/// <summary>
	/// The part of the texture shown, in UV units (0 to 1 is the whole texture).
	/// </summary>
	public Rect uvRect { get { return mRect; } set { mRect = value; } }

	/// <summary>
	/// Scales the widget to the texture's size in pixels (times the part of it shown), then puts it on
	/// the pixel grid.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		Texture tex = mainTexture;
		if (tex != null)
		{
			Vector3 scale = transform.localScale;
			scale.x = tex.width * mRect.width;
			scale.y = tex.height * mRect.height;
			scale.z = 1f;
			transform.localScale = scale;
		}
		base.MakePixelPerfect();
	}
}
