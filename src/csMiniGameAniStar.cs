/*
 * Animates a set of star sprites. Awake records each sprite's local position and alpha, fetches
 * its iTweenEvent named "Move" and hides the sprite. startAnimation restores the recorded alphas
 * and plays every tween. endAnimation hides the sprites again and puts them back at the recorded
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMiniGameAniStar : MonoBehaviour 
{
	[SerializeField]
	private List<UISprite>			_sprites;

	/// <summary>
	/// These lists are parallel to _sprites by index, so _sprites must keep its order and count
	/// after Awake.
	/// </summary>
	private List<Vector3>			_origins					= new List<Vector3>();
	private List<float>				_originAlpha				= new List<float>();

	private List<iTweenEvent>		_twEvents					= new List<iTweenEvent>();


	void Awake()
	{
		for(int i = 0; i < _sprites.Count; i++)
		{
			_origins.Add( _sprites[i].transform.localPosition );
			_originAlpha.Add( _sprites[i].alpha );
		}

		foreach( var item in _sprites )
		{
			_twEvents.Add( iTweenEvent.GetEvent( item.gameObject, "Move" ) );

			item.alpha = 0.0f;
		}
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	public void startAnimation()
	{
		for( int i = 0; i < _sprites.Count; i++ )
		{
			_sprites[i].alpha = _originAlpha[i];
		}
		
		foreach (var item in _twEvents)
		{
			item.Play();
		}
	}

	private void endAnimation()
	{
		foreach (var item in _sprites)
		{
			item.alpha = 0.0f;
		}

		for( int i = 0; i < _sprites.Count; i++ )
		{
			_sprites[i].transform.localPosition = _origins[i];
		}
	}
}
