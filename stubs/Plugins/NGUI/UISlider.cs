// Stand-in for NGUI's UISlider: holds its value from 0 to 1 and sends its change message; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>
	/// Gets the change message with the new value; none is sent while it is not set.
	/// </summary>
	public GameObject eventReceiver;

	public string functionName = "OnSliderChange";

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}
