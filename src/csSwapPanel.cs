/*
 * Slides this panel along x with iTweenManager between shown and hidden positions. isMoving blocks
 * new slides until the tween's completion clears it, and OnBack hides the panel and notifies
 * evBack subscribers.
 */
using UnityEngine;

public class csSwapPanel : MonoBehaviour {
	
	[SerializeField]
	private GameObject objBG;
	
	[SerializeField]
	private float duration = 0.5f;

	public bool isShow = false;
	private float _width;
	
	private bool isMoving = false;

	public delegate void OnClick();
	private OnClick pr;
	public event OnClick evBack
	{
		add{pr += value;}
		remove{pr-=value;}
	}
		
	void Start () {
		// The background's x scale is taken as the panel width; Start places a hidden panel at
		// that x offset.
		_width = objBG.transform.localScale.x;
		if(isShow == true)
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		else
			transform.localPosition = new Vector3(_width, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void ShowPanel() {
	
		if(isShow == false && isMoving == false)
		{
			isMoving = true; 
			isShow = true;
			// MoveComplete is passed by name together with this GameObject, so renaming the method
			// leaves isMoving true.
			iTweenManager.MoveToX(0, duration, this.gameObject, "Linear", "MoveComplete", this.gameObject);
		}
	}
	
	public void HidePanel() {
	
		if(isShow == true && isMoving == false)
		{
			isMoving = true; 
			isShow = false;
			iTweenManager.MoveToX(_width / 320, duration, this.gameObject, "Linear", "MoveComplete", this.gameObject);
		}
	}
	
	void MoveComplete()
	{
		if(true == isMoving)
			isMoving = false;
	}
	
	public void OnBack()
	{
		if(isMoving) return;
		HidePanel();
		pr();
	}
}
