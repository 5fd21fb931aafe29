/*
 * Caches story textures and audio clips by string key in two dictionaries that share one keys
 * list. setDatas stores only the first value for a key, and the getters read the dictionaries
 * unless C.IsLoadResource is set, in which case they load from Resources by path. Unload drops one
 * key or everything, then asks Unity to free unused assets and collect garbage.
 */
using UnityEngine;
using System.Collections.Generic;

public class csStoryDataManager : MonoBehaviour {
	
	
	//게임 데이터(사용하지 않는 데이터는 지워줘야 한다!)
	public Dictionary<string, Texture> dictDatas = new Dictionary<string, Texture>();
	/// <summary>
	/// Texture and audio entries share the keys list, so a key stored as both kinds is listed there
	/// twice.
	/// </summary>
	public Dictionary<string, AudioClip> dictAudioDatas = new Dictionary<string, AudioClip>();
	
	//순서가 필요한 경우
	List<string> keys = new List<string>();
	
	
	void Start () {
		
		
	}
	
	/// <summary>
	/// Returns null for a missing key; with C.IsLoadResource the cache is skipped and
	/// Resources.Load uses the key as the asset path, giving null if nothing there is a Texture.
	/// </summary>
	public Texture getDatas(string key)
	{
		if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("getDatas key : " + key);
		if (C.IsLoadResource) return Resources.Load(key) as Texture;
		
		if (dictDatas != null && dictDatas.ContainsKey(key))
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("not null");
			return dictDatas[key];
		}
		else
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("is null");
			
			return null;
		}
	}
	/// <summary>
	/// Works exactly like getDatas, reading the same texture dictionary.
	/// </summary>
	public Texture getDatasBG(string key)
	{
		if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("getDatas key : " + key);
		if (C.IsLoadResource) return Resources.Load(key) as Texture;
		
		
		
		
		
		if (dictDatas != null && dictDatas.ContainsKey(key))
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("not null");
			return dictDatas[key];
		}
		else
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("is null");
			
			return null;
		}
	}
	/// <summary>
	/// Same lookup as getDatas, but against the audio dictionary or as an AudioClip load.
	/// </summary>
	public AudioClip getAudioDatas(string key)
	{
		if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("getDatas key : " + key);
		
		if (C.IsLoadResource) return Resources.Load(key) as AudioClip;
		
		if (dictAudioDatas != null && dictAudioDatas.ContainsKey(key))
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("not null");
			return dictAudioDatas[key];
		}
		else
		{
			if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("is null");
			
			return null;
		}
	}
	
	
	/// <summary>
	/// 키를 가진 데이터가 있는지 확인
	/// </summary>
	/// <param name="key">Key.</param>
	public bool isData(string key)
	{
		try
		{
			// A null or empty key counts as present, and so does any exception, so false only
			// means a non-empty key is absent from the texture cache.
			if (key == null || key.Length == 0) return true;
			if( dictDatas.ContainsKey(key) ) {
				return true;
			}else
			{
				return false;
			}
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
			return true;
		}
	}
	public bool isAudioData(string key)
	{
		try
		{
			// Same rule as isData, checked against the audio dictionary.
			if (key == null || key.Length == 0) return true;
			
			
			if( dictAudioDatas.ContainsKey(key) ) {
				return true;
			}else
			{
				return false;
			}
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
			return true;
		}
	}
	//키와 데이터를 저장한다.
	public void setDatas(string key, Texture data)
	{
		try{
			if (dictDatas != null)
			{
				if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("setDatas key : " + key);
				if (data == null && C.IsShowStoryDataManagerDebugLog) MyDebug.Log("setDatas key data : null");
				
				// The first value for a key stays; a repeated key is only logged and never
				// overwrites it, and a null texture is still stored.
				if(dictDatas.ContainsKey(key)) {
					if ( C.IsShowStoryDataManagerDebugLog ) Debug.Log("SAMEKEY = " + key);
				}else{
					dictDatas.Add(key, data);
					keys.Add(key);
				}
			}
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	public void setDatas(string key, AudioClip data)
	{
		try{
			if (dictAudioDatas != null)
			{
				if ( C.IsShowStoryDataManagerDebugLog ) MyDebug.Log("setDatas key : " + key);
				if (data == null && C.IsShowStoryDataManagerDebugLog) MyDebug.Log("setDatas key data : null");
				
				
				if(dictAudioDatas.ContainsKey(key)) {
					if ( C.IsShowStoryDataManagerDebugLog ) Debug.Log("SAMEKEY = " + key);
				}else{
					dictAudioDatas.Add(key, data);
					keys.Add(key);
				}
			}
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	
	//게임 화면이 바뀔때 유니티 엔진에 할당된 메모리를 제거하기 위한 함수
	public void Unload(string key, bool allObjects)
	{
		try{
			// With allObjects the key argument is ignored and entries are only dropped, not
			// destroyed, so releasing them is left to UnloadUnusedAssets below.
			if (allObjects && dictDatas != null) {
				foreach(string tKey in keys)
				{
					if (dictDatas.ContainsKey(tKey))
					{
						dictDatas.Remove(tKey);
					}
				}
				keys.Clear();
				dictDatas.Clear();
			} else{
				// A single key's asset is destroyed at once and removed, but its name stays in
				// keys.
				if (dictDatas != null && dictDatas.ContainsKey(key)) {
					DestroyImmediate(dictDatas[key]);
					dictDatas[key] = null;
					dictDatas.Remove(key);
				}
			}
			if (allObjects && dictAudioDatas != null) {
				foreach(string tKey in keys)
				{
					if (dictAudioDatas.ContainsKey(tKey))
					{
						dictAudioDatas.Remove(tKey);
					}
				}
				keys.Clear();
				dictAudioDatas.Clear();
			} else {
				if (dictAudioDatas != null && dictAudioDatas.ContainsKey(key)) {
					DestroyImmediate(dictAudioDatas[key]);
					dictAudioDatas[key] = null;
					dictAudioDatas.Remove(key);
				}
			}
			
			// Runs after both paths to release assets no longer referenced, then forces a managed
			// garbage collection.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	
}
