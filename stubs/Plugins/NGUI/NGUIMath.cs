// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, from their counted sizes; it keeps nothing.
using UnityEngine;

static public class NGUIMath
{
	/// <summary>
	/// The box around every active widget on the transform and below it, in the transform's own space;
	/// an empty box at its origin when there are none.
	/// </summary>
	static public Bounds CalculateRelativeWidgetBounds (Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		bool first = true;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);

		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 min, max;
			w.GetLocalRect(out min, out max);

			Vector3[] corners = new Vector3[]
			{
				new Vector3(min.x, min.y, 0f),
				new Vector3(min.x, max.y, 0f),
				new Vector3(max.x, min.y, 0f),
				new Vector3(max.x, max.y, 0f),
			};

			for (int c = 0; c < corners.Length; ++c)
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corners[c]));
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}
