/*
 * Plays a mission or mission-clear animation for a character number, freezing game time until all
 * of its active child UITextures have textures. It then restores time and plays Sound/se01. Start
 * also fills every Star-tagged object with one image built from _starPath plus _starFilename, and
 * starts a timer. Skip and previous-view requests raise evFinished only after that timer clears
 * _isWaiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csAniMission : csFullSCComponentBase
{
	

	private List<UITexture> _texList;
	
	public delegate void FinishedAnimation();
	public event FinishedAnimation evFinished;
	
	List<UITexture> _stars = new List<UITexture>();

	[SerializeField] string _starPath  = string.Empty;
	[SerializeField] string _starFilename = string.Empty;

	[SerializeField] float _skipWaitTime = 2f;
	bool _isWaiting = true;

	public static GameObject getObjectFromPrefab(GameObject parent, bool isClear, int charNo)
	{
		// A charNo of 0 falls back to the current story character. For example, charNo 3 with
		// isClear builds "AniMissionClear03" under the prefab path.
		if(charNo == 0){
			csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
			charNo = (int)gm.GameInfo.CurrentStoryInfo.CurrentChar;
		}
		
		string path = string.Empty;
		if(isClear){
			path = C.getPrefabPath() + "Animation/AniMissionClear" + charNo.ToString("00");
		}else{
			path = C.getPrefabPath() + "Animation/AniMission" + charNo.ToString("00");
		}
		GameObject obj = GameObject.Instantiate(Resources.Load (path), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
        if (obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10f);
		
		return obj;
	}
	public static GameObject getObjectFromPrefab(GameObject parent, bool isClear)
	{
		csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
		// Uses the current story character, which is what a charNo of 0 in the other overload
		// leads to.
		return getObjectFromPrefab(parent, isClear, (int)gm.GameInfo.CurrentStoryInfo.CurrentChar);
	}
	
	protected override void Awake ()
	{
		Time.timeScale = 0f;
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

		_texList = new List<UITexture>();
		UITexture[] texList = gameObject.GetComponentsInChildren<UITexture>();
		foreach (UITexture tex in texList) {
			_texList.Add(tex);	
		}

		if(_stars != null){
			// The tag search covers the whole scene, not just this animation's children.
			GameObject[] list = GameObject.FindGameObjectsWithTag("Star");
			foreach(GameObject obj in list){
				_stars.Add(obj.GetComponent<UITexture>());
			}
		}
		
		// No star image is loaded when no stars were found or either path field is empty.
		if(_stars.Count > 0 && !string.IsNullOrEmpty(_starPath) && !string.IsNullOrEmpty(_starFilename))
		{
			if(C.IsLoadResource){
				Texture2D tex = ResourcesLoadFromLocal.Load(_starPath + _starFilename) as Texture2D;
				foreach(UITexture star in _stars)
				{
					star.mainTexture = tex;
				}
			}else{
				ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rfl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(_starPath), _starFilename,
				delegate(Texture2D tex) {
					MyDebug.Log("foreach (UITexture star in _stars)");
					foreach(UITexture star in _stars)
					{
						star.mainTexture = tex;
					}
				});	
			}
		}
		
		_isWaiting = true;
		// WaitForSeconds counts scaled time, so the wait does not advance while timeScale is 0.
		// With the default 2 seconds, skipping becomes possible 2 seconds after the textures
		// finish loading.
		StartCoroutine(Wait(_skipWaitTime));
	}
	
	void OnDestroy()
	{
		Time.timeScale = 1f;
	}
	
	void Update()
	{
		if(Time.timeScale == 0 && _texList.Count > 0){
			bool isNotLoaded = false;
			foreach (UITexture tex in _texList) {
				if(tex.mainTexture == null){
					isNotLoaded = true;
					break;
				}
			}
			
			if(!isNotLoaded){
				Time.timeScale = 1f;
				GM.StopLoading();
				GM.SoundManager.play("Sound/se01");
			}
		}
	}

	IEnumerator Wait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		_isWaiting = false;
	}
	
	void OnPrevView()
	{
		OnSkip();
	}
	
	void OnSkip()
    {
    	// Requests that come before the wait ends are dropped, not queued.
    	if(_isWaiting == false && evFinished != null){
			evFinished();
		}
    }
	
}
