/*
 * Drives a slider that shows a value as a fraction of a maximum. Init sets both the target and the
 * shown value, and Start displays it without animating. setVal and addVal move the target, then
 * tween the shown value from where it currently is to the target over 1 s.
 */
using UnityEngine;

public class csMiniGameScoreProgress : MonoBehaviour {
	
	[SerializeField] private UISlider	_slider;
	
	private float	_val	= 0.0f;
	private float	_curVal = 0.0f;
	
	private float	_maxVal	= 1.0f;
	
	public float Val {
		get {
			return _val;
		}
	}
	
	// Use this for initialization
	void Start () {
		_slider.sliderValue = _val / _maxVal;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Init(float cur, float max) {
		_curVal = _val = cur;
		_maxVal = max;
	}
	
	public void setVal(float val) {
		_val = val;
		
		animationStart();
	}
	
	public void addVal(float val) {
		_val += val;
		
		// Only the lower bound is clamped. A value above the maximum pushes the slider fraction
		// past 1.
		if(_val < 0.0f)
			_val = 0.0f;
		
		animationStart();
	}
	
	void animationStart() {
		// Stops any running tween so two tweens don't both write _curVal.
		iTween.Stop(gameObject);
		
		iTweenManager.PlayWithHashTable(_curVal, _val, 1.0f, "UpdateVal", "linear", gameObject);
	}
	
	void UpdateVal(float val) {
		_curVal = val;
		
		// Example: _curVal 30 with _maxVal 120 gives 0.25. _maxVal must be non-zero.
		_slider.sliderValue = _curVal / _maxVal;
	}
}
