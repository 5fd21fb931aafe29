/*
 * Controls a touchable answer bubble. setName sets the label and starts a staged appearance. After
 * _animdaionDelay the bubble scales up and its sprite fades in. The label fades in 0.4 s after
 * setName, and the bubble becomes ready 0.1 s later. Update polls the touch manager against the
 * collider. Once the bubble is ready, a touch raises evTouchObj with this object. The listener can
 * read getPoint, which is +2 for the answer and -1 otherwise. fadeOut clears readiness so later
 * touches are ignored.
 */
using UnityEngine;
using System.Collections;

public class csMiniGameTouchObj : MonoBehaviour {
	
	public delegate void TouchObj(csMiniGameTouchObj touchObj);
	public event TouchObj evTouchObj;
	
	[SerializeField] private float	_animdaionDelay	= 0.0f;
	
	[SerializeField] private UILabel	_name;
	[SerializeField] private UISprite	_sprite;
	[SerializeField] private bool		_isReverse	= false;
	
	private Collider 					_collider;
	
	private iTweenEvent					_twEventScaleUp;
	private iTweenEvent					_twEventScaleDown;
	
	private bool						_isReady	= false;
	
	private bool						_isAnswer;
	
	public bool IsReverse {
		get {
			return _isReverse;
		}
	}
	
	public bool IsReady {
		get {
			return _isReady;
		}
	}
	
	public bool IsAnswer {
		get {
			return _isAnswer;
		}
	}
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameTouchObj";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -450.0f);
		
		return obj;
	}
	
	void Awake () {
		_twEventScaleUp		= iTweenEvent.GetEvent(this.gameObject, "ScaleUp");
		_twEventScaleDown	= iTweenEvent.GetEvent(this.gameObject, "ScaleDown");
	
		_name.alpha		= 0.0f;
		_sprite.alpha	= 0.0f;
	}
	
	// Use this for initialization
	void Start () {
		// The collider is fetched in Start, so Update does nothing before then or if there is no
		// collider.
		_collider = this.gameObject.GetComponent< Collider >();
		if(_collider == null) {
			Debug.Log("NULL");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_collider != null &&
			 csTouchManager.checkMoveAtCollider(_collider)) {
			touchObj();
		}
	}
	
	void touchObj() {
		// The event fires on every frame the touch check passes, until a listener calls fadeOut to
		// clear _isReady.
		if(_isReady && evTouchObj != null) {
			evTouchObj(this);
		}
	}
	
	public void setName(string name) {
		_name.text = name;
		_name.alpha = 0.0f;
		
		StartCoroutine(delayFadeIn());
	}
	
	IEnumerator delayFadeIn() {
		yield return new WaitForSeconds(_animdaionDelay);
		
		fadeIn();
		StartCoroutine(showLabel());
	}
	
	IEnumerator showLabel() {
		// The delay is subtracted so the label starts 0.4 s after setName: a delay of 0.15 waits
		// 0.25 more here, as long as the delay stays at or below 0.4.
		yield return new WaitForSeconds(0.4f - _animdaionDelay);
		
		_name.gameObject.SendMessage("StartAnimationFadeIn");
		
		yield return new WaitForSeconds(0.1f);
		
		_isReady = true;
	}
	
	public void setAnswer(bool flag) {
		_isAnswer	= flag;
	}
	
	public void fadeOut() {
		if(_isReady) {
			_isReady = false;
			
			StopCoroutine("showLabel");
			
			_twEventScaleDown.Play();
			
			_name.gameObject.SendMessage("StartAnimationFadeout");
			_sprite.gameObject.SendMessage("StartAnimationFadeout");
		}
	}
	
	public void fadeIn() {
		// Resets to the spawn scale of 0.1 so the scale-up tween starts from the same size every
		// time.
		this.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		_twEventScaleUp.Play();
		
		_sprite.gameObject.SendMessage("StartAnimationFadeIn");
	}
	
	public int getPoint() {
		if(_isAnswer)
			return 2;
		else
			return -1;
	}
}
