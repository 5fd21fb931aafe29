/*
 * Loads textures, audio clips and XML text from Unity asset bundle files (".unity3d") on local
 * storage, from a Resources folder, or from a URL through Unity's cache. Each public load method
 * stores the path, filename, key and callback in instance fields, then starts a coroutine. The
 * coroutine reads the file, builds the bundle from memory, takes the asset named after the file,
 * and hands it to a single receiver. A static list of path+filename keys is shared by all
 * instances. A load of a key already in that list waits until the earlier load removes it. Static
 * helpers resolve per-platform document paths and do synchronous loads.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ResourcesLoadFromLocal : MonoBehaviour
{
	// 저장상태
	[SerializeField]
	private string _path = string.Empty;
	
	[SerializeField]
	private string _filename = string.Empty;
	
	/// <summary>
	/// Passed back unchanged to the name and audio callbacks so the caller can tell results apart.
	/// </summary>
	private string  _fileKey = string.Empty;
	/// <summary>
	/// Starts true and turns false in removeLoadingFileList, which every bundle image or audio load
	/// calls when it ends, whether it succeeds or fails.
	/// </summary>
	private bool _active = true;
	
	// 성공
	public delegate void FinishImageLoad(Texture2D tex);
	public delegate void FinishIndexImageLoad(int index, Texture2D tex);
	
	
	public delegate void FinishNameImageLoad(string key, Texture2D tex);
	
	public delegate void FinishAudioLoad(string name, AudioClip clip);
	
	
#region XML
	public delegate void FinishXml(string xml);
#endregion
	
	const long kMinFileSizeForLoadAsync = 0L;
	
	private UITexture _tex;
	private Texture _tex2;
	private string _xml;
	
	[SerializeField]
	private bool isSettingInspector = false;
	
	/// <summary>
	/// Echoed back to the index callback only.
	/// </summary>
	private int _index;
	
	private object myObject;
	private Object asyncAsset;
	#region 공용(공용코드는 어지간하면 이 위로 집어넣지 마시오! 지대로 섞인다...)
	/// <summary>
	/// Shared by every instance: holds the path+filename keys of loads in progress. The image and
	/// audio coroutines add a key only after waiting for it to be absent, so at most one of them
	/// runs per key at a time.
	/// </summary>
	private static List<string> _loadingFile = new List<string>();
	/// <summary>
	/// Pending request from AssetBundle.CreateFromMemory; polled each frame through isDone and
	/// cleared once handled.
	/// </summary>
	private AssetBundleCreateRequest _acr;
	/// <summary>
	/// True from just before this instance's key is added until it is removed, so OnDestroy takes
	/// the key out if the object is destroyed mid-load and other instances waiting on that key can
	/// continue.
	/// </summary>
	private bool _isLoadingStart = false;
	
	private FinishImageLoad _finishedLoad;
	private FinishAudioLoad _finishedAudioLoad;
	private FinishIndexImageLoad _finishedIndexLoad;
	private FinishNameImageLoad _finishedNameLoad;
	private FinishXml _finishedXml;
	
	public event FinishImageLoad evFinishedLoad
	{
		// Synchronized makes add and remove lock on this instance, so concurrent subscriptions do
		// not lose delegates.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._finishedLoad += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._finishedLoad -= value;
		}
	}
	public event FinishAudioLoad evFinishedAudioLoad
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._finishedAudioLoad += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._finishedAudioLoad -= value;
		}
	}
	public event FinishIndexImageLoad evFinishedIndexLoad
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._finishedIndexLoad += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._finishedIndexLoad -= value;
		}
	}
	
	public event FinishNameImageLoad evFinishedNameLoad
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._finishedNameLoad += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._finishedNameLoad -= value;
		}
	}
	public event FinishXml evFinishedXml
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._finishedXml += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._finishedXml -= value;
		}
	}
	public bool isActive
	{
		get
		{
			return this._active;
		}
	}
	/// <summary>
	/// Loads on its own only when isSettingInspector is set, using the inspector path and filename:
	/// from Resources when C.IsLoadResource is true, otherwise from the bundle in the documents
	/// folder.
	/// </summary>
	private void Start()
	{
		if(isSettingInspector)
		{
			_tex = GetComponent<UITexture>();
			
			if(_path != null && _filename != null)
			{
				if(_tex != null)
				{
					if (C.IsLoadResource)
					{
						// Under a path starting with "Common", the name "bg_01" is loaded from
						// Resources as "bg01".
						if(_filename.Equals("bg_01") && _path.StartsWith("Common"))
						{
							_filename = "bg01";
						}
						_tex.mainTexture = Load(_path + _filename);
					}
					else
					{
						// Turns the inspector path into a device documents path before the bundle
						// coroutine appends _filename.
						_path = pathForDocumentsFile(_path);
						StartCoroutine("loadBundleSingleImage");
					}
				}
			}
		}
	}
	
	
	private void OnDestroy()
	{
		if(_isLoadingStart)
		{
			removeLoadingFileList();
		}
	}
	
	/// <summary>
	/// Each load method overwrites the shared fields and adds its callback without removing earlier
	/// ones, so an instance should run one load at a time. Audio results come back with _fileKey.
	/// </summary>
	public void LoadFromAssetbundleSingleAudio(string pathWithoutFilename, string filename, string key, FinishAudioLoad func)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		_fileKey = key;
		evFinishedAudioLoad += func;
		StartCoroutine("loadBundleSingleAudio");
	}
	public void LoadFromAssetbundleSingleImage(string pathWithoutFilename, string filename, FinishImageLoad func)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		evFinishedLoad += func;
		StartCoroutine("loadBundleSingleImage");
	}
	
	public void LoadFromAssetbundleSingleImage(string pathWithoutFilename, string filename, int index, FinishIndexImageLoad func)
	{
		_index = index;
		_path = pathWithoutFilename;
		_filename = filename;
		evFinishedIndexLoad += func;
		StartCoroutine("loadBundleSingleImage");
	}
	
	public void LoadFromAssetbundleSingleImage(string pathWithoutFilename, string filename, string key, FinishNameImageLoad func)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		_fileKey = key;
		evFinishedNameLoad += func;
		StartCoroutine("loadBundleSingleImage");
	}
	
	public void LoadFromAssetbundleSingleImage(string pathWithoutFilename, string filename, ref Texture tex)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		
		_tex2 = tex;
		StartCoroutine("loadBundleSingleImage");
	}
	public void LoadFromAssetbundleSingleImage(string pathWithoutFilename, string filename, UITexture tex)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		_tex = tex;
		StartCoroutine("loadBundleSingleImage");
	}
	
	/// <summary>
	/// The texture comes from a URL through Unity's cache instead of a local file; version decides
	/// whether a cached copy is reused.
	/// </summary>
	public void StartStreamingAsset(string url, string filename, string key, int version, FinishNameImageLoad func)
	{
		Debug.Log(url);
		_filename = filename;
		_fileKey = key;
		evFinishedNameLoad += func;
		StartCoroutine(DownloadAndCache(url, filename, version));
	}
	
	/// <summary>
	/// Linear scan of the shared list for this instance's key, e.g. _path "bundles/" and _filename
	/// "icon" give the key "bundles/icon".
	/// </summary>
	private bool checkHaveLoadingFile()
	{
		string checkingFileName = _path + _filename;
		for(int i = 0; i < _loadingFile.Count; i++)
		{
			if(checkingFileName.Equals(_loadingFile[i]))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Removes only the first matching entry, then marks the instance inactive. It is also called
	/// when the file is missing and no key was added, in which case only _active changes.
	/// </summary>
	private void removeLoadingFileList()
	{
		for(int i = 0; i < _loadingFile.Count; i++)
		{
			if((_path + _filename).Equals(_loadingFile[i]))
			{
				_loadingFile.RemoveAt(i);
				break;
			}
		}
		
		_active = false;
	}
	
	/// <summary>
	/// Exactly one receiver gets the result, in this priority: the plain callback, then the index
	/// callback, then the name callback, then _tex.mainTexture, else _tex2. Every failure (missing
	/// file, null request, no bundle) delivers null through the same chain.
	/// </summary>
	private IEnumerator loadBundleSingleImage()
	{
		if(!System.IO.File.Exists(_path + _filename + ".unity3d"))
		{
			if (_finishedLoad != null)
			{
				_finishedLoad(null);
			}
			else if(_finishedIndexLoad != null)
			{
				_finishedIndexLoad(_index, null);
			}
			else if(_finishedNameLoad != null)
			{
				_finishedNameLoad(_fileKey, null);
			}
			else if(_tex != null)
			{
				_tex.mainTexture = null;
			}
			else
			{
				_tex2 = null;
			}
			removeLoadingFileList();
			MyDebug.Log("NOFILE = " + _path + _filename + ".unity3d");
		}
		else
		{
			// Waits one frame at a time while another instance holds the same key; the file-exists
			// check has already run before this wait.
			while(checkHaveLoadingFile())
			{
				yield return null;
			}
			// Set before the key is added so that OnDestroy removes it if the object is destroyed
			// during the load.
			_isLoadingStart = true;
			_loadingFile.Add(_path + _filename);

			byte[] imageBytes = System.IO.File.ReadAllBytes( _path + _filename + ".unity3d");
			// Returns a request at once; the bundle is built over later frames and polled below.
			_acr = AssetBundle.CreateFromMemory(imageBytes);
			imageBytes = null;
			if( null == _acr )
			{
				if (_finishedLoad != null)
				{
					_finishedLoad(null);
				}
				else if(_finishedIndexLoad != null)
				{
					_finishedIndexLoad(_index, null);
				}
				else if(_finishedNameLoad != null)
				{
					_finishedNameLoad(_fileKey, null);
				}
				else if(_tex != null)
				{
					_tex.mainTexture = null;
				}
				else
				{
					_tex2 = null;
				}
				_isLoadingStart = false;
				removeLoadingFileList();
			}
			else
			{
				while(!_acr.isDone)
				{
					yield return null;
				}
				if(_acr.assetBundle == null)
				{
					_acr = null;
					
					if (_finishedLoad != null)
					{
						_finishedLoad(null);
					}
					else if(_finishedIndexLoad != null)
					{
						_finishedIndexLoad(_index, null);
					}
					else if(_finishedNameLoad != null)
					{
						_finishedNameLoad(_fileKey, null);
					}
					else if(_tex != null)
					{
						_tex.mainTexture = null;
					}
					else
					{
						_tex2 = null;
					}
					_isLoadingStart = false;
					removeLoadingFileList();
				}
				else
				{
					AssetBundle bundle = _acr.assetBundle;
					// The asset inside the bundle must be named exactly like _filename, without
					// the extension.
					Texture2D tex = (Texture2D)bundle.Load(_filename, typeof(Texture2D));
					// Unload(false) frees the bundle's data but keeps objects already loaded from
					// it, so tex stays usable.
					bundle.Unload(false);
					bundle = null;
					
					if(tex == null)
					{
						MyDebug.Log("!!!!!!! NOT IMAGE filename = " + _path + _filename);
					}
					
					if (_finishedLoad != null)
					{
						_finishedLoad(tex);
					}
					else if(_finishedIndexLoad != null)
					{
						_finishedIndexLoad(_index, tex);
					}
					else if(_finishedNameLoad != null)
					{
						_finishedNameLoad(_fileKey, tex);
					}
					else if(_tex != null)
					{
						_tex.mainTexture = tex;
					}
					else
					{
						_tex2 = tex;
					}
					_isLoadingStart = false;
					removeLoadingFileList();
				}
				_acr = null;
			}
		}
	}
	
	/// <summary>
	/// Same flow as loadBundleSingleImage, with the same key waiting and removal, but loads an
	/// AudioClip and reports only through the audio callback together with _fileKey.
	/// </summary>
	private IEnumerator loadBundleSingleAudio()
	{
		if(!System.IO.File.Exists(_path + _filename + ".unity3d"))
		{
			if (_finishedAudioLoad != null)
			{
				_finishedAudioLoad(_fileKey, null);
			}
			
			removeLoadingFileList();
			MyDebug.Log("NOFILE = " + _path + _filename + ".unity3d");
		}
		else
		{
			while(checkHaveLoadingFile())
			{
				yield return null;
			}
			_isLoadingStart = true;
			_loadingFile.Add(_path + _filename);
			
			byte[] imageBytes = System.IO.File.ReadAllBytes( _path + _filename + ".unity3d");
			_acr = AssetBundle.CreateFromMemory(imageBytes);
			imageBytes = null;
			if( null == _acr )
			{
				if (_finishedAudioLoad != null)
				{
					_finishedAudioLoad(_fileKey, null);
				}
				_isLoadingStart = false;
				removeLoadingFileList();
			}
			else
			{
				while(!_acr.isDone)
				{
					yield return null;
				}
				
				if(_acr.assetBundle == null)
				{
					_acr = null;
					
					if (_finishedAudioLoad != null)
					{
						_finishedAudioLoad(_fileKey, null);
					}
					_isLoadingStart = false;
					removeLoadingFileList();
				}
				else
				{
					AssetBundle bundle = _acr.assetBundle;
					AudioClip clip = (AudioClip)bundle.Load(_filename, typeof(AudioClip));
					bundle.Unload(false);
					bundle = null;
					
					if(clip == null)
					{
						MyDebug.Log("!!!!!!! NOT IMAGE filename = " + _path + _filename);
					}
					
					if (_finishedAudioLoad != null)
					{
						_finishedAudioLoad(_fileKey, clip);
					}
					_isLoadingStart = false;
					removeLoadingFileList();
				}
				_acr = null;
			}
		}
	}
	
	IEnumerator DownloadAndCache (string BundleURL, string AssetName, int version)
	{
		// Polls each frame until Unity's cache system is ready, before LoadFromCacheOrDownload is
		// called.
		while(!Caching.ready)
		{
			yield return null;
		}
		
		float startTime = Time.time;
		
		// Reuses the cached bundle when one exists for this URL and version, otherwise downloads
		// and caches it; the using block disposes the WWW when it ends.
		using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version))
		{
			yield return www;
			
			// On error, delivers null through the same receiver priority and stops; this coroutine
			// never adds or removes a _loadingFile key.
			if (!string.IsNullOrEmpty(www.error))
			{
				if (_finishedLoad != null)
				{
					_finishedLoad(null);
				}
				else if(_finishedIndexLoad != null)
				{
					_finishedIndexLoad(_index, null);
				}
				else if(_finishedNameLoad != null)
				{
					_finishedNameLoad(_fileKey, null);
				}
				else if(_tex != null)
				{
					_tex.mainTexture = null;
				}
				else
				{
					_tex2 = null;
				}
				
				_isLoadingStart = false;
				yield break;
			}
			
			AssetBundle bundle = www.assetBundle;
			// The asset name comes from _filename, which StartStreamingAsset set.
			Texture2D tex = (Texture2D)bundle.Load(_filename, typeof(Texture2D));
			bundle.Unload(false);
			bundle = null;
			if(tex == null)
			{
				MyDebug.Log("!!!!!!! NOT IMAGE filename = " + _path + _filename);
			}
			
			if (_finishedLoad != null)
			{
				_finishedLoad(tex);
			}
			else if(_finishedIndexLoad != null)
			{
				_finishedIndexLoad(_index, tex);
			}
			else if(_finishedNameLoad != null)
			{
				_finishedNameLoad(_fileKey, tex);
			}
			else if(_tex != null)
			{
				_tex.mainTexture = tex;
			}
			else
			{
				_tex2 = tex;
			}
			_isLoadingStart = false;
			// Seconds elapsed from the moment the cache was ready until delivery.
			Debug.Log("Download Time = " + (Time.time - startTime));
		}
	}
	

	
	public static string LoadXMLForTest(string path)
	{
		return LoadFromResourceXML(path);
	}
	
	public static Texture LoadTestFunc(string path)
	{
		
		return loadFromResource(path);
	}
	

	
	/// <summary>
	/// Returns null unless C.IsLoadResource is true; path is relative to a Resources folder and has
	/// no extension.
	/// </summary>
	public static Texture Load(string path)
	{
		if (C.IsLoadResource)
		{
			MyDebug.Log("path : " + path);
			return loadFromResource(path);
		}
		
		return null;
	}
	

	/// <summary>
	/// Synchronous. It resolves filename to the documents path plus ".unity3d" and loads the object
	/// named like the file: "ui/bg01" opens .../ui/bg01.unity3d and loads "bg01". For TextAsset the
	/// text string is returned, otherwise the object itself; the result is null when the bundle
	/// cannot be opened.
	/// </summary>
	public object LoadFromAssetBundle(string filename, System.Type assetType)
	{
		string path = pathForDocumentsFile(filename) + ".unity3d";
		FileInfo assetFileInfo = new FileInfo(path);
		Object asset = null;
		object result = null;
		
        AssetBundle bundle = AssetBundle.CreateFromFile(assetFileInfo.FullName);

        string objectName = System.IO.Path.GetFileNameWithoutExtension(assetFileInfo.Name);
        
		if (bundle != null)
		    asset = bundle.Load(objectName);
		
	    if (bundle != null)
		{
            if (assetType == typeof(TextAsset))
            {
                TextAsset xmlAsset = asset as TextAsset;
                string text = (xmlAsset != null) ? xmlAsset.text : null;
                result = text;
            }
            else
                result = asset;

	        bundle.Unload(false);
		}
		return result;
	}
	

	
	#region XML
	
	/// <summary>
	/// Adds the key to the shared list at once, without waiting for another load of it. The xml
	/// argument is overwritten by the loaded text before the callback runs.
	/// </summary>
	public void LoadFromAssetbundleXML(string pathWithoutFilename, string filename, string xml, FinishXml func)
	{
		_path = pathWithoutFilename;
		_filename = filename;
		_loadingFile.Add(_path + _filename);
		_xml = xml;
		evFinishedXml += func;
		StartCoroutine(loadFromAssetBundleAsync());
	}
	
	private IEnumerator loadFromAssetBundleAsync()
	{
		// This path places a separator between _path and _filename, while the key in _loadingFile
		// has none.
		if(!System.IO.File.Exists(_path + Path.DirectorySeparatorChar + _filename + ".unity3d"))
		{
			_xml = null;
			MyDebug.Log("NOFILE = " + _path + Path.DirectorySeparatorChar + _filename + ".unity3d");
		}
		else
		{
			byte[] imageBytes = System.IO.File.ReadAllBytes(_path + Path.DirectorySeparatorChar + _filename + ".unity3d");
			if(imageBytes == null)
			{
				MyDebug.Log("NOFILE = " + _path + Path.DirectorySeparatorChar + _filename + ".unity3d");
			}
			
			if(_filename.Equals("ㅣ1"))
			{
				MyDebug.Log("@@@@@ㅣ1ㅣ1ㅣ1ㅣ1ㅣ1");
			}
			
			
			_acr = AssetBundle.CreateFromMemory(imageBytes);
			imageBytes = null;
				
			if( null == _acr )
			{
				_xml = null;
			}
			else
			{
				while(!_acr.isDone)
				{
					yield return null;
				}
				
				if(_acr.assetBundle == null)
				{
					_acr = null;
					_xml = null;
				}
				else
				{
					AssetBundle bundle = _acr.assetBundle;
					TextAsset xml = (TextAsset)bundle.Load(_filename, typeof(TextAsset));
					bundle.Unload(false);
					bundle = null;
					
					if(xml == null)
					{
						MyDebug.Log("!!!!!!! NOT IMAGE filename = " + _path + Path.DirectorySeparatorChar + _filename);
					}
					// A missing TextAsset, like every earlier failure in this coroutine, leaves
					// _xml null for the callback.
					_xml = (xml != null) ? xml.text : null;
						
				}
				_acr = null;
			}
		}
		
		// Removes the key before the callback runs, so CheckLoading already leaves this load out
		// when the callback executes.
		for(int i = 0; i < _loadingFile.Count; i++)
		{
			if((_path + _filename).Equals(_loadingFile[i]))
			{
				_loadingFile.RemoveAt(i);
				break;
			}
		}
		
		if(_finishedXml != null)
		{
			_finishedXml(_xml);
		}
	}
	
	
	
	
	/// <summary>
	/// Returns null when nothing is found at path or the asset is not a Texture, because of the as
	/// cast.
	/// </summary>
	public static Texture loadFromResource(string path)
	{
		Texture tex = Resources.Load(path) as Texture;
		return tex;
	
	}
	
	
	/// <summary>
	/// path must name an existing TextAsset under Resources; if nothing is found, asset is null and
	/// reading text throws NullReferenceException.
	/// </summary>
	public static string LoadFromResourceXML(string path)
	{
		string xml = string.Empty;
		TextAsset asset = (TextAsset)Resources.Load(path);
		xml = asset.text;
		return xml;
	}
	
	#endregion
	
	/// <summary>
	/// Returns manager.getDatas(path) when that is not null; otherwise it logs and returns null.
	/// </summary>
	public static Texture LoadFromHashTable(string path, DataManager manager, bool flg)
	{
		Texture tex = manager.getDatas(path);
		if(tex != null)
		{
			return manager.getDatas(path);
		}
		else
		{
			Debug.Log("return texture is null ");
			return null;
		}
		
	}
	
	/// <summary>
	/// Reads the whole file from the documents path and decodes it with LoadImage, which resizes
	/// the texture to the image, so width and height are only initial values. A missing file or any
	/// exception returns null.
	/// </summary>
	public static Texture2D TextureFromLocalFile(string filename, int width, int height, TextureFormat format)
	{
		try
		{
			//ios, android
			string path= pathForDocumentsFile(filename);
			if(!File.Exists(path))
			{
				if(C.IsShowStoryDebugLog)
				{
					Debug.Log("Don't Have Image : " + filename);
				}
				return null;
			}

		    byte[] imageBytes = File.ReadAllBytes(path);
		    Texture2D tex = new Texture2D(width, height, format, false, false);
		    tex.LoadImage( imageBytes );	
		    imageBytes = null;
		    // Forces a garbage collection right after the byte array reference is dropped.
		    System.GC.Collect();
		    return tex;
		}
		catch
		{
			Debug.Log("TextureFromLocalFile Exception!!!!!");
		}
		return null;
	}
	
	public static string pathForDocumentsFile(string filename)
	{
		
		// iOS: the file sits directly in persistentDataPath.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Path.Combine(Application.persistentDataPath, filename);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath + "/files";
			// Appending "/files" and then cutting at the last '/' leaves persistentDataPath
			// unchanged, e.g. "/x/files" becomes "/x/files/files" and then "/x/files" again.
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
		else
		{
			// Other platforms: the parent of dataPath plus a "files" folder, e.g. dataPath
			// "/Game/Assets" and "a.txt" give "/Game/files/a.txt".
			string path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, "files/" + filename);
		}
		
	}
	
	/// <summary>
	/// File.ReadAllLines throws FileNotFoundException when the resolved file does not exist.
	/// </summary>
	public static string[] LoadTextForDocumentsFile(string path)
	{
		string targetPath = pathForDocumentsFile(path);
		return System.IO.File.ReadAllLines(targetPath);
	}
	
	/// <summary>
	/// True while any instance holds a key in the shared list, whether for an image, audio or XML
	/// load.
	/// </summary>
	public static bool CheckLoading()
	{
		return _loadingFile.Count > 0;
	}
	#endregion
}
