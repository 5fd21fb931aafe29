using UnityEngine;

/**
 * 
 * @class
 * @brief 스토리 씬 bgm관리 및 보이스 관리 클래트
 */
public class csStoryBgmManager : MonoBehaviour {
	
    private csGameManager _gm = null;
	
    #region MonoBehaviour
    private void Start()
    {
        _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
    }
    #endregion

    #region public func
	/*!
	 * @brief bgm을 Resource폴더에서 로드하여 재생시킨다. 
	 * @param file_name Resource폴더를 기준으로 경로를 입력한다.
	 */    
	public void playBGM(string file_name)
	{
		if(_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }
		
		// Paths are relative to Sound inside Resources; "bgm1" loads "Sound/bgm1".
		_gm.SoundManager.playBGM("Sound/"+ file_name);
	}
	/*!
	 * @brief 효과음을 재생한다. Resource폴더에서 로드하여 재생시킨다. 
	 * @param file_name Resource폴더를 기준으로 경로를 입력한다.
	 */    
	public void playSE(string file_name)
	{
		// An empty or null name is skipped, so rows without sound effects need no check.
		if(string.IsNullOrEmpty(file_name))
            return;
		
		if(_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }
		
		_gm.SoundManager.play("Sound/"+ file_name);
	}

    /*!
     * @brief audioclip을 이용하여 사운드를 재생한다.
     */   
    public void playVoice(AudioClip clip)
    {
        if (clip == null)
            return;
                
        if (_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }

        _gm.SoundManager.PlayVoice(clip);
    }

    /*!
     * @brief 바이브레이션을 재생한다.
     */ 
    public void playVib()
    {
        if(_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }

        _gm.SoundManager.playVib();
    }
    
     /*!
     * @brief 효과음을 정지시킨다.
     */   
    public void stopSE()
    {
        if(_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }
		
		_gm.SoundManager.StopSE();
    }

    /*!
     * @brief 보이스붙은 사운드를 정지시킨다.
     */   
    public void stopVoice()
    {
        if (_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }

        _gm.SoundManager.StopVoice();
    }

    /*!
     * @brief 보이스가 재생중인지 체크한다.
     * @return true/false
     */   
    public bool IsVoicePlaying()
    {
        if (_gm == null)
        {
            _gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        }

        // No voice object yet counts as not playing.
        if (_gm.SoundManager.ObjVoice == null)
        {
            return false;
        }

        return _gm.SoundManager.ObjVoice.IsPlaying();
    }
	#endregion
}
