/*
 * Plays a pass or fail fashion-check animation that freezes game time until all of its active
 * child UITextures have textures. getObjectFromPrefab instantiates the Good or Bad prefab under a
 * parent and calls Init. Init runs before Start, so _isCleared decides whether Start loads the
 * image for FashionGoodStar objects. Update then sets time back to 1, calls GM.StopLoading and
 * plays the clear or fail sound once. OnDestroy also restores time scale if the object goes away
 * earlier.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAniFashionCheck : csFullSCComponentBase
{
	
	[SerializeField] private List<UITexture> _texList;
	[SerializeField] private bool _isCleared;
	[SerializeField] private AudioClip _audioClip;
	
	public static GameObject getObjectFromPrefab(GameObject parent, bool isClear)
	{
		csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
		string path = string.Empty;
		if(isClear){
			path = C.getPrefabPath() + "Animation/AniFHCheckGood";
		}else{
			path = C.getPrefabPath() + "Animation/AniFHCheckBad";
		}
		// Instantiate runs Awake immediately, so time is frozen from this line on.
		GameObject obj = GameObject.Instantiate(Resources.Load (path), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
        if (obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -250f);
		
		csAniFashionCheck ani = obj.GetComponent<csAniFashionCheck>();
		if(ani != null){
			// Start has not run yet, so the flag set here is the one Start reads.
			ani.Init(isClear);
		}else{
			Debug.Log("NO COMPNENT");
		}
		return obj;
	}
	
	protected override void Awake ()
	{
		// Update keeps running while timeScale is 0, which lets the texture check end the freeze.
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
		// The default GetComponentsInChildren call skips inactive objects, so inactive textures
		// never hold up the freeze.
		UITexture[] texList = gameObject.GetComponentsInChildren<UITexture>();
		foreach (UITexture tex in texList) {
			_texList.Add(tex);	
		}
		
		// The star image is loaded only for a cleared result: either at once from resources or
		// through an added loader whose callback is evFinishStarImageLoad.
		if(_isCleared){
			if(C.IsLoadResource){
				Texture tex = ResourcesLoadFromLocal.Load("Animation/Check/l1");
				GameObject[] stars = GameObject.FindGameObjectsWithTag("FashionGoodStar");
				foreach(GameObject star in stars){
					UITexture ut = star.GetComponent<UITexture>();
					ut.mainTexture= tex;
				}
			}else{
				ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rfl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Animation/Check/"), "l1", new ResourcesLoadFromLocal.FinishImageLoad(evFinishStarImageLoad));
			}
		}
	}
	
	public void Init(bool isClear)
	{
		_isCleared = isClear;
	}
	
	void OnDestroy()
	{
		Time.timeScale = 1f;
	}
	
	void Update()
	{
		// The release happens once: after timeScale is set to 1, later frames skip this block. Any
		// child that still has no texture keeps the wait going.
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
				if(_isCleared){
					GM.SoundManager.play("Sound/SE04");
				}else{
					GM.SoundManager.play("Sound/SE05");
				}
			}
		}
	}
	
	private void evFinishStarImageLoad(Texture2D tex)
	{
		// The search is scene-wide by tag, so every FashionGoodStar object gets the texture,
		// including ones outside this animation.
		GameObject[] stars = GameObject.FindGameObjectsWithTag("FashionGoodStar");
		foreach(GameObject star in stars){
			UITexture ut = star.GetComponent<UITexture>();
			ut.mainTexture = tex;
		}
	}
	
}
