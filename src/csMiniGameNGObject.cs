using UnityEngine;

/// <summary>
/// Shows the NG sprite at a given world position, facing either way, and plays its tween and csKira
/// fade-out.
/// </summary>
public class csMiniGameNGObject : MonoBehaviour 
{
	[SerializeField]
	private UISprite			_sprite;

	[SerializeField]
	private iTweenEvent			_twEvent;

	[SerializeField]
	private csKira				_kira;
	// Use this for initialization
	void Awake () 
	{
		_sprite.alpha = 0.0f;
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	public void setNGAnimation(bool isReverse, Transform trans)
	{
		_sprite.alpha = 1.0f;

		// A negative x scale mirrors the sprite when isReverse is true.
		csAssistFunc.ScaleformSetX( gameObject.transform, (!isReverse ? 1.0f : -1.0f) );
		// Only x and y are copied from the target; z keeps this object's own depth.
		csAssistFunc.TransformSetXAndY( gameObject.transform, trans.position.x, trans.position.y );

		_twEvent.Play();

		_kira.StartAnimationFadeout();
	}
}
