/*
 * Slides the current view off screen while a newly loaded prefab slides in, and swaps them when
 * the tween finishes.
 */
using UnityEngine;

public class csNavigaterRootView : MonoBehaviour 
{
	[SerializeField] GameObject _currentView;
	GameObject _nextView;
	
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	private void moveProc(string path, bool isNext)
	{
		// A non-null _nextView means a transition is running, so further requests are ignored
		// until changeCurrentPanel clears it.
		if(_nextView == null)
		{
			
			float moveTime = 1.0f;
			
			Vector3 vSize = Camera.mainCamera.ScreenToWorldPoint(
				new Vector3(Screen.width, Screen.height, 1));
			// Twice the world x of the screen's right edge puts the views fully off screen. Going
			// next, the current view leaves to the left and the new one enters from the right;
			// going back, the directions reverse.
			float standardX = (vSize.x * 2);
			float nextX = (vSize.x * 2);
			
			if(isNext)
			{
				nextX = -nextX;
			}
			else
			{
				standardX = -standardX;
			}
			
			iTween.MoveTo(_currentView, iTween.Hash("x", nextX, "time", moveTime,
				"oncompletetarget", gameObject,
				"oncomplete", "changeCurrentPanel"
			));
			
			GameObject item = Instantiate(Resources.Load(path), new Vector3(standardX, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = gameObject.transform;
			item.transform.localScale = new Vector3(1, 1, 1);
			
			_nextView = item;
			
			iTween.MoveTo(_nextView, iTween.Hash("x", 0, "time", moveTime));
		}
			
	}
	
	public void moveNextPrefab(string path)
	{
		moveProc(path, true);
	}
	
	public void movePrevPrefab(string path)
	{
		moveProc(path, false);
	}
	
	void changeCurrentPanel()
	{
		if(_nextView != null)
		{
			Destroy(_currentView);
			
			_currentView = _nextView;
			_nextView = null;
		}
	}
}
