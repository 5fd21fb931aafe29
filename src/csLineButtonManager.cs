using UnityEngine;
using System;
/// <summary>
/// Fans a set of buttons out from a main button along one axis, or pulls them back onto it, by
/// tweening their positions; isShow and isMoving carry the state between a toggle, the tweens it
/// starts and the CompleteMove callback.
/// </summary>
public class csLineButtonManager : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.5f;
    [SerializeField]
    private float delay = 0.1f;
    /// <summary>
    /// The obj buttons.
    /// </summary>
    [SerializeField]
    GameObject[] objButtons;
    /// <summary>
    /// The obj main button.
    /// </summary>
    [SerializeField]
    GameObject objMainButton;
    /// <summary>
    /// The padding.
    /// </summary>
    [SerializeField]
    float padding;
    /// <summary>
    /// Chooses the axis and sign of the fan-out; Right and Up add the offset to the main button's
    /// position, while Left and Down subtract it.
    /// </summary>
    [SerializeField]
    Type type;
    bool isShow;
    /// <summary>
    /// Set when a show or hide starts and cleared in CompleteMove, so clicks made while buttons are
    /// still travelling are ignored.
    /// </summary>
    bool isMoving;

    public event OnClickButtons evClick;
    public enum Type
    {
        None,
        Up,
        Down,
        Right,
        Left
    }
    // Use this for initialization
    void Start ()
    {
        // Starts every button at its parent's origin, so the first ShowButtons moves each from
        // there.
        foreach (GameObject _obj in objButtons) 
        {
            _obj.transform.localPosition = new Vector3(0f,0f,0f);
        }
    }
	/// <summary>
	/// Updates this instance.
	/// </summary>
	void Update () 
    {
	
	}
    /// <summary>
    /// Raises the click button event.
    /// </summary>
    /// <param name="param">Parameter.</param>
    void OnClickButton(string param)
    {
        // Passes the string the button supplies straight to whatever handlers are subscribed to
        // evClick.
        evClick(param);
    }
    /// <summary>
    /// Buttons the animation.
    /// </summary>
    void ButtonAnimation()
    {
        // Same toggle as OnClick, except that it sets isMoving itself before branching, although
        // ShowButtons and HideButtons also set it.
        if (isMoving)
            return;
        isMoving = true;
        if (isShow)
            HideButtons();
        else
            ShowButtons();
    }
    /// <summary>
    /// Raises the click event.
    /// </summary>
	void OnClick()
	{
        if (isMoving) return;
        if(isShow)
            HideButtons();
        else
            ShowButtons();
	}
    public void ShowButtons()
    {
        isShow = true;
        isMoving = true;
        // The main button's size is taken from the local scale of its child named Background.
        Transform _transform = objMainButton.transform.FindChild("Background");
        Vector2 size = new Vector2(1 * _transform.localScale.x, 1 * _transform.localScale.y);
		// Button i is delayed by i * delay, so with delay 0.1 the third button starts 0.2 seconds
		// after the first and the buttons leave in array order.
		for(int i=0; i < objButtons.Length; i++)
		{
            // With Type.None no case matches, so no button is moved and no completion callback is
            // requested.
            switch (type)
            {
                case Type.Right:
                    // Only the last button, which has the longest delay, names CompleteMove and
                    // this object, so isMoving is cleared once the whole fan-out has finished. The
                    // target is (half the main size + padding*(i+1) + half this button's size +
                    // this button's size * i) / 320, added to the main button's x. With main and
                    // button scales of 64 and a padding of 10, i = 0 gives 74/320 = 0.23125 and i
                    // = 1 gives 148/320 = 0.4625.
                    if(i == objButtons.Length - 1)
                        iTweenManager.MoveToX(
                            (size.x / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").localScale.x / 2)) + objButtons[i].transform.FindChild("Background").localScale.x * i) / 320 + objMainButton.transform.position.x,
                            duration,
                            i * delay,
                            objButtons[i],
                            "Linear",
                            "CompleteMove",
                            this.gameObject);
                    else
					    iTweenManager.MoveToX(
                            (size.x / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.x / 2)) + objButtons[i].transform.FindChild("Background").localScale.x * i) / 320 + objMainButton.transform.position.x,
						duration,
						i * delay,
                            objButtons[i],
						"Linear");
                    break;
                case Type.Left:
                    // Same distance as Right, multiplied by -1 so the buttons spread toward
                    // negative x.
                    if (i == objButtons.Length - 1)
                        iTweenManager.MoveToX(
                            (size.x / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.x / 2)) + objButtons[i].transform.FindChild("Background").localScale.x * i) / 320 * -1 + objMainButton.transform.position.x,
                            duration,
                            i * delay,
                            objButtons[i],
                            "Linear",
                            "CompleteMove",
                            this.gameObject);
                    else
                        iTweenManager.MoveToX(
                            (size.x / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.x / 2)) + objButtons[i].transform.FindChild("Background").localScale.x * i) / 320 * -1 + objMainButton.transform.position.x,
                            duration,
                            i * delay,
                            objButtons[i],
                            "Linear");
                    break;
                case Type.Up:
                    // Same layout as Right, but it uses the y scales and the y axis.
                    if (i == objButtons.Length - 1)
                        iTweenManager.MoveToY(
                            (size.y / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.y / 2)) + objButtons[i].transform.FindChild("Background").localScale.y * i) / 320 + objMainButton.transform.position.y,
                            duration,
                            i * delay,
                            objButtons[i],
                            "Linear",
                            "CompleteMove",
                            this.gameObject);
                    else
                        iTweenManager.MoveToY(
                            (size.y / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.y / 2)) + objButtons[i].transform.FindChild("Background").localScale.y * i) / 320 + objMainButton.transform.position.y,
                            duration,
                            i * delay,
                            objButtons[i],
                            "Linear");
                    break;
                case Type.Down:
                    // Mirrors Up toward negative y and uses the easeInOutBounce curve where the
                    // other directions use Linear.
                    if (i == objButtons.Length - 1)
                        iTweenManager.MoveToY(
                            (size.y / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.y / 2)) + objButtons[i].transform.FindChild("Background").localScale.y * i) / 320 * -1 + objMainButton.transform.position.y,
                            duration,
                            i * delay,
                            objButtons[i],
                            "easeInOutBounce",
                            "CompleteMove",
                            this.gameObject);
                    else
                        iTweenManager.MoveToY(
                            (size.y / 2 + (padding * (i + 1) + (objButtons[i].transform.FindChild("Background").transform.localScale.y / 2)) + objButtons[i].transform.FindChild("Background").localScale.y * i) / 320 * -1 + objMainButton.transform.position.y,
                            duration,
                            i * delay,
                            objButtons[i],
                            "easeInOutBounce");
                    break;
            }
		}
    }
    /// <summary>
    /// Hides the buttons.
    /// </summary>
    void HideButtons()
    {
        isShow = false;
        isMoving = true;
        // Unlike ShowButtons, every button here is sent with no delay and each names CompleteMove,
        // so the first one to finish clears isMoving.
        foreach (GameObject _obj in objButtons) 
        {
            switch (type)
            {
                case Type.Right:
                case Type.Left:
                    // Buttons return to the main button's current world x, so moving the main
                    // button between a show and a hide changes where they collapse to.
                    Vector3 _pos = objMainButton.transform.position;
                    iTweenManager.MoveToX(
                        _pos.x,
                        duration,
                        _obj,
                        "Linear",
                        "CompleteMove",
                        this.gameObject);
                    break;
                case Type.Up:
                case Type.Down:
                    // For vertical layouts only the y coordinate is tweened back, and x keeps
                    // whatever value it had.
                    iTweenManager.MoveToY(
                        objMainButton.transform.position.y,
                        duration,
                        _obj,
                        "Linear",
                        "CompleteMove",
                        this.gameObject);
                    break;
            }
            
        }
    }
    /// <summary>
    /// Completes the move.
    /// </summary>
    void CompleteMove()
    {
        // Reached by name from the tween calls that pass "CompleteMove" together with this object;
        // it only clears the flag and leaves isShow unchanged.
        if(isMoving)
            isMoving = false;
    }
    /// <summary>
    /// Handler signature for evClick; the string is the one given to OnClickButton.
    /// </summary>
    public delegate void OnClickButtons(string param);
}
