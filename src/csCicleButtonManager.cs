/*
 * Fans _itemList out from _standardObject on one click and gathers it back on the next. Opening
 * sends each item with iTween to a point on a circle of radius _distance while spinning it one
 * full turn; closing moves every item back to the centre with the reverse spin. Only the last
 * item's tween carries a completion callback, switchMenuOn or switchMenuOff, which flips _isMenuOn
 * and clears _isMoving, so clicks made during a tween are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class csCicleButtonManager : MonoBehaviour {

    public delegate void evClickCircleButton(string param);
    public event evClickCircleButton evClickButton;

    [SerializeField]
    private GameObject _standardObject;
    [SerializeField]
    private List<GameObject> _itemList;

    [SerializeField]
    private float _distance = 0.05f;
    [SerializeField]
    int nButtonCount = 0;

    bool _isMenuOn = false;
    float pos;
    bool _isMoving = false;

    [SerializeField]
    float duration = 0.2f;

    [SerializeField]
    //1 - Left, 2 - Right
    Type _type;

    private enum Type
    {
        None = 0,
        Left = 1,
        Right = 2
    }

	// Use this for initialization
	void Start () {
        _isMenuOn = false;
        if (_type == Type.Left)
        {
            // pos is a fraction of π added to the start angle: -1/2 turns the fan a quarter turn
            // so it starts at the left. Right, and None through the default, keep 0.
            pos = -(1.0f / 2.0f);
        }
        else if(_type == Type.Right)
        {
            pos = 0.0f;
        }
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
    }
	
	void OnClick () 
    {
        if (_isMoving)
            return;

        _isMoving = true;
        if (_isMenuOn == false)
        {

            float minimalStep = -Mathf.PI;
            // nButtonCount must be above zero. Angle 0 is straight up and larger angles turn
            // clockwise; items sit π/(1.2n) apart, starting π/(4n) before π*pos, so n = 4 on the
            // right gives -π/16 plus steps of 5π/24, which spans 5π/8 over four items.
            float angleSingle = minimalStep / (nButtonCount * 1.2f);
            float sectorAngle = Mathf.PI * pos - (Mathf.PI / (nButtonCount * 4));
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
                // With an empty _itemList no callback is registered, so _isMoving stays true and
                // later clicks are ignored.
                if (_itemList.Count == count + 1)
                {
                    iTween.MoveTo(item, iTween.Hash("x", vec.x, "y", vec.y,
                        "time", duration, "easetype", "linear", "oncomplete", "switchMenuOn", "oncompletetarget", this.gameObject));
                    iTween.RotateAdd(item, iTween.Hash("z", 360f, "time", duration, "easetype", "linear")); 
                }
                else
                {
                    iTween.MoveTo(item, iTween.Hash("x", vec.x, "y", vec.y,
                        "time", duration, "easetype", "linear"));
                    iTween.RotateAdd(item, iTween.Hash("z", 360f, "time", duration, "easetype", "linear"));
                }
                sectorAngle -= angleSingle;
                count++;
            }
        }
        else if (_isMenuOn == true)
        {
            
            int count = 0;
            foreach (GameObject item in _itemList)
            {
                if (_itemList.Count == count + 1)
                {
                    iTween.MoveTo(item, iTween.Hash("x", _standardObject.transform.position.x, "y", _standardObject.transform.position.y,
                        "time", duration, "easetype", "linear", "oncomplete", "switchMenuOff", "oncompletetarget", this.gameObject));
                    iTween.RotateAdd(item, iTween.Hash("z", -360f, "time", duration, "easetype", "linear")); 
                }
                else
                {
                    iTween.MoveTo(item, iTween.Hash("x", _standardObject.transform.position.x, "y", _standardObject.transform.position.y,
                        "time", duration, "easetype", "linear"));
                    iTween.RotateAdd(item, iTween.Hash("z", -360f, "time", duration, "easetype", "linear")); 
                }

                count++;
            }

        }
	}

    void OnClickCircleButton(string param)
    {
        // This throws if evClickButton has no subscriber, because the event is then null.
        evClickButton(param);
    }
}
