/*
 * Sets up the full-screen ranking view. getObjectFromPrefab instantiates it under a parent at
 * scale 1 and local z -10, and Init stores the csRanking that Ranking exposes. Start calls
 * TOPBAR.setRemoveCoinBtn and loads the optional banner. It shows the leaderboard button only when
 * C.IsGPMode is set.
 */
using UnityEngine;

public class csRankingMain : csFullSCComponentBase {
    [SerializeField]
    private UITexture _textureBanner;

    [SerializeField]
    private GameObject objBtnLeaderBoard;

    private csRanking _ranking;

    public csRanking Ranking {
        get { return _ranking; }
    }

    public static GameObject getObjectFromPrefab(GameObject parent) {
        string path = C.getPrefabPath() + "Ranking/RankingMain";
        GameObject item = (GameObject)Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity);
        
        if(item == null) {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -10); 
        
        return item;
    }

    protected override void Awake() {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();

		TOPBAR.setRemoveCoinBtn();

        // With no banner image the banner is hidden; otherwise a new csDownloadManager is added to
        // this object and loads the image into the banner texture.
        if (string.IsNullOrEmpty(GM.GameInfo.InBannerImg)) {
            _textureBanner.gameObject.SetActive(false);
        }
        else {
            string url_banner = GM.GameInfo.InBannerImg;
            Debug.Log(url_banner);
            csDownloadManager downloader = this.gameObject.AddComponent<csDownloadManager>();
            downloader.addDownloadTexture(url_banner, csAssistFunc.ConvertUrlImageToFilename(url_banner), _textureBanner);
        }	

        objBtnLeaderBoard.SetActive(C.IsGPMode);
    }
    
	public void Init(csRanking ranking) {
		_ranking = ranking;
	}
    
    void OnDestroy(){
    }

    private void OnBanner() {
        if (!string.IsNullOrEmpty(GM.GameInfo.InBannerURL)) {
            Application.OpenURL(GM.GameInfo.InBannerURL);
        }
    }

    private void OnHelp(){
        csHelp.showHelp(csHelp.MenuType.RANKING);
    }

    void ShowLeaderboard(){
        // Checked again here so the Google Play Games leaderboard opens only in that mode, however
        // this method is reached.
        if (C.IsGPMode) {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }
}
