using UnityEngine;

/// <summary>
/// A button with an active and an inactive mode. Each mode shows its own sprite and, on a tap,
/// sends its own message with the button's parameter to the target: the album slots and story
/// gacha scenes send only while active, the story speed buttons only while inactive (the chosen
/// speed is the active one).
/// </summary>
public class csActiveButtonMessage : MonoBehaviour {
	[SerializeField]
	private GameObject target;

	[SerializeField]
	private string activeFunctionName;

	[SerializeField]
	private string inactiveFunctionName;

	/// <summary>
	/// Sent as the message's argument (an album slot index, for example); empty sends no argument.
	/// </summary>
	[SerializeField]
	private string param;

	[SerializeField]
	private UISprite _sprite;

	[SerializeField]
	private string activeName;

	[SerializeField]
	private string inactiveName;

	[SerializeField]
	private bool _isActiveMode;

	public bool IsActiveMode
	{
		get{ return _isActiveMode; }
		set
		{
			_isActiveMode = value;
			setSprite();
		}
	}

	void Start () {
		setSprite();
	}

	private void setSprite()
	{
		if (_sprite == null)
			return;

		string spriteName = _isActiveMode ? activeName : inactiveName;
		if (!string.IsNullOrEmpty(spriteName))
		{
			_sprite.spriteName = spriteName;
		}
	}

	void OnClick()
	{
		string functionName = _isActiveMode ? activeFunctionName : inactiveFunctionName;
		if (string.IsNullOrEmpty(functionName))
			return;

		// Without a target the message goes to this button's own object.
		GameObject go = (target != null) ? target : gameObject;
		if (string.IsNullOrEmpty(param))
		{
			go.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			go.SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
