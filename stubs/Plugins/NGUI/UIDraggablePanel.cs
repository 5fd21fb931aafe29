// Stand-in for NGUI's UIDraggablePanel: keeps the reset position; resets or restricts its content at once, no drag.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Where ResetPosition leaves the view on the content: x from its left (0) to its right (1) end, y
	/// from its top (0) to its bottom (1) end.
	/// </summary>
	public Vector2 relativePositionOnReset = Vector2.zero;

	/// <summary>
	/// Moves the content so the view stands at relativePositionOnReset. An axis on which the panel has
	/// no clip size or the content has no size is left as it is.
	/// </summary>
	public void ResetPosition ()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 cr = panel.clipRange;
		Vector3 offset = Vector3.zero;

		if (cr.z > 0f && b.size.x > 0f)
		{
			float half = cr.z * 0.5f;
			float x = Mathf.Lerp(b.min.x + half, b.max.x - half, relativePositionOnReset.x);
			offset.x = cr.x - x;
		}
		if (cr.w > 0f && b.size.y > 0f)
		{
			float half = cr.w * 0.5f;
			float y = Mathf.Lerp(b.max.y - half, b.min.y + half, relativePositionOnReset.y);
			offset.y = cr.y - y;
		}
		MoveRelative(panel, offset);
	}

	/// <summary>
	/// Pulls the content back into the clip range: content smaller than the view is kept inside it,
	/// larger content is kept covering it. Only an instant move is made, as no spring runs here. True
	/// when the content had to move.
	/// </summary>
	public bool RestrictWithinBounds (bool instant)
	{
		UIPanel panel = GetComponent<UIPanel>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 cr = panel.clipRange;
		Vector3 offset = Vector3.zero;

		if (cr.z > 0f) offset.x = Constrain(b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f);
		if (cr.w > 0f) offset.y = Constrain(b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f);

		if (offset.magnitude > 0.001f)
		{
			MoveRelative(panel, offset);
			return true;
		}
		return false;
	}

	static float Constrain (float min, float max, float areaMin, float areaMax)
	{
		if (max - min > areaMax - areaMin)
		{
			if (min > areaMin) return areaMin - min;
			if (max < areaMax) return areaMax - max;
		}
		else
		{
			if (min < areaMin) return areaMin - min;
			if (max > areaMax) return areaMax - max;
		}
		return 0f;
	}

	/// <summary>
	/// Moves the panel's object and its clip range the other way, so the view stays put on the screen
	/// while the content slides under it.
	/// </summary>
	void MoveRelative (UIPanel panel, Vector3 offset)
	{
		transform.localPosition += offset;
		Vector4 cr = panel.clipRange;
		cr.x -= offset.x;
		cr.y -= offset.y;
		panel.clipRange = cr;
	}
}
