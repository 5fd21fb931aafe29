// Stand-in for NGUI's NGUITools: the sound volume (the only thing it keeps), new children and widgets, and lookups.
using UnityEngine;

static public class NGUITools
{
	static float mGlobalVolume = 1f;

	/// <summary>
	/// The volume NGUI's own interface sounds play at.
	/// </summary>
	static public float soundVolume { get { return mGlobalVolume; } set { mGlobalVolume = value; } }

	/// <summary>
	/// Whether the object exists and is active in the hierarchy.
	/// </summary>
	static public bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// The component on the object or the nearest one above it that has one.
	/// </summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	/// <summary>
	/// The first enabled camera; no camera here leaves a layer out.
	/// </summary>
	static public Camera FindCameraForLayer (int layer)
	{
		Camera[] cameras = Camera.allCameras;
		return (cameras.Length > 0) ? cameras[0] : null;
	}

	/// <summary>
	/// One more than the highest depth of the widgets on the object and below it (0 when there are none).
	/// </summary>
	static public int CalculateNextDepth (GameObject go)
	{
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i) depth = Mathf.Max(depth, widgets[i].depth);
		return depth + 1;
	}

	/// <summary>
	/// A new object under the parent, on the parent's layer, at its origin with no rotation and unit scale.
	/// </summary>
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();

		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// A new widget on a child of the object, named after its type without "UI", 100 by 100 units, one
	/// depth above the widgets already there.
	/// </summary>
	static public T AddWidget<T> (GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		GameObject child = AddChild(go);
		string name = typeof(T).Name;
		child.name = name.StartsWith("UI") ? name.Substring(2) : name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		child.transform.localScale = new Vector3(100f, 100f, 1f);
		return widget;
	}

	/// <summary>
	/// Gives the object a box collider around its widgets (a flat one), adding the collider if it has none.
	/// </summary>
	static public BoxCollider AddWidgetCollider (GameObject go)
	{
		if (go == null) return null;
		BoxCollider[] found = go.GetComponents<BoxCollider>();
		BoxCollider box = (found.Length > 0) ? found[0] : go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}
}
