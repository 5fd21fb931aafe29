/*
 * Startup scene that on Start moves to the opening scene on the first launch recorded in
 * PlayerPrefs and to the login scene after that; PlayLogo cycles a texture through numbered logos
 * before the same move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class csMeldadex : csSceneBase
{
    [SerializeField]
    private UITexture _texture;

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		MoveNextScene();
	}

	private System.Collections.IEnumerator PlayLogo(int count)
	{
        string path = "Common/logo_0" + count;

        MyDebug.Log("path : " + path);

        _texture.mainTexture = Resources.Load(path) as Texture;

        // Each step starts a new coroutine with the next count, so count 1 shows logo_01 to
        // logo_04 a tenth of a second apart, then holds the last for a second.
        if( count < 4 )
        {
            yield return new WaitForSeconds(0.1f);

            StartCoroutine(PlayLogo(count + 1));
        }
        else
        {
            yield return new WaitForSeconds(1);

            MoveNextScene();
        }
	}

    void MoveNextScene()
    {
        // The flag is saved before moving, so later launches skip the opening scene.
        if (PlayerPrefs.HasKey("kuserkeyopening") == false)
        {
            PlayerPrefs.SetInt("kuserkeyopening", 1);
            PlayerPrefs.Save();

            GM.MoveSceneNoStack(csGameManager.SceneState.OPENING, new csSceneSwapData(csGameManager.SceneState.MIRETRA, 0, 0));
        }
        else if (C.IsSkipResourcesDownload == true)
        {
            GM.MoveSceneNoStack(csGameManager.SceneState.LOGIN, new csSceneSwapData(csGameManager.SceneState.OPENING, 0, 0));
        }
        else
        {
            GM.MoveSceneNoStack(csGameManager.SceneState.LOGIN, new csSceneSwapData(csGameManager.SceneState.OPENING, 0, 0));
        }
    }
}
