/*
 * Turns a UISlider into an on/off switch: the thumb rests at _maxValue when on and at _minValue
 * when off, and on release it snaps to the nearer side.
 */
using UnityEngine;

public class csUISliderButton : MonoBehaviour
{
    [SerializeField]
    GameObject _target;
    [SerializeField]
    string _strFunc;

    UISlider slider;

    [SerializeField]
    float _minValue = 0.15f;
    [SerializeField]
    float _maxValue = 0.85f;

    bool isOn = false;

    public bool IsOn
    {
        set
        {
            isOn = value;

            // The setter may run before Start, so it fetches the slider itself.
            if (slider == null)
            {
                slider = gameObject.GetComponent<UISlider>();
            }

            if (isOn == true)
            {
                slider.sliderValue = _maxValue;
            }
            else
            {
                slider.sliderValue = _minValue;
            }

        }

        get
        {
            return isOn;
        }
    }

    void Start()
    {
        if (slider == null)
        {
            slider = gameObject.GetComponent<UISlider>();
        }

        if (isOn == true)
        {
            slider.sliderValue = _maxValue;
        }
        else
        {
            slider.sliderValue = _minValue;
        }
    }

    void OnReleaseThumb()
    {
        // Only a change of state sends _strFunc to _target with the new bool; for example, a
        // switch that is on and released at 0.3 turns off, moves the thumb to 0.15 and sends
        // false, while one that is already off and released at 0.3 just snaps back.
        if (slider.sliderValue < 0.5f)
        {
            if (isOn == true)
            {
                IsOn = false;
                _target.SendMessage(_strFunc, isOn, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                slider.sliderValue = _minValue;
            }
        }
        else if (slider.sliderValue >= 0.5f)
        {
            if (isOn == false)
            {
                IsOn = true;
                _target.SendMessage(_strFunc, isOn, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                slider.sliderValue = _maxValue;
            }
        }
    }
}
