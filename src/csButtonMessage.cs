using UnityEngine;

/// <summary>
/// Sends a message with a fixed string argument to a target when the button is pressed; the pop
/// buttons build their choice buttons with it, each carrying its own index.
/// </summary>
public class csButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnPress
	}

	public GameObject target;
	public string functionName;
	public string argument;
	public Trigger trigger = Trigger.OnPress;

	void OnPress(bool isPressed)
	{
		if (isPressed && trigger == Trigger.OnPress)
		{
			Send();
		}
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}

		// Without a target the message goes to this button's own object.
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, argument, SendMessageOptions.DontRequireReceiver);
	}
}
