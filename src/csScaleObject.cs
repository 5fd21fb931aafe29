/*
 * Scales the object through iTweenManager, either once to a uniform _scale or in an endless
 * ping-pong on Y, and can cut the loop after playtime seconds. The loop path runs as coroutines:
 * DelayLoopY waits _delay and starts the tween, then StopTween waits playtime, stops every iTween
 * on the object and, if isEndReset is set, sets the scale to vec.
 */
using UnityEngine;
using System.Collections;

public class csScaleObject : MonoBehaviour
{
    enum AniType
    {
        Scale,
        ScaleX,
        ScaleY,
        ScaleLoopY,
    }

    [SerializeField]
    AniType _type;
    [SerializeField]
    float _delay;
    [SerializeField]
    float _duration;
    [SerializeField]
    float _keepTime;

    [SerializeField]
    float _scaleOrigin = 1f;
    [SerializeField]
    float _scale;

    [SerializeField]
    bool _isAutoStart;
    [SerializeField]
    float playtime;
    [SerializeField]
    bool isEndReset;
    [SerializeField]
    Vector3 vec;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        if (_isAutoStart == true)
        {
            switch (_type)
            {
                case AniType.Scale:
                    StartAnimationScale();
                    break;
                case AniType.ScaleX:
                    break;
                case AniType.ScaleY:
                    break;
                case AniType.ScaleLoopY:
                    StartAnimationScaleLoopY();
                    break;
            }
        }
    }

    IEnumerator StopTween()
    {
        yield return new WaitForSeconds(playtime);
        iTween.Stop(gameObject);

        if (isEndReset == true)
        {
            finishFunc();
        }
    }

    public void StartAnimationScale()
    {
        StartScale();
    }

    void StartScale()
    {
        iTweenManager.ScaleTo(_scale, _scale, _duration, _delay, gameObject);
    }

    public void StartAnimationScaleLoopY()
    {
        StartCoroutine("DelayLoopY");
    }

    IEnumerator DelayLoopY()
    {
        yield return new WaitForSeconds(_delay);

        StartScaleLoopY();

        // A playtime of 0 leaves the loop running; otherwise it ends _delay plus playtime seconds
        // after StartAnimationScaleLoopY, since this wait starts only after the delay.
        if (playtime != 0)
        {
            StartCoroutine("StopTween");
        }
    }

    void StartScaleLoopY()
    {
        // X stays at 1 while Y tweens toward _scale and back in a pingPong loop.
        iTweenManager.ScaleTo(1f, _scale, _duration, _keepTime, iTween.LoopType.pingPong, gameObject, string.Empty, gameObject);
    }

    void finishFunc()
    {
        iTween.ScaleTo(this.gameObject, vec, 0);
    }
}
