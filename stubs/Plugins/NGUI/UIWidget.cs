// Stand-in for NGUI's UIWidget: the base of the widgets; holds colour, alpha, depth and pivot; nothing is drawn.
using UnityEngine;

abstract public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// <summary>
	/// The widget's size in its own units before its scale: one by one; a label counts its text.
	/// </summary>
	internal virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// The widget's rectangle in its own units, placed around its transform by its pivot.
	/// </summary>
	internal void GetLocalRect (out Vector2 min, out Vector2 max)
	{
		Vector2 size = relativeSize;
		float x = 0f, y = 0f;
		if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) x = -0.5f * size.x;
		else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) x = -size.x;
		if (mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight) y = -size.y;
		else if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) y = -0.5f * size.y;
		min = new Vector2(x, y);
		max = new Vector2(x + size.x, y + size.y);
	}

	/// <summary>
	/// Rounds the scale to whole pixels and puts the widget on the pixel grid; an odd size centred on
	/// an axis sits on a half pixel there.
	/// </summary>
	virtual public void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 scale = t.localScale;
		int width = Mathf.RoundToInt(scale.x);
		int height = Mathf.RoundToInt(scale.y);
		scale.x = width;
		scale.y = height;
		scale.z = 1f;

		Vector3 pos = t.localPosition;
		bool centredX = mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom;
		bool centredY = mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right;
		pos.x = (width % 2 != 0 && centredX) ? Mathf.Floor(pos.x) + 0.5f : Mathf.Round(pos.x);
		pos.y = (height % 2 != 0 && centredY) ? Mathf.Ceil(pos.y) - 0.5f : Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);

		t.localPosition = pos;
		t.localScale = scale;
	}
}
