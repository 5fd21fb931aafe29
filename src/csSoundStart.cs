/*
 * Plays an AudioSource once after a delay, at the volume stored in the game settings' Se value.
 * Start prefers an AudioSource on the same object over the one set in the inspector, then either
 * starts the delay itself when isAutoStart is set or waits for a StartSound call.
 */
using UnityEngine;
using System.Collections;

public class csSoundStart : MonoBehaviour
{
    enum AniType
    {
        Start,
    }

    [SerializeField]
    AniType type;
    [SerializeField]
    float delay;
    [SerializeField]
    float duration;
    [SerializeField]
    float keepTime;
    [SerializeField]
    float keepTimeOff;

    [SerializeField]
    float moveOffsetY;
    Rect recSize;

    float startAlpha;
    [SerializeField]
    float targetAlpha;
    [SerializeField]
    bool isAutoStart;

    [SerializeField]
    AudioSource source; //  플레이  할경우 소리

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() != null)
        {
            source = gameObject.GetComponent<AudioSource>();
        }

        // The volume is read only here, so a later change to Se does not reach this source.
        source.volume = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>().GameInfo.Se;

        if (isAutoStart == true)
        {


            switch (type)
            {
                case AniType.Start:
                    StartSound();
                    break;
            }
        }
    }

    public void StartSound()
    {
        StartCoroutine("delaySound");
    }

    IEnumerator delaySound()
    {
        yield return new WaitForSeconds(delay);

        Sound();
    }

    void Sound()
    {
        if (source != null)
        {
            source.Play();
        }
    }
}
