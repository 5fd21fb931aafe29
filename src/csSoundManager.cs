/*
 * Plays sound effects, voice and background music. Effects share one AudioSource on the game
 * manager's listener, so a new effect replaces the previous one. Voice and music each get a
 * csObjBGM from getComponentFromPrefab. The bgm03 track loads synchronously from Resources, while
 * other tracks load from a local asset bundle and report back through evFinishedLoadAudio. Volumes
 * come from _gm, so Start must run before any play call.
 */
using UnityEngine;
using System;
using P31RestKit;


public class csSoundManager : MonoBehaviour
{
	private AudioListener _listener;
	
	private AudioClip _audioClip;
	private csObjBGM _objBGM;
	private csObjBGM _objVoice;
	private csGameManager _gm;

	private string _fileName = string.Empty;
	private string _fileNameVC = string.Empty;
	private string _fileNameBGM = string.Empty;
	
	public AudioClip acPhoneButton;
	public AudioClip acPhoneCall;
	public AudioClip acPhoneRecieve;
	public AudioClip acPhoneMail;
	
	public csObjBGM ObjVoice{get{return _objVoice;}}
	
	void Start ()
	{
		_gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
	}

	void OnDestroy()
	{
	}
	
	void Update ()
	{
	}
	
	public void playVib()
	{
		Handheld.Vibrate();
	}
	
	public void PlayVoice(AudioClip clip)
	{
		if(clip == null)
		{
			return;
		}
		MyDebug.Log("play = " + clip.name);
		if(!_fileNameVC.Equals(clip.name))
		{
			_fileNameVC = clip.name;
		}
		if(clip != null)
		{
			playVoice(clip);
		}
	}
	
	public void play(string fileName)
	{
		// The last clip is cached by name, so repeating a name skips Resources.Load. A failed load
		// still records the name, so later calls with that name keep the null clip and play
		// nothing.
		if(!_fileName.Equals(fileName))
		{
			_audioClip = Resources.Load(fileName , typeof(AudioClip)) as AudioClip;
			_fileName = fileName;
		}
		if(_audioClip != null)
		{
			// PlaySound ignores volumes of 0.01 or below.
			PlaySound(_audioClip, _gm.GameInfo.Se , 1f);
		}
	}
	
	public void playBGM(string fileName)
	{
		AudioClip clip = null;
		// This is recorded before any branch so every newer request supersedes a pending load. If
		// bgm50 is requested and then bgm51 before bgm50 arrives, bgm50's callback name no longer
		// matches and it is ignored.
		_requestedBGM = fileName;
		
		// A bare "Sound/" path is treated as a request to stop the music.
		if(fileName == "Sound/"){
			StopBGM();
			return;
		}
		// _fileNameBGM is only set once a track plays. A repeat request during a pending load
		// therefore starts a second load, and the first callback to arrive clears the flag so the
		// other is ignored.
		if(_fileNameBGM == null || !_fileNameBGM.Equals(fileName))
		{
			if(fileName.EndsWith("bgm03"))
			{
				clip = Resources.Load(fileName , typeof(AudioClip)) as AudioClip;
				isChangedBGM = true;
				evFinishedLoadAudio(fileName, clip);
				return;
			}
			string assetBundleName = csAssistFunc.ConvertAssetBundleImageToFilename(fileName);
			string assetBundlePath = csAssistFunc.ConvertAssetBundleImageToPath(fileName);
			// A new loader component is added for each request.
			ResourcesLoadFromLocal resourceLoadComponent = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
			resourceLoadComponent.LoadFromAssetbundleSingleAudio(ResourcesLoadFromLocal.pathForDocumentsFile (assetBundlePath) , assetBundleName , fileName , evFinishedLoadAudio);
			if(C.IsShowSoundDebugLog)
			{
				Debug.Log("Load BGM = " + fileName);
			}
			isChangedBGM = true;
		}
	}
	
	bool isChangedBGM;
	private string _requestedBGM;
	// BGMの読み込み完了時にこのメソッドがcallbackされる.
	private void evFinishedLoadAudio(string name, AudioClip clip)
	{
		// Only the first callback for the latest requested track plays. Other callbacks are
		// ignored until playBGM sets the flag again.
		if(isChangedBGM && name == _requestedBGM){
			isChangedBGM = false;
			StopBGM();
			
			_fileNameBGM = name;
			// A fresh csObjBGM is obtained per track. StopBGM above only stops the previous one.
			_objBGM = csObjBGM.getComponentFromPrefab(this.gameObject);
			_objBGM.Play(clip, _gm.GameInfo.Bgm, 1f);
		}
	}
	
	public void playVoice(AudioClip clip)
	{
		// Only one voice plays at a time; the previous voice object is destroyed first.
		StopVoice();
		
		_objVoice = csObjBGM.getComponentFromPrefab(this.gameObject);
		_objVoice.PlayVoice(clip, _gm.GameInfo.Voice);
	}
	
	public void StopSE()
	{
		if(C.IsShowSoundDebugLog)
		{
			Debug.Log("StopSE");
		}
		if(_listener == null)
		{
			return;
		}
		
		AudioSource sound = _listener.audio;
		if(sound == null)
		{
			return;
		}
		
		sound.Stop();
	}
	
	public void StopBGM()
	{
		if(C.IsShowSoundDebugLog)
		{
			Debug.Log("StopBGM");
		}
		
		if (_objBGM != null)
		{
			_objBGM.Stop();
		}
		_objBGM = null;

		// Clearing the name lets the next request for the same track load it again.
		_fileNameBGM = null;
	}
	
	public void StopVoice()
	{
		if(_objVoice != null)
		 {
			_objVoice.Stop();
			Destroy(_objVoice.gameObject);
			_objVoice = null;
		}
	}
	
	public AudioSource PlaySound (AudioClip clip, float volume, float pitch)
	{
		if (clip != null && volume > 0.01f)
		{
			if (_listener == null)
			{
				
				// The listener is found on the game manager's object, or added there if absent.
				_listener = _gm.gameObject.GetComponent<AudioListener>();
				if (_listener == null) _listener = _gm.gameObject.AddComponent<AudioListener>();
			}
			// If the listener is disabled or its object is inactive, nothing plays and null is
			// returned.
			if (_listener != null && _listener.enabled && NGUITools.GetActive(_listener.gameObject))
			{
				AudioSource sound = _listener.audio;
				if (sound == null)
				{
					sound = _listener.gameObject.AddComponent<AudioSource>();
				}
				sound.pitch = pitch;
				
				sound.clip = clip;
				sound.volume = volume;
				sound.Play();
				return sound;
			}
		}
		return null;
	}
	
	/// <summary>
	/// シーンループ毎の初期化処理
	/// </summary>
	public void changeScene(csGameManager.SceneState state)
	{
		switch (state) {
		case csGameManager.SceneState.TOPPAGE:
		case csGameManager.SceneState.LOGIN:
		case csGameManager.SceneState.RESOURCE_DOWNLOAD:
			playBGM("Sound/bgm03");
			break;
		case csGameManager.SceneState.MINI_GAME_TEA_TIME:
			playBGM("Sound/bgm50");
			break;
		case csGameManager.SceneState.MINI_GAME_QUIZ:
			playBGM("Sound/bgm51");
			break;
		case csGameManager.SceneState.NONE:
		case csGameManager.SceneState.MIRETRA:
		case csGameManager.SceneState.ANIMATION:
		case csGameManager.SceneState.MINI_GAME:
		case csGameManager.SceneState.EVENT_STORY:
		case csGameManager.SceneState.FASHIONCHECKSTORY:
		case csGameManager.SceneState.STORY_LOAD:
		case csGameManager.SceneState.STORY:
			StopBGM();
			break;
		default :
			// Any state not listed above gets bgm02.
			playBGM("Sound/bgm02");
			break;
		}
	}
	
	/// <summary>
	///  個別音量変更
	/// </summary>
	public void changedVolume()
	{
		// Only music volume is applied live. Effects and voice read their volumes when they next
		// play.
		if(_objBGM != null)
		{
			_objBGM.setMasterVolume(_gm.GameInfo.Bgm);
		}
	}
}
