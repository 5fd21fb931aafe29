/*
 * Settings popup for sound volumes and story playback speed. Awake loads the three sliders from
 * stored values, and Start loads the speed and highlights its button. Each slider change is saved
 * at once, the speed buttons pass fixed values to setSpeed, and OnClose saves everything before
 * closing and raising evClose.
 */
using UnityEngine;

public class csStorySettingPop : csPopupComponentBase
{
    [SerializeField] private csActiveButtonMessage _objSpeedSlow;
    [SerializeField] private csActiveButtonMessage _objSpeedNormal;
    [SerializeField] private csActiveButtonMessage _objSpeedFast;
    [SerializeField] private UISlider _sliderBGM;
    [SerializeField] private UISlider _sliderSE;
    [SerializeField] private UISlider _sliderVoice;
    /// <summary>
    /// Holds a speed value, not a flag: 0, 0.5 or 1 from the buttons, or whatever PlaySpeed held at
    /// Start.
    /// </summary>
    private float _isFastest = 0f;
    private bool _isAutoPlay = false;

    public delegate void OnClick();
    public event OnClick evClose;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Story/StorySettingPop";

        GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (prefab == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        prefab.transform.parent = parent.transform;
        prefab.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(prefab.transform, -300);
        return (prefab);
    }

    /// <summary>
    /// The sliders are filled in Awake, ahead of Start.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _sliderBGM.sliderValue = GM.GameInfo.Bgm;
        _sliderSE.sliderValue = GM.GameInfo.Se;
        _sliderVoice.sliderValue = GM.GameInfo.Voice;
    }

    protected override void Start()
    {
        base.Start();
        _isFastest = GM.GameInfo.PlaySpeed;
        _isAutoPlay = GM.GameInfo.AutoPlay;
        setSpeed(_isFastest);
    }

    /// <summary>
    /// Each volume callback saves its new value along with the other two stored ones; only the BGM
    /// change also notifies the sound manager.
    /// </summary>
    void OnSliderChangeBGM(float v)
	{
		GM.SoundManager.changedVolume();
        GM.SaveSettingData(v, GM.GameInfo.Se, GM.GameInfo.Voice);
	}
	void OnSliderChangeSE(float v)
    {
        GM.SaveSettingData(GM.GameInfo.Bgm, v, GM.GameInfo.Voice);
	}
	void OnSliderChangeVoice(float v)
    {
        GM.SaveSettingData(GM.GameInfo.Bgm, GM.GameInfo.Se, v);
	}

    void OnSpeedSlow()
    {
        MyDebug.Log("OnSpeedSlow");
        setSpeed(0f);
    }

    void OnSpeedNormal()
    {
        MyDebug.Log("OnSpeedNormal");
        setSpeed(0.5f);
    }

    void OnSpeedFast()
    {
        MyDebug.Log("OnSpeedFast");
        setSpeed(1f);
    }

    void OnClose()
    {
        GM.SaveSettingData(GM.GameInfo.Bgm, GM.GameInfo.Se, GM.GameInfo.Voice);
        // The speed is written to storage only here; setSpeed changes GameInfo in memory alone.
        GM.SaveStorySettingData(GM.GameInfo.Vibe, _isFastest);

        OnBack();

        if (evClose != null)
        {
            evClose();
        }
    }

    /// <summary>
    /// Uses exact float comparison, so only 0, 0.5 and 1 light a button; a stored 0.3 leaves all
    /// three inactive.
    /// </summary>
    private void setSpeed(float speed)
    {
        MyDebug.Log("setSpeed : " + speed);
        _isFastest = speed;
        GM.GameInfo.PlaySpeed = speed;
        _objSpeedFast.IsActiveMode = (speed == 1f);
        _objSpeedNormal.IsActiveMode = (speed == 0.5f);
        _objSpeedSlow.IsActiveMode = (speed == 0f);
    }
}
