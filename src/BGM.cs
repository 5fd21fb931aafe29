/*
 * Plays one looping background track on the "BGM" AudioSource, loading clips from Resources under
 * "BGM/" and fading the volume with iTween. Start_BGM runs as a coroutine. When nothing is playing
 * it fades in a new clip; when a different track is current it stores the request and calls
 * Stop_BGM. The fade-out callback stops the source at zero and restarts Start_BGM with the stored
 * name. While a fade is running, Start_BGM and Stop_BGM retry every 0.1 seconds in a fresh
 * coroutine, and Done marks FADE_DONE when iTween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BGM : SingletonMonoBehaviour<BGM> {
	
	public static BGM INST;
	public AudioSource AudioSource_BGM;
	
	private BGM_State stateBGM;
	private string currentNameOfBGM;
	private string changeNameOfBGM;
	private bool changeBGM;
	public bool boolStopCut;
	
	private enum BGM_State {
		NON,
		FADE_IN,
		FADE_OUT,
		FADE_DONE,
	}
	
	protected override void Awake() {
		base.Awake();
		
		// A second object tagged "BGM" means a copy already exists, so this one removes itself
		// before INST or the state are set.
		GameObject[] TEMP = GameObject.FindGameObjectsWithTag("BGM");
		
		if (TEMP.Length > 1) {
			Destroy(gameObject);
			return;
		}
		
		currentNameOfBGM = (string.Empty);
		
		stateBGM = BGM_State.NON;
		
		INST = this;
		
	}
	
	void Start(){
		AudioSource_BGM = GameObject.Find ("BGM").GetComponent<AudioSource> ();		
	}
	
	
	public IEnumerator Start_BGM(string BGM_filename) {
		
		// Retrying in a new coroutine lets a request wait out a running fade; this call ends once
		// the retry is scheduled.
		if (stateBGM == BGM_State.FADE_IN || stateBGM == BGM_State.FADE_OUT) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(Start_BGM(BGM_filename));
		}
		else {
			
			AudioSource_BGM = GameObject.Find ("BGM").GetComponent<AudioSource> ();		
			
			// Example: current "A" and request "B" switches tracks. Request "A", or an empty
			// current name, falls to the play branch, which does nothing while the source is
			// playing.
			if (currentNameOfBGM != BGM_filename && currentNameOfBGM != (string.Empty)) {
				// 기존 것과 다른 BGM을 전달한 경우
				changeBGM = true;
				changeNameOfBGM = BGM_filename;
				StartCoroutine(Stop_BGM());
			}
			else {
				if (AudioSource_BGM.isPlaying == false && GameObject.Find("BGM") != null) {
					stateBGM = BGM_State.FADE_IN;
					AudioClip TEMP = Resources.Load("BGM/" + BGM_filename) as AudioClip;
					AudioSource_BGM.clip = TEMP;
					if(AudioSource_BGM.isPlaying == false)
					{
 						AudioSource_BGM.mute = false;
 						AudioSource_BGM.loop = true;
    					AudioSource_BGM.Play();
						currentNameOfBGM = BGM_filename;
						// Called after Play because FaidIn_BGM only starts its tween while the
						// source is playing.
						FaidIn_BGM();
					}
				}
			}
		}
		
	}
	
	
	public IEnumerator Stop_BGM() {
		if (AudioSource_BGM.isPlaying == true) {
			// A fade-in must finish first; when the source is not playing, this returns without
			// starting any fade.
			if (stateBGM == BGM_State.FADE_DONE || stateBGM == BGM_State.NON) {
				stateBGM = BGM_State.FADE_OUT;
            	FaidOut_BGM();
			}
			else {
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(Stop_BGM());
			}
		}
	}

	// BGM 연주시 탭으로 넘어가면서 끊지 않고 연속적으로 연주 + 컷신
	public void PlayBGM_Cut(string BGM_filename) {
		if (AudioSource_BGM.isPlaying == false && GameObject.Find("BGM") != null) {
			AudioClip TEMP = Resources.Load("BGM/" + BGM_filename) as AudioClip;
			AudioSource_BGM.clip = TEMP;
			if(AudioSource_BGM.isPlaying == false) {
 				AudioSource_BGM.mute = false;
 				AudioSource_BGM.loop = true;
				// Same target volume as the fade-in, set at once: with no saved setting, 0.5 × 0.5
				// = 0.25.
				AudioSource_BGM.volume = 0.5f * PlayerPrefs.GetFloat("SETTING_BGM",0.5f);
    			AudioSource_BGM.Play();
				currentNameOfBGM = BGM_filename;
			}
		}
	}
	public void StopBGM_Cut() {
		if (AudioSource_BGM.isPlaying == true) {
			AudioSource_BGM.mute = true;
    		AudioSource_BGM.Stop();
			// Clearing the name lets the next Start_BGM take the direct play branch instead of a
			// fade-out switch.
			currentNameOfBGM = string.Empty;
		}
	}
	
	
	public void FaidIn_BGM() {
		if (AudioSource_BGM.isPlaying == true) {
			Hashtable args = new Hashtable();
			args.Add("from", 0f);
			args.Add("to", 0.5f * PlayerPrefs.GetFloat("SETTING_BGM",0.5f));
			args.Add("time", 1f);
			args.Add("onupdate", "updateValueto_MuteIn");
			args.Add("easetype", "linear");
			args.Add("oncomplete", "Done");
			args.Add("oncompletetarget", gameObject);
			iTween.ValueTo(gameObject, args);
		}
	}
	
	
	public void FaidOut_BGM() {
		Debug.Log("FaidOut_BGM");
		if (AudioSource_BGM.isPlaying == true) {
			Hashtable args = new Hashtable();
			args.Add("from", 0.5f * PlayerPrefs.GetFloat("SETTING_BGM",0.5f));
			args.Add("to", 0f);
			args.Add("time", 1f);
			args.Add("onupdate", "updateValueto_MuteOut");
			args.Add("easetype", "linear");
			args.Add("oncomplete", "Done");
			args.Add("oncompletetarget", gameObject);
			iTween.ValueTo(gameObject, args);
		}
	}
	
	
	private void updateValueto_MuteIn(float theValue) {
		AudioSource_BGM.volume = theValue;
		// BGM 페이드인의 볼륨값과 NGUITools 에 들어가는 배율 싱크 맞춤
		NGUITools.soundVolume = theValue * 2.0f;
	}
	
	
	private void updateValueto_MuteOut(float theValue) {
		AudioSource_BGM.volume = theValue;
		// Only an exactly zero value stops the source.
		if (theValue == 0) {
			AudioSource_BGM.mute = true;
    		AudioSource_BGM.Stop();
			currentNameOfBGM = string.Empty;
			
			if (changeBGM) {
				changeBGM = false;
				// FADE_DONE and the matching name let the restarted Start_BGM pass both its fade
				// check and its name comparison, so it plays changeNameOfBGM instead of switching
				// again.
				stateBGM = BGM_State.FADE_DONE;
				currentNameOfBGM = changeNameOfBGM;
				StartCoroutine(Start_BGM(changeNameOfBGM));
			}
		}
	}
	
	
	private void Done() {
        stateBGM = BGM_State.FADE_DONE;
	}

	#region PlayBGM_Cut - 추가적인 BGM 관련 함수들
	/// \param	none
	/// \return <code>true</code>	BGM is playing.
	/// \return <code>false</code>	BGM is not playing.
	/// \remark Returns BGM playing state.
	public bool isPlaying_BGM()
	{
		return AudioSource_BGM.isPlaying;
	}

	/// \param	none
	/// \return void
	public void Resume_BGM() {
		if( !AudioSource_BGM.isPlaying ) {
			AudioSource_BGM.Play();
		}
	}

	#endregion
}
