/*
 * Plays every child csKira sparkle at once for a set time, then hides the group and raises
 * evFinished. Start collects the children and deactivates this object, so it stays hidden until
 * StartAnimation or StartNGAnimation is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csKiraAnimation : MonoBehaviour {
	private csKira[] _kiras;
	
	public delegate void FinishedLoad();
	public event FinishedLoad evFinished;
	
	[SerializeField]
	private float duration;

	// Use this for initialization
	void Start () {
	
		_kiras = ((Component)gameObject.transform).GetComponentsInChildren<csKira>();
		
		gameObject.SetActive( false );
		
	}
	
	public void StartAnimation()
	{
		gameObject.SetActive( true );
		
		// _kiras stays null until Start has run.
		if( _kiras == null )
		{
			return;
		}
		
		foreach(csKira item in _kiras) 
		{
			item.gameObject.SetActive( true );
			
			item.StartAnimation();
		}
		StartCoroutine( StopAnimation(duration) );
	}
	
	private IEnumerator StopAnimation(float val)
	{
		yield return new WaitForSeconds( val );
		
		// The object is hidden before evFinished runs, so listeners already see it inactive.
		gameObject.SetActive( false );
		
		if( evFinished != null )
		{
			evFinished();
		}
	}
	
	
	public void StartNGAnimation()
	{
		gameObject.SetActive( true );
		
		
		// Hides each sparkle and shows the group for half the normal time. A zero duration becomes
		// 1, which gives 0.5 s.
		foreach(csKira item in _kiras) 
		{
			item.gameObject.SetActive( false );
		}
		
		if( duration == 0 )
		{
			duration = 1.0f;
		}
		
		StartCoroutine( StopAnimation(duration * 0.5f) );
	}	
}
