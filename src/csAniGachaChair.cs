/*
 * Instantiates a chair gacha animation prefab by name under a parent and keeps game time at 0
 * until every active child UITexture has a texture. It then restores time and calls
 * GM.StopLoading. Skip and previous-view messages raise evFinished for whoever subscribed.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAniGachaChair : csFullSCComponentBase
{
	

	private List<UITexture> _texList;
	
	public delegate void FinishedAnimation();
	public event FinishedAnimation evFinished;
	public static GameObject getObjectFromPrefab(GameObject parent, string gachaAniName)
	{
		string path = C.getPrefabPath() + "Animation/" + gachaAniName;
		GameObject obj = GameObject.Instantiate(Resources.Load (path), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
        if (obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10f);
		
		return obj;
	}
	
	protected override void Awake ()
	{
		// Freezing in Awake means time stops as soon as Instantiate returns.
		Time.timeScale = 0f;
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		
		if(GM.isLoading){
			GM.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
		}
		
		_texList = new List<UITexture>();
		// Only active children are gathered, so these are the textures the freeze waits on.
		UITexture[] texList = gameObject.GetComponentsInChildren<UITexture>();
		foreach (UITexture tex in texList) {
			_texList.Add(tex);	
		}
	}
	
	void OnDestroy()
	{
		Time.timeScale = 1f;
	}
	
	void Update()
	{
		
		// Any child still lacking a texture keeps time frozen. Setting 1 ends the check for good.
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
			}
		}
	}
	
	void OnPrevView()
	{
		OnSkip();
	}
	
	void OnSkip()
    {
    	// With no subscribers, the skip does nothing.
    	if(evFinished != null){
			evFinished();
		}
    }
	
}
