/*
 * Blinks this object's UITexture by letting iTweenManager drive its alpha through fade, fading out
 * first. Each fade's completion callback starts the opposite fade, and the third completed
 * fade-out (count above 2) destroys the object.
 */
using System;
using UnityEngine;

public class csClosetSelect : MonoBehaviour
{
    UITexture texture;
    int count = 0;

    void Start()
    {
        texture = this.gameObject.GetComponent<UITexture>();

        startFadeOut();
    }

    void startFadeIn()
    {
        iTweenManager.PlayWithHashTable(0, 1, 1, "fade", "linear", this.gameObject, "onCompleteFadeIn", this.gameObject);
    }

    void startFadeOut()
    {
        iTweenManager.PlayWithHashTable(1, 0, 1, "fade", "linear", this.gameObject, "onCompleteFadeOut", this.gameObject);
    }

    /// <summary>
    /// The string "fade" passed to PlayWithHashTable names this method, so both must be renamed
    /// together.
    /// </summary>
    void fade(float f)
    {
        texture.alpha = f;
    }

    void onCompleteFadeIn()
    {
        startFadeOut();
    }

    void onCompleteFadeOut()
    {
        count++;
        if (count > 2)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }

        startFadeIn();
    }
	
	void Update () {
	
	}
}
