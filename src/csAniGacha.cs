/*
 * Shows a gacha animation prefab chosen by name and freezes game time until all of its active
 * child UITextures have textures. Once they do, time scale goes back to 1 and GM.StopLoading is
 * called. Skip and previous-view messages both raise evFinished, which is how a caller learns the
 * animation is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAniGacha : csFullSCComponentBase
{
	

	private List<UITexture> _texList;
	
	public delegate void FinishedAnimation();
	public event FinishedAnimation evFinished;
	public static GameObject getObjectFromPrefab(GameObject parent, string gachaAniName)
	{
		csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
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
		// Set before base.Awake so time is frozen from the moment of instantiation. OnDestroy
		// resets it even if loading never finished.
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
		
		// This runs only once, because setting timeScale to 1 keeps later frames out of the block.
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
		// Going back is handled the same way as skipping.
		OnSkip();
	}
	
	void OnSkip()
    {
    	// The null check covers the case where nothing has subscribed.
    	if(evFinished != null){
			evFinished();
		}
    }
	
}
