/*
 * Scales a foreground sprite's X to show a value as a share of a maximum read from the user's
 * ThrillMax.
 */
using UnityEngine;

public class csProgressBar : MonoBehaviour {

    [SerializeField]    UISprite spriteForeground;
    [SerializeField]    float fMaxSize;

    float _valueMax = 100f;
    float _value = 0.1f;

    void Start()
    {
        csGameManager gameManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        // float.Parse throws if ThrillMax is not a number, and until Start runs the maximum stays
        // at 100.
        _valueMax = float.Parse(gameManager.GameInfo.UserInfo.ThrillMax);
    }

    public float Value
    {
        set
        {
            _value = value;
            if (_value > _valueMax)
            {
                _value = _valueMax;
            }
            else if (_value < 0)
            {
                _value = 0;
            }

            float size = fMaxSize * (_value / _valueMax);

            // After clamping to 0..max, any width below 1, zero included, is raised to 1: with
            // fMaxSize 300 and max 100, value 50 gives 150 and value 0 gives 1.
            if( 1f > size && size > -1f )
            {
                size = 1;
            }

            spriteForeground.transform.localScale = new Vector3(size, spriteForeground.transform.localScale.y, spriteForeground.transform.localScale.z);
        }
    }
    
    public float ValueMax
    {
        set
        {
            _valueMax = value;
        }

        get
        {
            return _valueMax;
        }
    }
}
