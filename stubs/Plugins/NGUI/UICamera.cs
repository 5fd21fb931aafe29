// Stand-in for NGUI's UICamera: keeps the selected object (sending OnSelect), the fall-through object and current touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current;
	}

	/// <summary>
	/// The touch whose event is being sent; null between events.
	/// </summary>
	static public MouseOrTouch currentTouch = null;

	/// <summary>
	/// Gets the events that hit no collider.
	/// </summary>
	static public GameObject fallThrough;

	static GameObject mSel = null;

	/// <summary>
	/// The object that has the focus. Changing it sends OnSelect(false) to the one before and
	/// OnSelect(true) to the new one, each only while it is active.
	/// </summary>
	static public GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			if (NGUITools.GetActive(mSel)) mSel.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSel = value;
			if (NGUITools.GetActive(mSel)) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Whether the pointer is over the object; no pointer is over anything here.
	/// </summary>
	static public bool IsHighlighted (GameObject go)
	{
		return false;
	}
}
