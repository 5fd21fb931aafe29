/*
 * Shows the startup splash screens and then moves to MELDADEX. One specific store first gets an
 * extra splash for two seconds, and the second splash also stays for two seconds. Invoke calls
 * methods by name string, so renaming NextSplash or MoveNextScene breaks the sequence.
 */
using System;

using UnityEngine;

public class csMiretra : csSceneBase
{
    [SerializeField]
    private UITexture _textureSplash;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        GM.loadLoadingStrings();

        if (Extras.getStore().Equals("kakao"))
        {
            this._textureSplash.mainTexture = Resources.Load("Common/splash_kakao") as Texture;
            this._textureSplash.MakePixelPerfect();

            this.Invoke("NextSplash", 2.0f);
            return;
        }

        this.NextSplash();
    }

    void OnGUI()
    {
    }

    private void NextSplash()
    {
        this._textureSplash.mainTexture = Resources.Load("Common/splash_welsara") as Texture;
        this._textureSplash.MakePixelPerfect();

        this.Invoke("MoveNextScene", 2.0f);
    }

    private void MoveNextScene()
    {
        GM.MoveSceneNoStack(csGameManager.SceneState.MELDADEX, null);
    }
}
