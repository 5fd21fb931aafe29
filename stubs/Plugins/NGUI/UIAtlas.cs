// Stand-in for NGUI's UIAtlas: its sprite art is not loaded; it keeps only a material with a blank texture.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	Material mMaterial;

	internal Material spriteMaterial
	{
		get
		{
			if (mMaterial == null)
			{
				mMaterial = new Material();
				mMaterial.name = name;
				mMaterial.mainTexture = new Texture2D(1, 1);
			}
			return mMaterial;
		}
	}
}
