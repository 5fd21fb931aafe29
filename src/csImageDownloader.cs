/*
 * Fetches or locally loads one image and delivers it as a texture. A setDownload or setDownloadVer
 * overload must run first to store the URL, the file path, the target size and how to report back.
 * downloadStart then runs the downloadImage coroutine. It reads the local file only for versioned
 * setups whose .ver file holds the same version. Otherwise it downloads the URL, saves the bytes
 * and, for versioned setups, writes the .ver file. The texture then goes to each configured
 * receiver: a UITexture, the Func callback, or either event.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class csImageDownloader : MonoBehaviour {
	public delegate void FinishNameImageLoad(string key,Texture2D tex);
	public event FinishNameImageLoad evFinishedNameLoad;

	public delegate void FinishImageLoad(string fileName);
	public event FinishImageLoad evFinishedLoad;
	
	private string _downloadURL;
	private string _filePath;
	private string _fileName;
	private int _width;
	private int _height;
	private GameObject _targetObj;
	private string _finishFuncName;
	private UITexture _texture;

	/// <summary>
	/// The callback gets this GameObject so the manager can remove and destroy it.
	/// </summary>
	private Func<GameObject,Texture2D,GameObject,string,bool> _finishedFunc;

	private bool _isAutodownloadStart;

	/// <summary>
	/// Only read in Start, so setting it true before Start makes the download begin automatically.
	/// </summary>
	public bool IsAutoDownloadStart{
		set{
			_isAutodownloadStart = value;
		}
	}

	/// <summary>
	/// Set only by setDownloadVer, and it turns on the local version check and .ver writing.
	/// </summary>
	private bool _isChacheWithVersion;
	private int _iVersion;

	// Use this for initialization
	void Start () {
		if(_isAutodownloadStart){
			downloadStart();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setDownload(string downloadUrl,string filename,
		int width,int height,
		GameObject targetObj,string finishFuncName
	                        ,Func<GameObject,Texture2D,GameObject,string,bool> finishedFunc){
		_finishedFunc = finishedFunc;
		_downloadURL = downloadUrl;
		_targetObj = targetObj;
		_fileName = filename;
		_finishFuncName = finishFuncName;
		_filePath = String.Format("{0}/{1}", C.GetTempFolderPath()
		                          ,filename);
		_width = width;
		_height = height;
	}

	public void setDownload(string downloadUrl,string filename,
	                        UITexture texture
	                        ,Func<GameObject,Texture2D,GameObject,string,bool> finishedFunc){
		_finishedFunc = finishedFunc;
		_downloadURL = downloadUrl;
		_fileName = filename;
		_texture = texture;
		_filePath = String.Format("{0}/{1}", C.GetTempFolderPath()
		                          ,filename);

		// The size comes from the widget's scale, truncated: a scale of (128.7, 64) gives a 128 by
		// 64 texture.
		_width = (int)texture.transform.localScale.x;
		_height = (int)texture.transform.localScale.y;
	}

	/// <summary>
	/// The file is saved under filename, but evFinishedNameLoad reports filenameWithoutExtension as
	/// its key.
	/// </summary>
	public void setDownload(string downloadUrl,string filename,string filenameWithoutExtension
	                        ,int width,int height,
	                        FinishNameImageLoad evFunc){
		_downloadURL = downloadUrl;
		_fileName = filenameWithoutExtension;
		evFinishedNameLoad += evFunc;
		_filePath = String.Format("{0}/{1}", C.GetTempFolderPath()
		                          ,filename);
		_width = width;
		_height = height;
	}

	public void setDownloadVer(string downloadUrl,string path
		,string filename,string filenameWithoutExtension,int ver,
		                        int width,int height,
		                        FinishImageLoad evFunc){
		_isChacheWithVersion = true;
		_downloadURL = downloadUrl;
		_fileName = filenameWithoutExtension;
		_iVersion = ver;
		evFinishedLoad += evFunc;
		// path and filename are joined without a separator, so path must end with one if a folder
		// is meant.
		_filePath = ResourcesLoadFromLocal.pathForDocumentsFile(path + filename);

		_width = width;
		_height = height;
	}

	public void setDownloadVer(string downloadUrl,string path,string filename,string filenameWithoutExtension,
	                           int ver,
	                           int width,int height,
	                           GameObject targetObj,string finishFuncName,
	                           Func<GameObject,Texture2D,GameObject,string,bool> finishedFunc){
		_isChacheWithVersion = true;
		_downloadURL = downloadUrl;
		_fileName = filenameWithoutExtension;
		_iVersion = ver;
		_targetObj = targetObj;
		_finishFuncName = finishFuncName;
		_finishedFunc = finishedFunc;
		_filePath = ResourcesLoadFromLocal.pathForDocumentsFile(path + filename);
		
		_width = width;
		_height = height;
	}

	public void downloadStart(){
		// The coroutine is started by name so downloadStop can stop it with the same string.
		StartCoroutine("downloadImage",0.0f);
	}

	public void downloadStop(){
		// Cleared so this downloader can no longer call the manager's completion method.
		_finishedFunc = null;
		StopCoroutine("downloadImage");
	}

	public bool isEquelToFilename(string filename){
		string comparefilename;
		// The candidate path is rebuilt and compared with _filePath by exact string equality.
		if(!_isChacheWithVersion){
			comparefilename = String.Format("{0}/{1}", 
			                                            Application.temporaryCachePath, 
			                                            filename);
		}else{
			comparefilename = ResourcesLoadFromLocal.pathForDocumentsFile(filename);
		}
		print(comparefilename);
		return (_filePath.Equals(comparefilename));
	}

	private string convertFilepathWithVersion(string filePath,int version){
		// The sidecar file sits beside the image: /cache/a.png becomes /cache/a.png.ver. The
		// version argument does not change the name.
		string txtFilePath = filePath + ".ver";
		return txtFilePath;
	}

	private bool isCheckHaveFileVersion(string filePath,int version){
		bool isOk = false;
		if(System.IO.File.Exists(convertFilepathWithVersion(filePath,version))){
			string txt = File.ReadAllText(convertFilepathWithVersion(filePath,version));
			if(!string.IsNullOrEmpty(txt)){
				// The content is written as "path,version": "/docs/a.png,3" splits into two
				// fields, and 3 is compared with version. A missing or empty second field means no
				// match, and a non-numeric one makes Int32.Parse throw.
				string[] txtVerList = txt.Split(new char[]{','});
				if(txtVerList.Length > 1 && !string.IsNullOrEmpty(txtVerList[1])){
					int readVer = Int32.Parse(txtVerList[1]);
					if(readVer == version){
						isOk = true;
					}
				}
			}
		}
		return isOk;
	}

	private IEnumerator downloadImage()
	{
		WWW www = null;

		// Any case other than versioned, present and matching downloads the image again.
		if (_isChacheWithVersion && File.Exists(_filePath) && isCheckHaveFileVersion(_filePath,_iVersion))
		{
			www = new WWW("file://" + _filePath);
			yield return www;

			Texture2D tex = null;
			
			// Both sizes zero means the image is used at its own size with Repeat wrapping.
			// Otherwise an RGBA32 texture of the given size is created and filled.
			if(_width == 0 && _height == 0){
				if(_texture != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					_texture.mainTexture = tex;
				}
				if(_finishedFunc != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					_finishedFunc(this.gameObject,tex,_targetObj,_finishFuncName);
				}
				if(evFinishedNameLoad != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					evFinishedNameLoad(_fileName,tex);
					// Destroy(this) removes only this component, and the GameObject remains.
					Destroy(this);
				}
				if(evFinishedLoad != null){
					evFinishedLoad(_fileName);
					Destroy(this);
				}
			}else{
				tex = new Texture2D(_width, _height, TextureFormat.RGBA32, false);
				
				www.LoadImageIntoTexture(tex);
				
				if(_texture != null){
					_texture.mainTexture = tex;
				}
				if(_finishedFunc != null){
					_finishedFunc(this.gameObject,tex,_targetObj,_finishFuncName);
				}
				if(evFinishedNameLoad != null){
					
					evFinishedNameLoad(_fileName,tex);
					Destroy(this);
				}

				if(evFinishedLoad != null){
					evFinishedLoad(_fileName);
					Destroy(this);
				}
			}
		}
		else
		{
			www = new WWW(_downloadURL);
			
			yield return www;
			
			// On error only a warning is logged and nothing is cached, yet the texture steps below
			// still run and receivers are still called.
			if(!string.IsNullOrEmpty(www.error)){
				Debug.LogWarning(www.error);
			}
			// ダウンロード完了後にキャッシュを作成する
			if(string.IsNullOrEmpty(www.error))
			{
				byte[] bytes = www.bytes;
				File.WriteAllBytes(_filePath, bytes);

				//ver
				if(_isChacheWithVersion){
					// Written only after the bytes are saved, so a .ver file exists only beside a
					// successful download.
					File.WriteAllText(convertFilepathWithVersion(_filePath,_iVersion),_filePath + "," + _iVersion.ToString());
				}
			}
			
			// tableのitemに追加
			
			Texture2D tex = null;
			
			if(_width == 0 && _height == 0){
				if(_texture != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					_texture.mainTexture = tex;
				}
				if(_finishedFunc != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					_finishedFunc(this.gameObject,tex,_targetObj,_finishFuncName);
				}
				if(evFinishedNameLoad != null){
					tex = www.texture;
					tex.wrapMode = TextureWrapMode.Repeat;
					evFinishedNameLoad(_fileName,tex);
					Destroy(this);
				}
				if(evFinishedLoad != null){
					evFinishedLoad(_fileName);
					Destroy(this);
				}
			}else{
				tex = new Texture2D(_width, _height, TextureFormat.RGBA32, false);
				
				www.LoadImageIntoTexture(tex);
				
				if(_texture != null){
					_texture.mainTexture = tex;
				}
				if(_finishedFunc != null){
					_finishedFunc(this.gameObject,tex,_targetObj,_finishFuncName);
				}
				if(evFinishedNameLoad != null){
					
					evFinishedNameLoad(_fileName,tex);
					Destroy(this);
				}
				
				if(evFinishedLoad != null){
					evFinishedLoad(_fileName);
					Destroy(this);
				}
			}
		}
	}
}
