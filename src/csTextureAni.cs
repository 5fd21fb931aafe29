/*
 * Shows a texture on a UITexture, either cycling through _max numbered frames or switching once to
 * a single image after a delay. Awake loads the images into _texDic, either at once through
 * ResourcesLoadFromLocal.Load when C.IsLoadResource is true, or through one ResourcesLoadFromLocal
 * component per image whose callback evFinished adds each result. Both start methods refuse to run
 * until _texDic holds exactly _max entries, and the frame loop is driven by an iTween value tween
 * that calls ChangeValue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class csTextureAni : MonoBehaviour
{
    enum AniType
    {
        TextureAnimation,
        TextureChanger,
    }

    [SerializeField]
    AniType _type;
    [SerializeField]
    float _delay;
    [SerializeField]
    float _duration;
    [SerializeField]
    float _playTime;

    [SerializeField]
    string[] _textNameRandom;
    [SerializeField]
    string _path = string.Empty;
    [SerializeField]
    string _texName = string.Empty;
    [SerializeField]
    int _max;
    [SerializeField]
    bool isAutoStart;

    float _time;
    Dictionary<string, Texture> _texDic = new Dictionary<string, Texture>();
    [SerializeField]
    UITexture _texture;

    void Awake()
    {
        if (this.gameObject.GetComponent<UITexture>() != null)
        {
            _texture = this.gameObject.GetComponent<UITexture>();
        }

        string strName = _texName;

        // A non-empty _textNameRandom replaces _texName with one of its entries, and evFinished
        // and ChangeValue build their keys from that chosen name.
        if (_textNameRandom != null && _textNameRandom.Length > 0)
        {
            int rand = UnityEngine.Random.Range(0, _textNameRandom.Length);
            strName = _textNameRandom[rand];
            _texName = strName;
        }

        // 애니메이션일경우 max만큼 TEXTURE 로딩
        switch (_type)
        {
            case AniType.TextureAnimation:
                if (C.IsLoadResource == true)
                {
                    for (int i = 0; i < _max; ++i)
                    {
                        // Keys and paths are the name plus the index, so the name fire with _max 3
                        // loads fire0, fire1 and fire2.
                        _texDic.Add(strName + i.ToString(), ResourcesLoadFromLocal.Load(_path + strName + i.ToString()) as Texture);
                    }

                    if (isAutoStart == true)
                    {
                        StartAnimation();
                    }
                }
                else
                {
                    {
                        for (int i = 0; i < _max; ++i)
                        {
                            ResourcesLoadFromLocal newOne = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
                            // On this path the animation is started from evFinished once every
                            // frame has arrived, whether or not isAutoStart is set.
                            newOne.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(_path), strName + i.ToString(), i, new ResourcesLoadFromLocal.FinishIndexImageLoad(this.evFinished));
                        }
                    }
                }
                break;

            case AniType.TextureChanger:

                if (C.IsLoadResource == true)
                {
                    // Only one entry is ever stored for a changer, so StartChange runs only when
                    // _max is 1.
                    _texDic.Add(strName, ResourcesLoadFromLocal.Load(_path + strName) as Texture);

                    if (isAutoStart == true)
                    {
                        StartChange();
                    }
                }
                else
                {
                    {
                        ResourcesLoadFromLocal newOne = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
                        newOne.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(_path), strName,
                        0, new ResourcesLoadFromLocal.FinishIndexImageLoad(this.evFinished));
                    }
                }

                break;
        }
    }

    void Start()
    {
        return;
    }

    void evFinished(int index, Texture2D tex)
    {
        // 로딩된  TEXTURE 를 리스트에 추가함.
        switch (_type)
        {
            case AniType.TextureAnimation:
                // Dictionary.Add throws on a key that is already present, so each index may be
                // reported only once.
                _texDic.Add(_texName + index.ToString(), tex);
                break;

            case AniType.TextureChanger:
                _texDic.Add(_texName, tex);
                break;
        }

        if (_texDic.Count == _max)
        {
            switch (_type)
            {
                case AniType.TextureAnimation:
                    StartAnimation();
                    break;
                case AniType.TextureChanger:
                    StartChange();
                    break;
            }
        }
    }


    void ChangeValue(float v)
    {
        // The tween runs v from 0 to _max, so its last update gives _max itself; with _max 4, v
        // 3.7 shows frame 3 and v 4 is clamped to frame 3.
        int currentIndex = Mathf.FloorToInt(v);
        if (currentIndex >= _max)
        {
            currentIndex = _max - 1;
        }
        _texture.mainTexture = _texDic[_texName + currentIndex.ToString()];

        // Since _time is the start time plus _delay, this measures the time since StartAnimation,
        // so the loop stops once _playTime seconds have passed.
        if (Time.time + _delay - _time >= _playTime)
        {

            iTween.Stop(this.gameObject);
        }
    }

    public bool StartAnimation()
    {
        if (_texDic.Count != _max)
        {
            return false;
        }
        _time = Time.time + _delay;
        // Shows frame 0 at once instead of waiting for the first tween update.
        ChangeValue(0);

        StartTexture();
        return true;
    }

    void StartTexture()
    {
        iTweenManager.PlayWithHashTable(0, _max, _duration, _delay,
                                "ChangeValue", "linear", iTween.LoopType.loop, this.gameObject);
    }

    public bool StartChange()
    {
        if (_texDic.Count != _max)
        {
            return false;
        }
        StartCoroutine("delayChange");

        return true;
    }

    IEnumerator delayChange()
    {
        yield return new WaitForSeconds(_delay);

        changeTex();
    }

    void changeTex()
    {
        _texture.mainTexture = _texDic[_texName];
    }
}
