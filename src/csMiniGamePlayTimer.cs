/*
 * Counts down the play time every frame and shows it rounded up on a label. When the time reaches
 * zero it stops and raises evTimeOver once. IsStop pauses the count without ending it. Under 5
 * seconds it plays the "TimerScale" tween once per shown second. It does this only while
 * _isScaleAnimationPlaying is clear, and that flag stays set until resetScaleFlag runs.
 */
using UnityEngine;

public class csMiniGamePlayTimer : MonoBehaviour {
	
	public delegate void TimeOver();
	public event TimeOver evTimeOver;
	
	[SerializeField] private UILabel	_labelTimer;
	[SerializeField] private float		_playtime;
	
	private bool		_isScaleAnimationPlaying	= false;
	private int			_animationTime				= 0;
	
	private bool		_isPlaying	= false;
	
	private bool		_isStop	= false;
	
	public bool IsPlaying {
		get {
			return _isPlaying;
		}
	}
	
	public bool IsStop {
		get {
			return _isStop;
		} set {
			_isStop = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		_isPlaying = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(_isStop)
			return;
		
		if(_isPlaying) {
			_playtime -= Time.deltaTime;
			
			if(_playtime <= 0.0f) {
				_playtime = 0.0f;
				_isPlaying = false;
				
				if(evTimeOver != null) {
					evTimeOver();
				}
			} else {
				if(_playtime < 5.0f && 
				   _isScaleAnimationPlaying == false) {
					// Fires when the shown second changes. At 4.3 s the ceiling is 5 and differs
					// from the initial 0, so the tween plays. At 3.9 s the ceiling is 4, which
					// plays it again.
					if(_animationTime != Mathf.CeilToInt(_playtime)) {
						_animationTime = Mathf.CeilToInt(_playtime);
						iTweenEvent ev = iTweenEvent.GetEvent(gameObject, "TimerScale");
						ev.Play();
						_isScaleAnimationPlaying = true;
					}
				}
			}
			
			// The ceiling keeps the label from showing 0 early: 0.2 s displays "1", and only the
			// clamped 0 displays "0".
			_labelTimer.text = Mathf.CeilToInt(_playtime).ToString();
		}
	}
	
	/// <summary>
	/// Sets only the remaining time. After a time-over _isPlaying stays false, so this alone does
	/// not restart counting.
	/// </summary>
	public void startTimer(float startSecond) {
		_playtime = startSecond;
	}
	
	private void resetScale() {
		iTweenEvent ev = iTweenEvent.GetEvent(gameObject, "TimerScaleReverse");
		ev.Play();
	}
	
	private void resetScaleFlag() {
		_isScaleAnimationPlaying = false;
	}
}
