/*
 * Plays a looping frame animation on this object's UITexture. Start loads count textures, one per
 * frame, then StartAnimation shows one texture every 0.05 seconds and starts a new coroutine for
 * each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csSpriteAnimation : MonoBehaviour {

	[SerializeField]
	private int count;
	[SerializeField]
	private string namePic;
	[SerializeField]
	private string path;

	private Texture[]	mTextures;
	private int			nCount;

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadAnimationImages());
	}

	IEnumerator LoadAnimationImages()
	{
		Debug.Log(path + namePic);

		mTextures = new Texture[count];
		
		// Frame files are numbered from 1: for example, path "A/", namePic "f" and count 3 load
		// A/f1 to A/f3 into slots 0 to 2.
		for (int i=1; i <= count; i++)
		{
			mTextures[i-1] = ResourcesLoadFromLocal.Load( path + namePic + i) ;

			yield return 0;
		}
		
		StartCoroutine(StartAnimation(1f));
	}

	public IEnumerator StartAnimation(float v)
	{
		yield return new WaitForSeconds(v);

		UITexture t = gameObject.GetComponent<UITexture>();

		t.mainTexture = mTextures[nCount];

		nCount++;
		
		// Wraps the index, so with count 3 the frames go 0, 1, 2, 0; count must be at least 1.
		if (nCount >= count)
		{
			nCount = 0;
		}
		
		yield return new WaitForSeconds(0.05f);
		
		StartCoroutine(StartAnimation(0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
