/*
 * The fan club's entry screen. Init sorts the club into one of four states from IsOpened and
 * IsJoined. Start uses that state to fill the period text, the pre-recruitment ribbon and help
 * label, and the next-button caption, then loads the background image. Start then shows the
 * join-complete popup or the club alert, and the club alert follows the join-complete popup when
 * both apply. The buttons lead to the club main screen, the entry menu, the present screens or the
 * ranking scene.
 */
using UnityEngine;

public class csFanclubTop : csFullSCComponentBase {
	/// <summary>
	/// None is only left when Init was never called; Start then takes its default branch and moves
	/// home.
	/// </summary>
	private enum OpenType{
		None = 0,
		JoinOpen,
		JoinClose,
		Open,
		Close
	}
	
	[SerializeField] UITexture _textureBG;				///< 전당 배경
	[SerializeField] UISprite _spritePrevRibon;			///< 전당 미가입 유저모집 리본
	[SerializeField] UILabel _labelPreRegistHelp; 		///< 사전 모집 설명글
	[SerializeField] UILabel _labelPeriodInfo;			///< 기간 설명
	[SerializeField] UILabel _labelBtnNext;				///< 버튼설명(NEXT, 입장하기)
	
	private csFanClub _fanclub;
	private OpenType _openType;
	private csFanclubInfo _info;
	
	public csFanClub Fanclub
	{
		get{return _fanclub;}
	}
	
	/// <summary>
	/// A full-screen prefab at scale 1 and local z -10.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent){
		string path = C.getPrefabPath() + "FanClub/FanClubTop";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform; 
		obj.transform.localScale = new Vector3 (1, 1, 1);
		csAssistFunc.LocalTransformSetZ (obj.transform, -10);
		return obj;
	}
	
	
	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		
		bool isShowRegist = false;
		bool isShowPrevRibon = false;
		string periodInfo = string.Empty;
		string nextMessage = string.Empty;
		
		// Only the first ten characters are parsed as yyyy-MM-dd, so both dates fall at midnight.
		// A string shorter than ten characters makes Substring throw.
		System.DateTime begin 	= System.DateTime.ParseExact(_info.SceOpenDate.Substring(0, 10), "yyyy-MM-dd", null);
		System.DateTime end 	= System.DateTime.ParseExact(_info.CloseDate.Substring(0, 10), "yyyy-MM-dd", null);
		// Local time, so the day counts below depend on the device clock.
		System.DateTime now 	= System.DateTime.Now;
		System.TimeSpan timeSpan;
		
		string day = string.Empty;
		switch(_openType){
		case OpenType.JoinOpen: // 가입 && 공개 상태
			// 지금 시간으로부터 남은 기간 찾기
			timeSpan = end.Subtract(now);
			day = timeSpan.Days.ToString();
			
			// @s1 gets the full close date string and @d1 gets the day count.
			periodInfo = csGameManager.GetString("FA000086").Replace("@s1", _info.CloseDate);
			periodInfo = periodInfo.Replace("@d1", day);
			
			periodInfo += "\n\n";
			
			nextMessage = csGameManager.GetString("FA000082");
			break;
		// The club is not open yet, so the count runs to the open date and the ribbon and
		// pre-recruitment help are shown.
		case OpenType.JoinClose: 	// 가입 && 닫힌 상태
			isShowRegist = true;
			isShowPrevRibon = true;
			timeSpan = begin.Subtract(now);
			day = timeSpan.Days.ToString();
			
			// The two strings are joined before the @d1 replacement, so the placeholder is filled
			// in whichever one holds it.
			periodInfo = csGameManager.GetString("FA000008") + "\n" + csGameManager.GetString("FA000006");
			periodInfo = periodInfo.Replace("@d1", day);
			nextMessage = csGameManager.GetString("FA000081");
			break;
		case OpenType.Open: 		//	미가입 && 공개상태
			timeSpan = end.Subtract(now);
			day = timeSpan.Days.ToString();
			
			// 기간
			periodInfo = csGameManager.GetString("FA000086").Replace("@s1", _info.CloseDate);
			periodInfo = periodInfo.Replace("@d1", day);
			periodInfo += "\n\n";
			
			// Next 버튼 설명
			nextMessage = csGameManager.GetString("FA000002");
			break;
		case OpenType.Close: 		//	미가입 && 비공개상태
			isShowRegist = true;
			isShowPrevRibon = true;
			timeSpan = begin.Subtract(now);
			day = timeSpan.Days.ToString();
			
			//기간
			periodInfo = csGameManager.GetString("FA000087").Replace("@s1", _info.SceOpenDate);
			periodInfo = periodInfo.Replace("@d1", day);
			
			// Next
			nextMessage = csGameManager.GetString("FA000002");
			break;
		default:
			// Moves home, but the labels below are still set on this screen afterwards.
			GM.MoveSceneHome();
			break;
		}
		
		// 프리 미션 리본 표시여부
		_spritePrevRibon.gameObject.SetActive(isShowPrevRibon);
		
		// 사전모집 표시여부
		_labelPreRegistHelp.gameObject.SetActive(isShowRegist);
		
		// 기간 표시
		_labelPeriodInfo.text = periodInfo;
		
		// 버튼
		_labelBtnNext.text = nextMessage;
		
		// Takes the texture from local resources directly; otherwise a loader component is added
		// that fills _textureBG from the asset-bundle file path.
		if (C.IsLoadResource) {
			// BG 이미지 셋팅
			_textureBG.mainTexture = ResourcesLoadFromLocal.Load(_info.ImgTitleId);
		} else {
			// BG 이미지 셋팅
			string filename = csAssistFunc.ConvertAssetBundleImageToFilename(_info.ImgTitleId);
			string destPath = csAssistFunc.ConvertAssetBundleImageToPath(_info.ImgTitleId);
			
			ResourcesLoadFromLocal load = gameObject.AddComponent<ResourcesLoadFromLocal>();
			load.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(destPath), filename, _textureBG);
		}
		
		// The join-complete popup comes first. Its close handler shows the club alert, so the two
		// appear one after another.
		if(_info.IsAlertJoin){
			GameObject panel = csFanclubJoinComplete.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubJoinComplete fjc = panel.GetComponent<csFanclubJoinComplete>();
			fjc.Init(_info.ClubName);
			fjc.evClose += evJoinCompleteClose; 
		}
		else if( _info.IsAlertClub ){
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FA000071"), evAlertClubOk, csGameManager.GetString("FA000089"));
		}
	}
	
	// 초기화
	public void Init(csFanClub fanclub, csFanclubInfo info){
		_fanclub = fanclub;
		_info = info;
		
		if( _info.IsOpened )
		{
			// Join  && Open
			if( _info.IsJoined ){
				_openType = OpenType.JoinOpen;
			}
			// None && Open
			else {
				_openType = OpenType.Open;
			}
		}
		else
		{
			// Join && Close
			if( _info.IsJoined ){
				_openType = OpenType.JoinClose;
			}
			// None && Close
			else {
				_openType = OpenType.Close;
			}
		}
	}
	
	void OnDestroy() {

	}
	void Update(){
	}
	
	void OnHelp(){
		
		csHelp.showHelp(csHelp.MenuType.FANCLUB);			
	}
	
	/// <summary>
	/// A joined member of an open club goes to the main screen, and this screen closes. Otherwise
	/// the entry menu opens over this screen and gets this screen as its owner.
	/// </summary>
	public void OnEnter(){
		// 가입 && 공개
		if( _info.IsJoined && _info.IsOpened ){
			GameObject panel = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubMain fm = panel.GetComponent<csFanclubMain>();
			fm.Init(_fanclub, _info);
			OnBack ();
		}
		else{
			GameObject panel = csFanclubEnterMenu.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubEnterMenu fem = panel.GetComponent<csFanclubEnterMenu>();
			fem.Init(this, _info);
			
			// The club tutorial step is shown only when the club tutorial is pending and step
			// TU0000061 is not yet cleared.
			if( csTutorialBox.checkTutorial( csTutorialBox.TutorialType.Club ) != null )
			{
				if( C.CheckTutorialClearToIndex( "TU0000061" ) == false )
				{
					csTutorialBox.getComponentFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"), "TU0000061" );
				}
			}			
		}
	}
	
	void OnPresent()
	{
		Debug.Log ("OnPresentOnPresent // 期間中判定処理を修正する ...");
		// An open club shows the present detail popup; a closed club shows the present item popup.
		if( _info.IsOpened ){	
			GameObject panel = csFanclubPresentDetail.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubPresentDetail fpd = panel.GetComponent<csFanclubPresentDetail>();
			fpd.Init(_info);
		}
		else{
			GameObject panel = csFanclubPresentItem.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubPresentItem fpi = panel.GetComponent<csFanclubPresentItem>();
			fpi.Init(_info);
		}
	}
	
	void OnRank(){
		// The swap data records FANCLUB as the scene the ranking screen came from.
		GM.MoveScene( csGameManager.SceneState.RANKING, new csSceneSwapData(csGameManager.SceneState.FANCLUB, 0, 0) );
	}
	
	private void evJoinCompleteClose(){
		if( _info.IsAlertClub ){
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FA000071"), evAlertClubOk, csGameManager.GetString("FA000089"));
		}
	}
	
	/// <summary>
	/// The OK button of the club alert moves to the mailbox scene, again recording FANCLUB as the
	/// origin.
	/// </summary>
	private void evAlertClubOk(string key){
		GM.MoveScene( csGameManager.SceneState.MAILBOX, new csSceneSwapData(csGameManager.SceneState.FANCLUB, 0, 0) );
	}
}
