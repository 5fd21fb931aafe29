/*
 * Runs a fan menu around _standardObject. Start places the items on an arc of radius _distance and
 * hides them. When the menu is closed, OnClick shows the items and scales objCircleBG up, and that
 * tween calls OnAnimationIn when it ends; when the menu is open, OnClick calls OnAnimationOut at
 * once. Both set isAnimation, so Update moves _offsetMouseRadian each frame and SetPosition
 * redraws the items until the offset reaches -π/2 (open) or 0 (closed). Closing ends with a
 * scale-down whose callback, OnAnimationDone, hides the items.
 */
using UnityEngine;
using System.Collections.Generic;

public class csButtonManager : MonoBehaviour {


    public delegate void evClickCircleButton(string param);
    public event evClickCircleButton evClickButton;

    [SerializeField]
    private GameObject _standardObject;
    [SerializeField]
    private List<GameObject> _itemList;

    [SerializeField]
    private GameObject objCircleBG;

    bool _isDragging = false;
    float _prevMouseRadian = 0.0f;
    float _lastMouseRadian = 0.0f;
    float _offsetMouseRadian = 0.0f;

    bool _isMenuOn = false;
    bool _isMoving = false;

    [SerializeField]
    private float _distance = 0.05f;
    [SerializeField]
    int nButtonCount = 0;

    [SerializeField]
    float duration = 0.2f;

    Vector3 vecPos;
    GameObject objPanel;
    float[] fPosition;

    // Use this for initialization
    void Start()
    {
        _isMenuOn = false;
        float minimalStep = -Mathf.PI;
        // nButtonCount must be above zero, or these divisions give infinite angles. Angle 0 is
        // straight up (x uses Sin, y uses Cos), and larger angles turn clockwise; items sit π/(2n)
        // apart from π/(4n), so n = 4 gives π/16, 3π/16, 5π/16 and 7π/16.
        float angleSingle = minimalStep / (nButtonCount * 2);
        float sectorAngle = Mathf.PI / (nButtonCount * 4);
        int count = 0;
        foreach (GameObject item in _itemList)
        {
            float pointX = Mathf.Sin(sectorAngle);
            float pointY = Mathf.Cos(sectorAngle);
            Vector3 vec = item.transform.position;
            pointX *= _distance;
            pointY *= _distance;
            vec.x = pointX + _standardObject.transform.position.x;
            vec.y = pointY + _standardObject.transform.position.y;
            item.transform.position = new Vector3(vec.x, vec.y, item.transform.localPosition.z);
            sectorAngle -= angleSingle;
            item.SetActive(false);
            count++;
        }

        objPanel = GameObject.FindGameObjectWithTag("MainPanel");
    }

    float getRadian(float x1, float y1, float x2, float y2)
    {
        float offX = x2 - x1;
        float offY = y2 - y1;
        return Mathf.Atan2(offY, offX);
    }

    float fMoveOffset;
    float fPrevMove;
    bool isAnimation;
    Vector2 lastMousePos;
    float fSpeed = 1.5f;
    void Update()
    {
        if (isAnimation)
        {
            // After the first frame, fMoveOffset changes by fPrevMove * fSpeed = ±0.075 each
            // frame, and _offsetMouseRadian changes by the same amount. That is -0.075 per frame
            // when opening and +0.075 when closing, so a sweep across π/2 takes about 21 frames.
            fMoveOffset += fPrevMove * fSpeed;

            float newMouseRadian = _lastMouseRadian - fMoveOffset;
            _offsetMouseRadian -= newMouseRadian - _prevMouseRadian;
            if (newMouseRadian < 0)
            {
                newMouseRadian = 2 * Mathf.PI + newMouseRadian;
            }

            SetPosition(newMouseRadian);
        }
    }

    void OnPress(bool b)
    {

    }

    void OnSelect(bool isSelected)
    {

    }

    void OnDrag(Vector2 delta)
    {
    }

    void switchMenuOn()
    {
        _isMenuOn = true;
        _isMoving = false;
    }

    void switchMenuOff()
    {
        _isMenuOn = false;
        _isMoving = false;
        isAnimation = false;
    }

    void OnAnimationIn()
    {
        _isMoving = false;
        isAnimation = true;
        _offsetMouseRadian = 0.0f;
        // Opening starts from a zero offset and sweeps down toward -π/2; the sign of fPrevMove
        // sets the direction.
        _lastMouseRadian = Mathf.PI / (nButtonCount * 4);
        fMoveOffset = -0.05f;
        fPrevMove = -0.05f;
    }

    void OnAnimationOut()
    {
        _isMoving = false;
        isAnimation = true;
        _offsetMouseRadian = 0.0f;
        _lastMouseRadian = -Mathf.PI/2 +(nButtonCount * 4);
        fMoveOffset = 0.05f;
        fPrevMove = 0.05f;
    }

    void OnAnimationDone()
    {
        _isMenuOn = false;
        foreach (GameObject item in _itemList)
        {
            item.SetActive(false);
        }
    }

    void OnClick()
    {
        if (_isMoving)
            return;
        
        _isMoving = true;

        if (_isMenuOn == false)
        {
            // The background scales to 290 (145 * 2). The sweep begins only when that tween calls
            // OnAnimationIn, and until then _isMoving makes further clicks return early.
            iTweenManager.ScaleTo(145 * 2, 145 * 2, duration, objCircleBG, "OnAnimationIn", gameObject);
            foreach (GameObject item in _itemList)
            {
                item.SetActive(true);
            }
            
        }
        else if (_isMenuOn == true)
        {
            OnAnimationOut();
        }
    }

    void OnClickCircleButton(string param)
    {
        // evClickButton needs a subscriber before any button calls this; with none, the event is
        // null and the call throws.
        evClickButton(param);
    }

    void OnVisit()
    {
        csGameManager gameManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        gameManager.MoveScene(csGameManager.SceneState.FRIEND_ROOM, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)1, (byte)0));
    }

    public void OnPresentBox()
    {
        csGameManager gameManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        csSceneSwapData swapData = new csSceneSwapData();
        swapData.PrevScene = csGameManager.SceneState.MYROOM;
        swapData.ScenePrevInitType = (byte)0;
        gameManager.MoveScene(csGameManager.SceneState.MAILBOX, swapData);
    }

    void SetPosition(float newRadian)
    {
        float minimalStep = -Mathf.PI;
        float angleSingle = minimalStep / (nButtonCount*2);
        float sectorAngle = Mathf.PI / (nButtonCount * 4);

        // The offset is held within [-π/2, 0]. Reaching 0 while open ends the close sweep and
        // scales objCircleBG back to 140, with OnAnimationDone as the callback. Passing -π/2 while
        // closed ends the open sweep and marks the menu open.
        if (_offsetMouseRadian > 0)
        {
            _offsetMouseRadian = 0;
            if (_isMenuOn == true)
            {
                isAnimation = false;
                iTweenManager.ScaleTo(140, 140, duration, objCircleBG, "OnAnimationDone", gameObject);
            }
        }
        else if (_offsetMouseRadian < -Mathf.PI / 2)
        {
            _offsetMouseRadian = -Mathf.PI / 2;
            if (_isMenuOn == false)
            {
                isAnimation = false;
                _isMenuOn = true;
            }
        }
        // Every item shifts by the same offset: at -π/2 with n = 4 the fan runs from -7π/16 to
        // -π/16, a quarter turn anticlockwise from the layout Start uses, which an offset of 0
        // reproduces.
        sectorAngle += _offsetMouseRadian;
        foreach (GameObject item in _itemList)
        {
            item.transform.position = _standardObject.transform.position;
            float pointX = Mathf.Sin(sectorAngle);
            float pointY = Mathf.Cos(sectorAngle);
            Vector3 vec = item.transform.position;
            pointX *= _distance;
            pointY *= _distance;
            // Here the centre is _standardObject, as in Start.
            vec.x = pointX + _standardObject.transform.position.x;
            vec.y = pointY + _standardObject.transform.position.y;
            item.transform.position = vec;
            
            sectorAngle -= angleSingle;
        }
        
        _prevMouseRadian = newRadian;
    }
}
