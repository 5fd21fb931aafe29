/*
 * Makes its object NGUI's fall-through target while enabled, so touches that no widget handles
 * arrive here. It turns a quick downward swipe into an OnHistory message.
 */
using UnityEngine;

public class csNGUIFallThroughCatcher : MonoBehaviour {
		
	float playTime;
	bool isPress = false;
	Vector2 startPos;
	Vector2 endPos;
	float endTime;
	
	void OnEnable () { UICamera.fallThrough = gameObject; }
	void OnDisable () { UICamera.fallThrough = null; }
	
	void OnHover (bool isOver) { }
	
	void Update(){
		if(isPress){
			playTime += Time.deltaTime;
		}
	}
	
	void OnPress (bool pressed)
	{
		if(pressed){
			isPress = true;
			startPos = UICamera.currentTouch.pos;
			playTime = 0;
		}
		if(!pressed && isPress){
			isPress = false;
			endPos = UICamera.currentTouch.pos;
			endTime = playTime;
			// The gesture counts when the touch ends within 20 px of its start horizontally, more
			// than 50 px lower, and under 1 s after the press. For example, (100,300) to (110,200)
			// in 0.4 s qualifies.
			if ( startPos.x < endPos.x+20 && startPos.x > endPos.x-20 &&
				startPos.y > endPos.y+50 && endTime < 1f ) {
				gameObject.SendMessage( "OnHistory" );
			}
		}
		if (!pressed && UICamera.currentTouch.current){ }
	}
	
	void OnClick () { }
	void OnDoubleClick () { }
	void OnSelect (bool selected) { }
	void OnDrag (Vector2 delta) { if (UICamera.currentTouch.current){ } }
	void OnDrop (GameObject go) { }
	void OnInput (string text) { }
	void OnSubmit () { }
	void OnScroll (float delta) { }
}
