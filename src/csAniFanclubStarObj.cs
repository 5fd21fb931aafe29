/*
 * Makes a star pop in: AlphaOn shows the texture, snaps the scale to 0.01 and tweens it up to its
 * starting x scale over 0.2 s, and a second ScaleTo brings it back down to 0.01. Without a
 * UITexture only AlphaOn's scale call runs, and it does nothing.
 */
using UnityEngine;

public class csAniFanclubStarObj : MonoBehaviour {
	[SerializeField]
	private UITexture tex;
	private float originVal;

	void Awake()
	{
		if(gameObject.GetComponent<UITexture>() != null)
		{
			tex = gameObject.GetComponent<UITexture>();
		}
	}
	
	void Start () 
	{
		if(tex != null)
		{
			// The x scale is recorded once and used for both axes when growing back.
			originVal = gameObject.transform.localScale.x;
		}
	}
	
	public void AlphaOn()
	{
		if(tex != null)
		{
			tex.alpha = 1;
		}
		ScalePingPongOneTime();
	}
	
	public void AlphaOff()
	{
		if(tex != null)
		{
			tex.alpha = 0;
		}
	}
	
	public void ScalePingPongOneTime()
	{
		if(tex != null)
		{
			gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
			iTweenManager.ScaleTo(originVal, originVal, 0.2f, gameObject);
			iTweenManager.ScaleTo(0.01f, 0.01f, 0.2f, 0.5f, gameObject);
		}
	}
}
