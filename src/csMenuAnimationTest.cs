/*
 * Lays a list of items out on an arc around the world point (1.5, -1) and lets the user open,
 * close and spin that arc. OnClicked tweens the items out to the arc or back onto _standardObject.
 * The last item's tween then calls switchMenuOn or switchMenuOff, which clears _isMoving; until
 * then every input handler returns early. While the menu is open, OnDrag turns the pointer's angle
 * around that point into a rotation of the arc. After a release, Update keeps turning the arc with
 * falling speed, and both paths place items through SetPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMenuAnimationTest : MonoBehaviour 
{
	[SerializeField] GameObject _standardObject;
	[SerializeField] List<GameObject> _itemList;
	[SerializeField] float _distance = 0.1f;
	[SerializeField] bool _isDragging = false;
	
	/// <summary>
	/// _prevMouseRadian is the pointer angle at the last placement, _lastMouseRadian the release
	/// angle used for coasting, and _offsetMouseRadian the arc's rotation, which SetPosition keeps
	/// within [-π/2, 0].
	/// </summary>
	private float _prevMouseRadian;
	private float _lastMouseRadian;
	private float _offsetMouseRadian;
	
	private bool _isMenuOn = false;
	private bool _isMoving = false;
	
	/// <summary>
	/// fSpeed scales drag steps and falls while coasting, fMoveOffset sums the steps since the
	/// press, and fPrevMove is the last nonzero step, reused on each coasting frame.
	/// </summary>
	private float fSpeed = 0;
	private float fMoveOffset = 0;
	private float fPrevMove = 0;
	private bool isAccel = false;
	private Vector2 lastMousePos;
	
	// Use this for initialization
	void Start () 
	{
		_isMenuOn = false;
	}
	
	/// <summary>
	/// Returns the angle of the vector from the first point to the second, measured from +x, in
	/// (-π, π].
	/// </summary>
	private float getRadian(float x1, float y1, float x2, float y2)
	{
		float dx = x2 - x1;
		float dy = y2 - y1;
		
		return Mathf.Atan2(dy, dx);
	}
	

	
	void Update()
	{
		if(_isMoving) return;
		
		if(isAccel)
		{
			// Speed falls by 0.025 per frame from 1, so coasting stops on the 40th frame. With
			// fPrevMove 0.02 the added offset is about 0.02 × (0.975 + … + 0.025) = 0.02 × 19.5 =
			// 0.39 radians.
			fSpeed -= 0.025f;
			if(fSpeed <= 0)
			{
				fSpeed = 0;
				fPrevMove = 0;
				_isDragging = false;
				isAccel = false;
			}
			
			fMoveOffset += fPrevMove * fSpeed;
			
			float newRadian = _lastMouseRadian - fMoveOffset;
			
			_offsetMouseRadian -= (newRadian - _prevMouseRadian);
			
			if(newRadian < 0) newRadian = (Mathf.PI * 2.0f) + newRadian;
			SetPosition(newRadian);
		}
		
	}
	
	void OnPress(bool b)
	{
		if(_isMoving) return;
		
		if(b)
		{
			
			fSpeed = 1;

			Vector2 vMouse = Input.mousePosition;
			Vector3 pos = new Vector3(1.5f, -1.0f, 0);
			Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(pos);
			_prevMouseRadian = getRadian(screenPos.x, screenPos.y, vMouse.x, vMouse.y);
			
			isAccel = false;
			fPrevMove = 0;
			
			fMoveOffset = 0;
		}
		else
		{
			if(_isDragging)
			{
				Vector2 vMouse = Input.mousePosition;
				Vector3 pos = new Vector3(1.5f, -1.0f, 0);
				Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(pos);
				_lastMouseRadian = getRadian(screenPos.x, screenPos.y, vMouse.x, vMouse.y);
				
				// Adding the drag total makes Update's newRadian equal this release angle minus
				// only the offset gained while coasting.
				_lastMouseRadian += fMoveOffset;
				isAccel = true;
			}
			else
			{
				isAccel = false;
			}
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(!_isMenuOn || _isMoving) return;
		
		_isDragging = true;
		
		Vector3 vMouse = Input.mousePosition;
		Vector3 pos = new Vector3(1.5f, -1.0f, 0);
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(pos);
		
		float newRadian = getRadian(screenPos.x, screenPos.y, vMouse.x, vMouse.y);
		
		// The change is brought into -pi to pi, so a crossing of either angle seam does not jump
		// by 2*pi here.
		float deltaRadian = newRadian - _prevMouseRadian;
		if(deltaRadian > Mathf.PI) deltaRadian -= Mathf.PI * 2.0f;
		else if(deltaRadian < -Mathf.PI) deltaRadian += Mathf.PI * 2.0f;
		_offsetMouseRadian -= deltaRadian;
		
		// Negative angles are shifted into [0, 2π) before the step and SetPosition use them; for
		// example, -0.5 becomes about 5.78.
		if(newRadian < 0) newRadian = (Mathf.PI * 2.0f) + newRadian;
		
		float moveOffset = (_prevMouseRadian - newRadian) * fSpeed;
		fMoveOffset += moveOffset;
		
		if(moveOffset != 0)
		{
			fPrevMove = moveOffset;
		}
		
		SetPosition(newRadian);

	}
	
	void switchMenuOn()
	{
		_isMenuOn = true;
		_isMoving = false;
	}
	
	void switchMenuOff()
	{
		_isMenuOn = false;
		_isMoving = false;
		
		isAccel = false;
	}
	
	
	void OnClicked()
	{
		if(_isMoving)
		{
			return;
		}
		_isMoving = true;
		
		if(!_isMenuOn)
		{
			float totalRadian = (float)(Mathf.PI * -1.0f);
			
			float itemTerm = totalRadian / 6.0f;
			float startRadian = -(float)(Mathf.PI / 2.0f) + (float)(Mathf.PI / 12.0f);
			Debug.Log("startRadian : " + startRadian);
			int index = 0;
			foreach(GameObject obj in _itemList)
			{
				float x = Mathf.Sin(startRadian);
				float y = Mathf.Cos(startRadian);
				
			
				Vector3 localPos = obj.transform.position;
				x *= _distance;
				y *= _distance;
				localPos.x = 1.5f + x;
				localPos.y = -1.0f + y;
				
				// Only the last item's move gets an oncomplete, and all tweens share the 0.2
				// second duration, so the state switches once. With an empty list no callback is
				// set, and _isMoving stays true.
				if(_itemList.Count == index + 1)
				{
					iTween.MoveTo(obj, iTween.Hash("x", localPos.x,
						"y", localPos.y,
						"time", 0.2f,
						"easetype", "linear",
						"oncomplete", "switchMenuOn",
						"oncompletetarget", this.gameObject
						));
					
					iTween.RotateAdd(obj, iTween.Hash("z", 360.0f,
						"time", 0.2f,
						"easetype", "linear"
						));
				}
				else
				{
					iTween.MoveTo(obj, iTween.Hash("x", localPos.x,
						"y", localPos.y,
						"time", 0.2f,
						"easetype", "linear"
						));
					
					iTween.RotateAdd(obj, iTween.Hash("z", 360.0f,
						"time", 0.2f,
						"easetype", "linear"
						));
				}
			
				// Subtracting itemTerm (-π/6) steps 30° per item from -75°, giving -75°, -45°,
				// -15°, 15°, 45° and 75° for six items. Sin gives x and cos gives y, so an angle
				// of 0 points straight up from the centre.
				startRadian -= itemTerm;
				index++;
			}
			
			
		}
		else if(_isMenuOn)
		{
			int index = 0;
			foreach(GameObject obj in _itemList)
			{
				if(_itemList.Count == index + 1)
				{
					iTween.MoveTo(obj, iTween.Hash("x", _standardObject.transform.position.x,
						"y", _standardObject.transform.position.y,
						"time", 0.2f,
						"easetype", "linear",
						"oncomplete", "switchMenuOff",
						"oncompletetarget", this.gameObject
					));
					
					iTween.RotateAdd(obj, iTween.Hash("z", -360.0f,
						"time", 0.2f,
						"easetype", "linear"
					));
				}
				else
				{
					iTween.MoveTo(obj, iTween.Hash("x", _standardObject.transform.position.x,
						"y", _standardObject.transform.position.y,
						"time", 0.2f,
						"easetype", "linear"
					));
					
					iTween.RotateAdd(obj, iTween.Hash("z", -360.0f,
						"time", 0.2f,
						"easetype", "linear"
					));
				}
				index++;
			}
			
		}
		
	}
	
	private void SetPosition(float newRadian)
	{
		
		float totalRadian = (float)(Mathf.PI * -1.0f);
		
		float itemTerm = totalRadian / 6.0f;
		float startRadian = -(float)(Mathf.PI / 2.0f) + (float)(Mathf.PI / 12.0f);
		
		// Clamping limits the arc's rotation to a quarter turn, from 0 down to -π/2.
		if(_offsetMouseRadian > 0) 
		{
			Debug.Log("_offsetMouseRadian in @@@@@@@@@@@@@");
			_offsetMouseRadian = 0;
		}
		else if(_offsetMouseRadian < -(Mathf.PI / 2.0f))
		{
			_offsetMouseRadian = -(float)(Mathf.PI / 2.0f);
		}
		
		startRadian += _offsetMouseRadian;
		
		Debug.Log("startRadian : " + startRadian);
		foreach(GameObject obj in _itemList)
		{
			
			// Copying the standard object's position first gives each item that object's z, since
			// only x and y are replaced below.
			obj.transform.position = _standardObject.transform.position;
			
			float x = Mathf.Sin(startRadian);
			float y = Mathf.Cos(startRadian);
			
			
			Vector3 localPos = obj.transform.position;
			x *= _distance;
			y *= _distance;
			localPos.x = 1.5f + x;
			localPos.y = -1.0f + y;
			
			obj.transform.position = localPos;
		
			startRadian -= itemTerm;
		}
		
		_prevMouseRadian = newRadian;
	}
	
}
