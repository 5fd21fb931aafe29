/*
 * Plays a short "OK" burst at a given world position. Awake hides the panel and records where the
 * left and right parts start. Each setOKObj call puts those parts back, resets the scale object
 * and moves to the target's x and y. It then starts a coroutine chain: after 0.15 s it fades in
 * the sparkle and plays the scale and move tweens, and 0.1 s later it fades the sparkle out.
 */
using UnityEngine;
using System.Collections;

public class csMiniGameOKObject : MonoBehaviour {
	
	[SerializeField] private csKira			_kiraSmall;
	[SerializeField] private iTweenEvent	_twEventScale;
	[SerializeField] private iTweenEvent	_twEventMoveLeft;
	[SerializeField] private iTweenEvent	_twEventMoveRight;
	
	[SerializeField] private GameObject		_objLeft;
	[SerializeField] private GameObject		_objRight;
	
	[SerializeField] private GameObject		_objScale;
	
	private Vector3							_originLeftPos	= Vector3.zero;
	private Vector3							_priginRightPos	= Vector3.zero;

	// Use this for initialization
	void Awake() {
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		panel.alpha = 0.0f;
		
		// Captured once so setOKObj can undo the movement left by the previous run's move tweens.
		_originLeftPos	= _objLeft.transform.localPosition;
		_priginRightPos	= _objRight.transform.localPosition;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void setOKObj(Transform trans) {
		_objLeft.transform.localPosition	= _originLeftPos;
		_objRight.transform.localPosition	= _priginRightPos;
		
		// Resets the scale to 1 x 0.7 so the scale tween starts from the same shape on every
		// replay.
		csAssistFunc.ScaleformSetXAndY(_objScale.transform, 1.0f, 0.7f);
		
		csAssistFunc.TransformSetXAndY(this.gameObject.transform, trans.position.x, trans.position.y);
		StartCoroutine(startAnimation());
	}
	
	IEnumerator startAnimation() {
		yield return new WaitForSeconds(0.15f);
		
		_kiraSmall.StartAnimationFadeIn();
		_twEventScale.Play();
		_twEventMoveLeft.Play();
		_twEventMoveRight.Play();
		
		StartCoroutine(startFadeOut());
	}
	
	IEnumerator startFadeOut() {
		yield return new WaitForSeconds(0.1f);
		
		_kiraSmall.StartAnimationFadeout();
	}	
}
