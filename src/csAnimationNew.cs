/*
 * Steps a highlight along _spriteArray every 0.3 s and pauses another 0.3 s before looping back to
 * the first sprite; each step starts a new coroutine for the next one.
 */
using UnityEngine;
using System.Collections;

public class csAnimationNew : MonoBehaviour
{
    [SerializeField]
    private UISprite[] _spriteArray;
    [SerializeField]
    private string[] _strSpriteName;


    void Start()
    {
        StartCoroutine(startAnimation(0));
    }

    IEnumerator startAnimation(int position)
    {
        for (int i = 0; i < _spriteArray.Length; i++)
        { 
            // Entry i*2 is a sprite's plain name and i*2+1 its highlighted name, so sprite 2 uses
            // entries 4 and 5, and _strSpriteName needs two entries per sprite.
            _spriteArray[i].spriteName = _strSpriteName[i*2];
        }
        _spriteArray[position].spriteName = _strSpriteName[position*2+1];

        yield return new WaitForSeconds(0.3f);
        if (position >= _spriteArray.Length - 1)
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(startAnimation(0));
        }
        else
        {
            StartCoroutine(startAnimation(position + 1));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
