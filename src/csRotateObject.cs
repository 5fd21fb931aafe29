/*
 * Rotates the object around Z through iTweenManager.RotateAddZ with a linear ease, started from
 * Start when isAutoStart is set or by calling StartAnimationRotateZ.
 */
using UnityEngine;

public class csRotateObject : MonoBehaviour
{
    enum AniType
    {
        RotateZ,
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
    float rotateOffsetZ;

    Rect recSize;
    float startAlpha;
    [SerializeField]
    bool isAutoStart;

    UISprite sprite;
    UITexture tex;
    UIPanel panel;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        sprite = gameObject.GetComponent<UISprite>();
        tex = gameObject.GetComponent<UITexture>();
        panel = gameObject.GetComponent<UIPanel>();

        if (isAutoStart == true)
        {


            switch (type)
            {
                case AniType.RotateZ:
                    StartAnimationRotateZ();
                    break;
            }
        }
    }
    
    public void StartAnimationRotateZ()
    {
        StartRotateZ();
    }

    void StartRotateZ()
    {
        // Passes rotateOffsetZ, duration and delay as they are set in the inspector, and names no
        // finish function, so nothing is chained after the rotation.
        iTweenManager.RotateAddZ(rotateOffsetZ, duration, delay, gameObject, "linear");
    }
}
