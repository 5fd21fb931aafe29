/*
 * Tweens the object by fixed offsets along X, Y or both through iTweenManager, and can bounce it
 * up and down without end by having each finished leg start the opposite one. Every target is
 * computed from the object's world position at the moment a start method runs, so calling one
 * again mid-move adds the offset to wherever the object is then. Start picks the animation from
 * type when isAutoStart is set, and Update can pin the local X to fFixX every frame.
 */
using UnityEngine;

public class csMoveObject : MonoBehaviour
{
    enum AniType
    {
        MoveX,          //좌우 움직이는 애니
        MoveY,      //상하 움직이는 애니
        MoveXY,
        MoveLoopY ,
        MoveDelayLoopY,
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
    float moveOffsetX;
    [SerializeField]
    float moveOffsetY;

    Rect recSize;
    float startAlpha;
    [SerializeField]
    bool isAutoStart;

    [SerializeField]
    bool isFixXPositionMode = false;
    [SerializeField]
    float fFixX;

    UISprite sprite;
    UITexture tex;
    UIPanel panel;

    float targetX;
    float originX;
    float targetY;
    float originY;

    [SerializeField]
    int MaxCount;
    int count;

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
                case AniType.MoveX:
                    StartAnimationMoveX();
                    break;
                case AniType.MoveY:
                    StartAnimationMoveY();
                    break;
                case AniType.MoveXY:
                    StartAnimationMoveXY();
                    break;
                case AniType.MoveLoopY:
                    StartAnimationScaleLoopY();
                    break;
            }
        }
    }

    void Update()
    {
        // This runs every frame, so while isFixXPositionMode is on, any horizontal tween is
        // overwritten each frame and only Y and Z movement shows.
        if (isFixXPositionMode == true)
        {
            transform.localPosition = new Vector3(fFixX, transform.localPosition.y, transform.localPosition.z);
        }
    }

    public void StartAnimationMoveX()
    {
        targetX = gameObject.transform.position.x + moveOffsetX;
        StartMoveX();
    }

    void StartMoveX()
    {
        iTweenManager.MoveToX(gameObject.transform.position.x + moveOffsetX, duration, delay, gameObject, "linear", string.Empty, gameObject);
    }

    public void StartAnimationMoveY()
    {
        targetY = gameObject.transform.position.y + moveOffsetY;
        StartMoveY();
    }

    void StartMoveY()
    {
        iTweenManager.MoveToY(targetY, duration, delay, gameObject, "linear", string.Empty, gameObject );
    }

    public void StartAnimationMoveXY()
    {
        targetX = gameObject.transform.position.x + moveOffsetX;
        targetY = gameObject.transform.position.y + moveOffsetY;

        StartMoveXY();
    }

    void StartMoveXY()
    {
        iTweenManager.MoveToXY(targetX, targetY, duration, delay , gameObject, "linear", string.Empty, gameObject);
    }

    public void StartAnimationScaleLoopY()
    {
        targetY = gameObject.transform.position.y + moveOffsetY;
        originY = gameObject.transform.position.y;

        StartMoveLoopY();
    }

    void StartMoveLoopY()
    {
        // The first leg waits delay and moves up by moveOffsetY, then names MoveLoopY01 as its
        // finish function, which begins the back-and-forth chain.
        iTweenManager.MoveToY(gameObject.transform.position.y + moveOffsetY, duration, delay, gameObject, "linear", "MoveLoopY01", gameObject);
    }

    /// <summary>
    /// Each leg moves by the offset from where the object stands when it is called, not back to
    /// originY, and waits keepTime instead of delay, so with offset 20 from y 100 the object goes
    /// to 120, then 100, then 120, and so on.
    /// </summary>
    void MoveLoopY01()
    {

        string strFinishFunc = string.Empty;

        strFinishFunc = "MoveLoopY02";

        iTweenManager.MoveToY(gameObject.transform.position.y - moveOffsetY, duration, keepTime, gameObject, "linear", strFinishFunc, gameObject);

    }

    void MoveLoopY02()
    {
        iTweenManager.MoveToY(gameObject.transform.position.y + moveOffsetY, duration, keepTime, gameObject, "linear", "MoveLoopY01", gameObject);
    }
}
