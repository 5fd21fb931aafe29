/*
 * Plays the opening movie when the scene starts, then after two seconds of scene time moves to the
 * login scene without stacking the opening. Debug mode lets input cancel op.avi; otherwise the
 * controls are hidden, and one store id plays op.mp4 while the rest play op.avi.
 */
using UnityEngine;
using System;
using System.Collections;

public class csOpening : csSceneBase
{
	private bool _isPlayFinished;
	private float sTime;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {

		base.Start ();
		
		if (GM.bDebugMode)
		{
			Handheld.PlayFullScreenMovie ("op.avi", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		}
		else
		{
			if (Extras.getStore().Equals("rakuten"))
			{
				Handheld.PlayFullScreenMovie("op.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
			}
			else
			{
				Handheld.PlayFullScreenMovie("op.avi", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
			}
		}

		sTime = Time.time;
	}
	
	// Update is called once per frame
	protected override void Update () {

		base.Update();

		// The flag makes this fire once; for example, the first frame after 2 s starts the
		// coroutine and later frames skip it.
		if ( ( Time.time - sTime > 2f ) && !_isPlayFinished )
		{
			_isPlayFinished = true;
			
			StartCoroutine( MoveNextScene(0f) );
		}
	}
	
	private IEnumerator MoveNextScene(float val)
	{
		yield return new WaitForSeconds( val );
		   	
    	if ( C.IsSkipResourcesDownload )
		{
			GM.MoveSceneNoStack( csGameManager.SceneState.LOGIN, new csSceneSwapData(
				       csGameManager.SceneState.OPENING, 
				       (byte)0, 
				       (byte)0 ));
		}
		else
		{
			GM.MoveSceneNoStack( csGameManager.SceneState.LOGIN, new csSceneSwapData(
				       csGameManager.SceneState.OPENING, 
				       (byte)0, 
				       (byte)0 ));
		}
	}
}
