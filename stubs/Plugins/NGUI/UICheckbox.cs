// Stand-in for NGUI's UICheckbox: holds whether it is checked, flips on a click and sends its change message; nothing is drawn.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	/// <summary>
	/// Gets the change message with the new state; its own object when none is set.
	/// </summary>
	public GameObject eventReceiver;

	public string functionName = "OnActivate";

	bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver == null) eventReceiver = gameObject;
			if (!string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick ()
	{
		if (enabled) isChecked = !isChecked;
	}
}
