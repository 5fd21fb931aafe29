/*
 * Plays one clip on the required AudioSource, setting its volume from _curVolume every frame. Play
 * fades in to the master volume, and Stop fades out and then destroys the object. PlayVoice plays
 * a non-looping clip straight at the master volume. The static helpers create the object from a
 * Resources prefab under a given parent.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class csObjBGM : MonoBehaviour {

	AudioSource		_audioSource;
	float			_masterVolume = 1.0f;
	float			_curVolume;
	bool			_isFadeIn;
	bool			_isFadeOut;
	float			_fadeSpeed = 1.0f;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Common/ObjBGM";
		GameObject ins = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
		if(null == ins) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		ins.transform.parent = parent.transform;
		
		return ins;
	}
	
	public static csObjBGM getComponentFromPrefab(GameObject parent)
	{
		csObjBGM objBGM = null;
		GameObject gameObj = getObjectFromPrefab(parent);
		
		if( gameObj != null )
			objBGM = gameObj.GetComponent<csObjBGM>();
		
		return objBGM;
	}
	
	
	// Use this for initialization
	void Awake () {
		_audioSource = gameObject.GetComponent<AudioSource>();
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		_audioSource.volume = _curVolume;
		
		if( _isFadeIn )
		{
			// The step scales with the master volume, so a fade from zero takes 1 / _fadeSpeed
			// seconds. For example, master 0.8 and speed 2 reach 0.8 after half a second.
			_curVolume += _masterVolume * _fadeSpeed * Time.deltaTime;
			
			if( _curVolume >= _masterVolume )
			{
				_curVolume = _masterVolume;
				_isFadeIn = false;
			}
		}
		else if( _isFadeOut )
		{
			_curVolume -= _masterVolume * _fadeSpeed * Time.deltaTime;
			
			if( _curVolume <= 0 )
			{
				_curVolume = 0;
				_isFadeOut = false;
				_audioSource.Stop();
				
				Destroy(gameObject);
			}
		}
		else
		{
			// Outside a fade the volume follows the master volume, so setMasterVolume and
			// PlayVoice take effect on the next frame.
			_curVolume = _masterVolume;
		}
	}
	
	void OnDestroy()
	{
		_audioSource.Stop();
	}
	
	
	#region external Call
	public void Play(AudioClip clip, float masterVolume, float fadeSpeed)
	{
		_audioSource.clip = clip;
		_masterVolume = masterVolume;
		
		_fadeSpeed = fadeSpeed;
		_isFadeIn = true;
		
		_audioSource.volume = 0;
		_audioSource.Play();
	}
	
	public void PlayVoice(AudioClip clip, float masterVolume)
	{
		_audioSource.clip = clip;
		_masterVolume = masterVolume;
		
		_audioSource.loop = false;
		
		_audioSource.Play();
	}
	
	public void Stop()
	{
		_isFadeOut = true;
	}
	
	public void setMasterVolume(float masterVolume)
	{
		_masterVolume = masterVolume;
	}
	
	public bool IsPlaying()
	{
		return _audioSource.isPlaying;
	}

	#endregion
}
