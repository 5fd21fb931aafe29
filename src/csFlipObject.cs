/*
 * Rotates this GameObject with iTween in one of three modes chosen in the Inspector: a single
 * linear turn to a target X or Y angle, or a ping-pong Z rotation that first waits, then snaps to
 * an origin angle. Start launches the chosen mode only when auto-start is on; otherwise callers
 * use the public StartAnimation methods. In the Z mode, a nonzero _playtime also schedules
 * StopTween, which halts the object's tweens and, if isEndReset is set, sets the Z rotation from
 * vec.z.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class csFlipObject : MonoBehaviour
{
	private enum AniType
	{
		FlipX,
		FlipY,
		FlopLoopZ
	}
	
	[SerializeField]
	private AniType _type;
	[SerializeField]
	private float _delay = 0.0f;
	[SerializeField]
	private float _duration = 0.0f;
	[SerializeField]
	private float _keepTime = 0.0f;	
	[SerializeField]
	private float _rotateX = 0.0f;
	[SerializeField]
	private float _rotateY = 0.0f;
	[SerializeField]
	private float _rotateZ = 0.0f;
	[SerializeField]
	private float rotateOriginX = 0.0f;
	[SerializeField]
	private float _rotateOriginY = 0.0f;
	[SerializeField]
	private float _rotateOriginZ = 0.0f;
	[SerializeField]
	private bool _isAutoStart;
	[SerializeField]
	private float _playtime = 0.0f;
	[SerializeField]
	private bool isEndReset = false;
	
	[SerializeField]
	private Vector3 vec;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start (){
		if(_isAutoStart)
		{
			switch(_type) {
			case AniType.FlipX:
				StartAnimationFlipX();
				break;						
			case AniType.FlipY:
				StartAnimationFlipY();
				break;				
			case AniType.FlopLoopZ:
				StartAnimationFlipLoopZ();
				break;
			}
		}
	}
	
	/// <summary>
	/// Waits _playtime seconds, then stops every iTween on this GameObject. It is started by its
	/// string name from delayFlipLoopZ, so renaming it breaks that call.
	/// </summary>
	private IEnumerator StopTween()
	{
		yield return new WaitForSeconds( _playtime );
		iTween.Stop( this.gameObject );
		
		if( isEndReset )
		{
			switch( _type )
			{
			case AniType.FlipX:
				
				break;						
			case AniType.FlipY:
				
				break;				
			case AniType.FlopLoopZ:
				
				// Puts the Z angle at vec.z, because a stopped ping-pong loop would otherwise
				// leave the object at whatever angle it had reached.
				csAssistFunc.RotationformSetZ( this.transform, vec.z );
				break;				
			}
		}
	}

	public void StartAnimationFlipX()
	{
		StartFlipX();
	}
	
	private void StartFlipX(){
		iTweenManager.RotateToX(_rotateX, _duration, _delay, iTween.LoopType.none, this.gameObject, "linear", string.Empty, this.gameObject);
	}	
	
	
	public void StartAnimationFlipY()
	{
		StartFlipY();
	}
	
	private void StartFlipY(){
		iTweenManager.RotateToY(_rotateY, _duration, _delay, iTween.LoopType.none, this.gameObject, "linear", string.Empty, this.gameObject);
		
	}
	
	public void StartAnimationFlipLoopZ()
	{
		// Started by string name, so the coroutine must keep the name delayFlipLoopZ.
		StartCoroutine( "delayFlipLoopZ" );
		
	}
	
	private IEnumerator delayFlipLoopZ()
	{
		yield return new WaitForSeconds( _delay );
		
		// Snaps to _rotateOriginZ before tweening, so each run of the loop starts from the same
		// angle.
		csAssistFunc.RotationformSetZ( this.transform, _rotateOriginZ );

		StartFlipLoopZ();
		
		// With _playtime at zero, nothing here stops the loop.
		if( _playtime != 0 )
			StartCoroutine( "StopTween" );
		
	}
	
	private void StartFlipLoopZ()
	{
		// _keepTime fills the slot that the X and Y calls give to _delay, because the delay has
		// already been waited out in delayFlipLoopZ.
		iTweenManager.RotateToZ(_rotateZ, _duration, _keepTime, iTween.LoopType.pingPong, this.gameObject, "linear", string.Empty, this.gameObject);
	}		
}
