/*
 * Plays the larger removal burst at a given position. Awake records where the left and right parts
 * start. setOKObj restores those parts, drops the move-down object to local y 0, resets the scale
 * and moves to the target's x and y. After 0.15 s it fades in both sparkles and plays the scale,
 * left, right and down tweens. After another 0.1 s it fades both sparkles out. The big sparkle
 * gets a 0.1 duration for fading in and 0.3 for fading out.
 */
using UnityEngine;
using System.Collections;

public class csMiniGameRemoveAniObject : MonoBehaviour {
	
	[SerializeField] private csKira			_kiraSmall;
	[SerializeField] private csKira			_kiraBig;
	[SerializeField] private iTweenEvent	_twEventScale;
	[SerializeField] private iTweenEvent	_twEventMoveLeft;
	[SerializeField] private iTweenEvent	_twEventMoveRight;
	[SerializeField] private iTweenEvent	_twEventMoveDown;
	
	[SerializeField] private GameObject		_objLeft;
	[SerializeField] private GameObject		_objRight;
	
	[SerializeField] private GameObject		_objScale;
	
	private Vector3							_originLeftPos	= Vector3.zero;
	private Vector3							_priginRightPos	= Vector3.zero;

	// Use this for initialization
	void Awake() {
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
		
		// Puts the move-down tween back at y 0 so each replay drops from the same height.
		csAssistFunc.LocalTransformSetY(_twEventMoveDown.transform, 0.0f);
		csAssistFunc.ScaleformSetXAndY(_objScale.transform, 1.0f, 0.7f);
		
		csAssistFunc.TransformSetXAndY(this.gameObject.transform, trans.position.x, trans.position.y);
		StartCoroutine(startAnimation());
	}
	
	IEnumerator startAnimation() {
		yield return new WaitForSeconds(0.15f);
		
		_kiraSmall.StartAnimationFadeIn();
		// The duration is set before each fade, because the big sparkle's fade-in and fade-out use
		// different lengths.
		_kiraBig.setDuration(0.1f);
		_kiraBig.StartAnimationFadeIn();
		_twEventScale.Play();
		_twEventMoveLeft.Play();
		_twEventMoveRight.Play();
		_twEventMoveDown.Play();
		
		StartCoroutine(startFadeOut());
	}
	
	IEnumerator startFadeOut() {
		yield return new WaitForSeconds(0.1f);
		
		_kiraSmall.StartAnimationFadeout();
		_kiraBig.setDuration(0.3f);
		_kiraBig.StartAnimationFadeout();
	}	
}
