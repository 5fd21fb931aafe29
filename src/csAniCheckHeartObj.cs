/*
 * Loops a heart effect: after startDelay the heart appears, the star tweens play, obj_heart is
 * told to fade out, and the heart's tween starts 0.2 s later. When EndHeartAnimation is called,
 * the heart is hidden, its scale is set back to 97 by 90.5, and the cycle restarts after one
 * second.
 */
using UnityEngine;
using System.Collections;

public class csAniCheckHeartObj : MonoBehaviour {
	[SerializeField]
	private float startDelay;
	
	[SerializeField]
	private GameObject obj_heart;
	[SerializeField]
	private iTweenEvent tweenEv_heart;
	[SerializeField]
	private UITexture texture_heart;
	private float originVal;
	
	[SerializeField]
	private iTweenEvent[] tweenEv_star = new iTweenEvent[8];

	void Awake()
	{
	
	}
	
	void Start () 
	{
		StartCoroutine(delayStart());
	}
	
	IEnumerator delayStart()
	{
		yield return new WaitForSeconds(startDelay);
		StartHeartAnimation();
	}

	public void StartHeartAnimation()
	{
		texture_heart.alpha = 1;
		StartStarAnimation();
		StartCoroutine(delayScale());
	}
	
	IEnumerator delayScale()
	{
		yield return new WaitForSeconds(0.2f);
		tweenEv_heart.Play();
	}
	
	
	public void EndHeartAnimation()
	{
		texture_heart.alpha = 0;
		csAssistFunc.ScaleformSetXAndY(transform, 97, 90.5f);
		StartCoroutine(delayLoopStart());
	}
	
	IEnumerator delayLoopStart()
	{
		yield return new WaitForSeconds(1);
		StartHeartAnimation();
	}
	
	public void StartStarAnimation()
	{
		obj_heart.SendMessage("StartAnimationFadeout");
		// Unassigned slots in the eight-element star array are skipped.
		foreach(iTweenEvent ev in tweenEv_star)
		{
			if(ev != null)
				ev.Play();
		}
	}
}
