// Stand-in for NGUI's UIInput: holds its text, hint text and password flag, and sends its submit message; nothing is drawn.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// Shown masked; the text itself is kept as typed.
	/// </summary>
	public bool isPassword = false;

	/// <summary>
	/// Gets the submit message; its own object when none is set.
	/// </summary>
	public GameObject eventReceiver;

	public string functionName = "OnSubmit";

	string mText = "";
	string mDefaultText = "";

	public string text { get { return mText; } set { mText = value; } }

	/// <summary>
	/// The hint shown while the text is empty.
	/// </summary>
	public string defaultText { get { return mDefaultText; } set { mDefaultText = value; } }

	/// <summary>
	/// Typed characters, as NGUI's camera sends them to the selected input: a backspace removes the last
	/// character, a return submits the text, and any other printable character is added.
	/// </summary>
	void OnInput (string input)
	{
		if (string.IsNullOrEmpty(input)) return;

		for (int i = 0; i < input.Length; ++i)
		{
			char c = input[i];

			if (c == '\b')
			{
				if (!string.IsNullOrEmpty(mText)) mText = mText.Substring(0, mText.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				if (eventReceiver == null) eventReceiver = gameObject;
				eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
				if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
				return;
			}
			else if (c >= ' ')
			{
				mText += c;
			}
		}
	}

	/// <summary>
	/// Losing focus ends editing; no caret or shown text is kept here, so there is nothing to restore.
	/// </summary>
	void OnDisable ()
	{
	}
}
