/*
 * Runs a four-step scale bounce by chaining iTweenManager.ScaleTo calls, each step naming the next
 * method as a string. The steps go up to _scale, back to _scaleOrigin, up to the adjusted _scale,
 * then back again. When udpateTarget is set, each tween also passes updateFunc and that target.
 */
using UnityEngine;


public class csBallBounce : MonoBehaviour
{
	[SerializeField] private float _scaleOrigin = 1f;
	[SerializeField] private float _delay;
	[SerializeField] private float _offsetDuration;
	[SerializeField] private float _duration;
	[SerializeField] private float _scale;
	[SerializeField] private float _offsetScale;
	[SerializeField] private bool _isAutoStart;
	
	[SerializeField] bool isEndReset=false;
	[SerializeField] private Vector3 vec;
	[SerializeField] private string updateFunc = string.Empty;
	[SerializeField] private GameObject udpateTarget;
	
	public void StartBounce()
	{
		bounce01();
	}

	void bounce01()
	{
		if(udpateTarget != null){
			iTweenManager.ScaleTo (1f, _scale, _duration, 0f, gameObject, "bounce02", gameObject, updateFunc, udpateTarget);
		}else{
			iTweenManager.ScaleTo (1f, _scale, _duration, 0f, gameObject, "bounce02", gameObject);
		}
	}
	
	void bounce02()
	{
		// Durations build up in the field. For example, 0.4 with an offset of -0.1 gives steps of
		// 0.4, 0.3, 0.2 and 0.1. The field keeps the change, so a later StartBounce starts from
		// the reduced value.
		_duration += _offsetDuration;
		if(udpateTarget != null){
			iTweenManager.ScaleTo (1f, _scaleOrigin, _duration, 0f, gameObject, "bounce03", gameObject, updateFunc, udpateTarget);
		}else{
			iTweenManager.ScaleTo (1f, _scaleOrigin, _duration, 0f, gameObject, "bounce03", gameObject);
		}
	} 

	void bounce03()
	{
		_duration += _offsetDuration;
		_scale += _offsetScale;
		// If the duration has reached 0 or less, the chain stops here with the object at
		// _scaleOrigin.
		if(_duration > 0f){
			if(udpateTarget != null){
				iTweenManager.ScaleTo (1f, _scale, _duration, 0f, gameObject, "bounce04", gameObject, updateFunc, udpateTarget);
			}else{
				iTweenManager.ScaleTo (1f, _scale, _duration, 0f, gameObject, "bounce04", gameObject);
			}
		}
	}

	void bounce04()
	{
		_duration += _offsetDuration;
		if(udpateTarget != null){
			// No next step is named, so the chain ends after this tween.
			iTweenManager.ScaleTo (1f, _scaleOrigin, _duration, 0f, gameObject, string.Empty, gameObject, updateFunc, udpateTarget);
		}else{
			iTweenManager.ScaleTo (1f, _scaleOrigin, _duration, 0f, gameObject, string.Empty, gameObject);
		}
	}
	
}
