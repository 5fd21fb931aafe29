/*
 * Queues image downloads and runs at most _downloadMaxCount of them at once. Each add method
 * creates a child GameObject with a csImageDownloader, sets downloadFinishedTexture as its
 * completion callback, appends it to _downloadList and tries to start it. _downloadList holds
 * every queued or running downloader, and _currentDownloadList holds the running subset.
 * downloadStart runs on each add, on each completion and every frame, and moves one waiting entry
 * into the running set per call. On completion the texture goes to the requester, and the
 * downloader is removed and destroyed so its slot frees up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csDownloadManager : MonoBehaviour {

	/// <summary>
	/// When true, finish methods are not called, but downloaders are still removed and destroyed.
	/// </summary>
	[SerializeField]
	bool _isDownloadOnly;

	/// <summary>
	/// With the default 3, a fourth queued download waits until one finishes or is stopped.
	/// </summary>
	[SerializeField]
	private int _downloadMaxCount = 3;

	private List<GameObject> _downloadList = new List<GameObject>();
	/// <summary>
	/// An object joins this list only when its coroutine is started.
	/// </summary>
	private List<GameObject> _currentDownloadList = new List<GameObject>();

	public bool IsDownloadOnly{
		set{_isDownloadOnly = value;}
		get{return _isDownloadOnly;}
	}

	// Use this for initialization
	void Awake () {
	
	}

	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		downloadStart();
	}

	public bool checkHaveDownloadCount(){
		if(_downloadList.Count > 0){
			return true;
		}else{
			return false;
		}
	}

	private csImageDownloader createDownloaderObj(){
		GameObject newObj = new GameObject("downloader");
		// The downloader is parented under the manager, so destroying the manager also destroys
		// any downloader still alive.
		newObj.transform.parent = this.transform;
		return newObj.AddComponent<csImageDownloader>();
	}

	/// <summary>
	/// The downloader writes straight into texture and no finish method name is given, so
	/// completion only cleans up. A null texture is logged and nothing is queued.
	/// </summary>
	public void addDownloadTexture(string url,string filename,UITexture texture){
		if(texture == null){
			Debug.Log("Texturega naidesu ....");
			return;
		}
		csImageDownloader downloaderobj = createDownloaderObj();
		downloaderobj.setDownload(
			url,filename,texture,downloadFinishedTexture);
		
		_downloadList.Add(downloaderobj.gameObject);
		
		downloadStart();
	}

	/// <summary>
	/// A null funcName is rejected before any downloader object is created.
	/// </summary>
	public void addDownloadTexture(string url,string filename,
	                               int width,int height,
	                               GameObject targetObj,string funcName){
		if(funcName == null){
			Debug.Log("Please set to event method ...");
			return;
		}
		csImageDownloader downloaderobj = createDownloaderObj();
		downloaderobj.setDownload(
			url,filename,width,height,targetObj,funcName,downloadFinishedTexture);

		_downloadList.Add(downloaderobj.gameObject);

		downloadStart();
	}

	/// <summary>
	/// Uses the version-checked cache under path. filename is passed as both name arguments.
	/// </summary>
	public void addDownloadStoryTexture(string url,
		string path,
		string filename,
	                               int version,
		int width,int height,
		GameObject targetObj,string funcName){
		csImageDownloader downloaderobj = createDownloaderObj();
		downloaderobj.setDownloadVer(
			url,path,filename,filename,version,width,height,targetObj,funcName,downloadFinishedTexture);
		
		_downloadList.Add(downloaderobj.gameObject);
		
		downloadStart();

	}

	private void evFinishedDownload(string key){
		print("downloaded file key = " + key);
	}

	/**
	 * ダウンロードを全て止める
	 **/
	public void stopAllDownload(){
		// Index 0 is taken each pass because that entry is removed, so the loop ends on an empty
		// queue. downloadStop clears the callback, so no completion runs for these entries.
		while(_downloadList.Count > 0){
			GameObject obj = _downloadList[0];
			csImageDownloader dobj = obj.GetComponent<csImageDownloader>();
			dobj.downloadStop();
			_downloadList.Remove(obj);
			_currentDownloadList.Remove(obj);
			DestroyObject(obj);
		}
	}

	/**
	 * 指定のファイル名のダウンロードを止める
	 **/
	public void stopDownloadTexture(string filename){
		// Only the first downloader whose path matches is stopped. Returning right after Remove
		// ends the enumeration, so the changed list is not iterated further.
		foreach (GameObject obj in _downloadList){
			csImageDownloader dobj = obj.GetComponent<csImageDownloader>();
			if(dobj.isEquelToFilename(filename)){
				dobj.downloadStop();
				_downloadList.Remove(obj);
				_currentDownloadList.Remove(obj);
				DestroyObject(obj);
				return;
			}
		}
	}

	/**
	 * Textureのダウンロードが完了したら実行される
	 **/
	private bool downloadFinishedTexture(GameObject obj,Texture2D tex2d,GameObject targetObj,string finishFuncName){
		// Sends with RequireReceiver. Cleanup runs after the try, so the downloader is removed
		// from both lists even if the send throws.
		if(finishFuncName != null && !_isDownloadOnly){
			try{
				// SendMessage passes a single argument, so the target and texture are wrapped
				// together.
				csDownloadObject d = new csDownloadObject();
				d.targetObj = targetObj;
				d.texture = tex2d;
				
				targetObj.SendMessage(finishFuncName,d,SendMessageOptions.RequireReceiver);
			}catch{
			}
			_downloadList.Remove(obj);
			_currentDownloadList.Remove(obj);
			DestroyObject(obj);
			// Starting the next download here fills the freed slot without waiting for Update.
			downloadStart();
		}else{
			_downloadList.Remove(obj);
			_currentDownloadList.Remove(obj);
			DestroyObject(obj);
			downloadStart();
		}
		return true;
	}

	/**
	 * ダウンロードを開始
	 **/
	private void downloadStart(){
		if(checkHaveDownloadCount()){
			
			// The second condition guarantees a waiting entry exists. Because of the return, each
			// call starts at most one download. For example, with 5 queued and 3 allowed, three
			// calls are needed to fill the slots.
			while(_currentDownloadList.Count < _downloadMaxCount && _currentDownloadList.Count < _downloadList.Count){
				foreach (GameObject obj in _downloadList){
					if(!_currentDownloadList.Contains(obj)){
						csImageDownloader dobj = obj.GetComponent<csImageDownloader>();
						_currentDownloadList.Add(obj);
						dobj.downloadStart();
						return;
					}
				}
			}
		}
	}
}

public class csDownloadObject{
	public GameObject targetObj;
	public Texture2D texture;

	public csDownloadObject(){

	}
}
