/*
 * Animates this object's sprite forward and back through a list of eye frames, then repeats after
 * a pause.
 */
using UnityEngine;
using System.Collections;

public class csEyeBlink : MonoBehaviour
{
	[SerializeField] private string[] _strEyes = null;
	[SerializeField] private float _fStartDelay = 1.0f;
	[SerializeField] private float _fSpeed = 0f;
	[SerializeField] private float _fDelay = 0f;

	private UISprite spriteEye;

	// Use this for initialization
	void Start ()
	{
		spriteEye = gameObject.GetComponent<UISprite>();
		spriteEye.spriteName = _strEyes[0];

		StartCoroutine(StartBlink(_fStartDelay));
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator StartBlink(float delay)
	{
		yield return new WaitForSeconds( delay );
	
		// With three names the frames go 0, 1, 2, 2, 1, 0, each held for _fSpeed seconds, so the
		// end frame shows twice in a row.
		for (int i = 0; i < _strEyes.Length; i++)
		{
			spriteEye.spriteName = _strEyes[i];
			yield return new WaitForSeconds(_fSpeed);
		}

		for (int i = _strEyes.Length - 1; i >= 0; i--)
		{
			spriteEye.spriteName = _strEyes[i];
			yield return new WaitForSeconds(_fSpeed);
		}

		// next blink 
		StartCoroutine(StartBlink(_fDelay));
	}
}
