// Stand-in for NGUI's UIPanel: holds its alpha and clip range (centre x, y and size z, w in the panel's own space); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	Vector4 mClipRange = Vector4.zero;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>
	/// The panel on the transform or the nearest one above it. When there is none and createIfMissing
	/// is set, one is added to the top of the hierarchy, unless that is the transform itself.
	/// </summary>
	static public UIPanel Find (Transform trans, bool createIfMissing)
	{
		Transform origin = trans;
		Transform top = null;
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel[] panels = t.GetComponents<UIPanel>();
			if (panels.Length > 0) return panels[0];
			top = t;
		}
		if (createIfMissing && top != null && top != origin)
		{
			return top.gameObject.AddComponent<UIPanel>();
		}
		return null;
	}
}
