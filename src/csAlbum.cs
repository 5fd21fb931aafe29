/*
 * Runs the album scene: Start hooks the tab controller's change event, so the selected tab index
 * is stored as an AlbumType. It shows the achievements button only when C.IsGPMode is set. Its
 * button handlers lead to scene navigation, a full-screen opening movie or the Play Games
 * achievements overlay.
 */
using System;
using UnityEngine;

public class csAlbum : csSceneBase
{
    // タブ
    [SerializeField]
    private csTabControllerA _tabController;

    [SerializeField]
    private AlbumType _tabType;

    private enum AlbumType
    {
        Steal,      // 隠し撮りアルバム
        History     // ヒロインアルバム
    }

    [SerializeField]
    private GameObject objBtnAchivement;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 何かデータが初期化されるまで処理を停止
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // Subscribed in Start and not removed here; evChangeTab receives the raw tab index, where
        // 0 maps to Steal and 1 to History.
        _tabController.evTabChange += this.evChangeTab;
        this.objBtnAchivement.SetActive(C.IsGPMode);
    }

    /// <summary>
    /// オブジェクト消滅時の処理
    /// </summary>
    void OnDestroy()
    {
    }

    /// <summary>
    /// ボタン操作
    /// </summary>
    private void OnHome()
    {
        GM.MovePrevScene();
    }

    /// <summary>
    /// 戻る
    /// </summary>
    private void OnPrevView()
    {
        this.OnHome();
    }

    /// <summary>
    /// 「ヘルプ
    /// </summary>
    private void OnHelp()
    {
        Debug.Log("HELP");
    }

    /// <summary>
    /// 「攻略キャラボタン」押下時
    /// </summary>
    private void OnChar01()
    {
        Debug.Log("@@@@01");
    }

    /// <summary>
    /// 「監督役キャラボタン」押下時
    /// </summary>
    private void OnChar02()
    {
        Debug.Log("@@@@02");
    }

    /// <summary>
    /// 「友人キャラボタン」押下時
    /// </summary>
    private void OnChar03()
    {
        Debug.Log("@@@@03");
    }    

    /// <summary>
    /// ムービー再生
    /// </summary>
    private void OnPlayOpening()
    {
        // The movie file depends on the store identifier from Extras.getStore(): one specific
        // store gets op.mp4 and every other store gets op.avi. Playback has a black background,
        // fills the screen keeping its aspect and is cancelled by any input.
        if (Extras.getStore().Equals("rakuten"))
            Handheld.PlayFullScreenMovie("op.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        else
            Handheld.PlayFullScreenMovie("op.avi", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
    }

    /// <summary>
    /// 「実績ボタン」押下時
    /// </summary>
    private void OnViewAchiveMent()
    {
        // Checked again here, so the overlay is requested only in that mode even though the button
        // is already hidden otherwise.
        if (C.IsGPMode)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    private void evChangeTab(int index)
    {
        this._tabType = (AlbumType)index;

        switch (this._tabType)
        {
            case AlbumType.Steal:
                break;
            case AlbumType.History:
                break;
        }
    }
}
