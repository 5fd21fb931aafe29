/*
 * Plays the slice effect at a given position. Awake looks up the two scale tweens on the scale
 * object and hides the sprite. setSliceStart moves the effect, plays StartScale and tilts the
 * rotating part to -15 degrees. ScaleStep01 plays the second scale step and the rotation and makes
 * the sprite visible. FadeOutStart fades the sparkle. The code shown here does not call either of
 * those two methods.
 */
using UnityEngine;

public class csMiniGameSliceObj : MonoBehaviour {
	
	[SerializeField] private UISprite		_sprite;
	[SerializeField] private csKira			_kira;
	[SerializeField] private iTweenEvent	_twEventRotate;
	[SerializeField] private GameObject		_objScale;
	
	private iTweenEvent						_twEventStartScale;
	private iTweenEvent						_twEventScaleStep01;

	// Use this for initialization
	void Awake () {
		_twEventStartScale	= iTweenEvent.GetEvent(_objScale, "StartScale");
		_twEventScaleStep01	= iTweenEvent.GetEvent(_objScale, "ScaleStep01");
		
		_sprite.alpha = 0.0f;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void setSliceStart(Transform trans) {
		csAssistFunc.TransformSetXAndY(this.gameObject.transform, trans.position.x, trans.position.y);
		
		_twEventStartScale.Play();
		// Resets the tilt so the rotate tween played in ScaleStep01 always starts from -15
		// degrees.
		csAssistFunc.RotationformSetZ(_twEventRotate.gameObject.transform, -15.0f);
	}
	
	void ScaleStep01() {
		_twEventScaleStep01.Play();
		_twEventRotate.Play();
		
		_sprite.alpha = 1.0f;
	}
	
	void FadeOutStart() {
		_kira.StartAnimationFadeout();
	}
}
