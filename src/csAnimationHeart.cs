/*
 * Shows a heart image on this object's UITexture, which starts at zero alpha in Awake.
 * startAnimation plays the serialized move tween. FadeIn passes _startZ to
 * csAssistFunc.RotationformSetZ, starts the csKira fade-in and the rotate tween found under
 * "HearAnimationRotate", and starts the csKira fade-out 0.9 seconds later. setTexture should run
 * before startAnimation so the right image shows.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(csKira))]
[RequireComponent(typeof(UITexture))]
public class csAnimationHeart : MonoBehaviour {

    
    private csKira _kira;
    
    private UITexture _texture;
    
    private iTweenEvent _twEventRotate;

    [SerializeField]
    private iTweenEvent _twEventMove;

    [SerializeField]
    private float _startZ;

    // Use this for initialization
    void Awake()
    {
        _kira = this.gameObject.GetComponent<csKira>();
        _texture = this.gameObject.GetComponent<UITexture>();
        
        
        _twEventRotate = iTweenEvent.GetEvent(this.gameObject, "HearAnimationRotate");

        _texture.alpha = 0.0f;
    }

    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setTexture(Texture tex)
    {
        _texture.mainTexture = tex;
    }

    public void startAnimation()
    {
        _twEventMove.Play();
    }
    

    private void FadeIn()
    {
        csAssistFunc.RotationformSetZ(this.gameObject.transform, _startZ);
        _kira.StartAnimationFadeIn();
        
        // The fade-out waits in a coroutine on this object, so disabling or destroying the object
        // within 0.9 s cancels it.
        StartCoroutine(delayFadeOut());


        _twEventRotate.Play();
    }

    private IEnumerator delayFadeOut()
    {
        yield return new WaitForSeconds(0.9f);
        _kira.StartAnimationFadeout();
    }

    
}
