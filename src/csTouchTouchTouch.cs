/*
 * Touch scoring: the standing sprite pulses when a touch lands on one of its opaque pixels, and a
 * hit on the collider named HitCollider in the same frame adds 1000 points to a six-digit counter.
 * Start records the sprite's scale, moves the hit object to a random opaque spot on the sprite and
 * shows the score. Placement and touch testing share hitToStandSpliteProc, which maps a world
 * point to texture pixels against a 640-pixel-high reference screen.
 */
using UnityEngine;
using System.Collections;

public class csTouchTouchTouch : MonoBehaviour 
{
	[SerializeField] public GameObject _standImage;
	[SerializeField] public GameObject _hitObject;
	[SerializeField] public UILabel _pointLabel;
	

	/// <summary>
	/// Captured once in Start, so the pulse and the random placement use the unscaled size even
	/// while a tween is running.
	/// </summary>
	private Vector3 _standOriginalScale;
	
	private int _point = 0;
	
	// Use this for initialization
	void Start () 
	{
		_point = 0;
		
		_standOriginalScale = _standImage.transform.localScale;
		OnResetHitCollider();
		showPoint();
	}
	
	// Update is called once per frame
	void Update () 
	{
		RaycastHit hitInfo;
		// The HitCollider check runs only after the StandSprite check succeeds in the same Update.
		if(csTouchManager.checkHitCheckColliderToName("StandSprite", out hitInfo))
		{
			if(hitToStandSpliteProc(hitInfo.point))
			{
				startScaleAnimation();
			}
		
			if(csTouchManager.checkHitCheckColliderToName("HitCollider", out hitInfo))
			{
				// The hit object stays where it is after scoring, so each further qualifying frame
				// adds another 1000.
				_point += 1000;
				showPoint();
			}
		}
	}
	
	bool hitToStandSpliteProc(Vector3 hitPoint)
	{
		bool ret = false;
		
		Vector3 pointFromCam = Camera.mainCamera.WorldToScreenPoint(hitPoint);
		Vector3 center = Camera.mainCamera.WorldToScreenPoint( _standImage.transform.position);
		Vector3 cameraScale = _standImage.transform.localScale;
		
		// Treats localScale as pixels of a 640-high layout. On a 1280-high screen ratio is 2, so a
		// sprite 100 wide spans 200 screen pixels.
		float ratio = (float)Screen.height / 640.0f;
		cameraScale *= ratio;
		
		UISprite uisprite = _standImage.GetComponent<UISprite>();
		Texture2D tex = uisprite.material.mainTexture as Texture2D;
		
		// Moves center to the sprite's lower-left corner, so pointFromCam becomes an offset inside
		// the sprite rectangle in screen pixels.
		center.x -= cameraScale.x / 2;
		center.y -= cameraScale.y / 2;
		pointFromCam.x -= center.x;
		pointFromCam.y -= center.y;
		
		if(pointFromCam.x >= 0 &&
		   pointFromCam.y >= 0 &&
		   pointFromCam.x <= cameraScale.x &&
		   pointFromCam.y <= cameraScale.y)
		{
			// Dividing by ratio turns the screen offset back into texture pixels, so with ratio 2
			// an offset of (60, 40) samples pixel (30, 20). Any nonzero alpha counts as a hit, and
			// GetPixel needs a readable texture.
			if(tex.GetPixel((int)(pointFromCam.x/ratio), (int)(pointFromCam.y/ratio)).a != 0)
			{
				ret = true;
			}
		}
		
		return ret;
	}
	
	void OnResetHitCollider()
	{
		
		Vector3 center = Camera.mainCamera.WorldToScreenPoint( _standImage.transform.position);
		
		// Picks a random offset of up to half the original scale on each axis around the sprite's
		// centre on screen.
		Vector3 newPos = new Vector3(Random.Range(-_standOriginalScale.x/2, _standOriginalScale.x/2), Random.Range(-_standOriginalScale.y/2, _standOriginalScale.y/2) ,0);
		newPos += center;
		
		newPos = Camera.mainCamera.ScreenToWorldPoint( newPos );
		
		// 바로 만들어진 위치가 이미지 밖이라면 바로 다시
		_hitObject.transform.position = newPos;
		// A point on a transparent pixel triggers another attempt after 0.05 seconds, and attempts
		// continue until an opaque pixel is found.
		if(!hitToStandSpliteProc(newPos))
		{
			StartCoroutine("retryResetHitCollider", 0.05f);
		}
	}
	
	IEnumerator retryResetHitCollider(float val)
	{
		yield return new WaitForSeconds(val);
		OnResetHitCollider();
	}
	
	void startScaleAnimation()
	{
		// Running tweens are stopped first so rapid touches do not stack. The scale then rises to
		// 102% over 0.1 s and returns to the original after a 0.1 s delay.
		iTween.Stop(_standImage);
		
		Hashtable hashTable = iTween.Hash("x" , _standOriginalScale.x * 1.02f, 
		                                  "y",  _standOriginalScale.y * 1.02f, 
		                                  "time", 0.1f);

		iTween.ScaleTo(_standImage, hashTable);
		
		hashTable = iTween.Hash("x" , _standOriginalScale.x, 
		                                  "y",  _standOriginalScale.y, 
		                                  "time", 0.1f, 
		                                  "delay", 0.1f);
		                                  
		iTween.ScaleTo(_standImage, hashTable);
	}
	
	void showPoint()
	{
		// Example: 3000 points shows as 003000, and values above 999999 show all their digits.
		_pointLabel.text = string.Format("{0:000000}", _point);
	}
}
