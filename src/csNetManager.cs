/*
 * Sends game requests to the server and routes each reply to a caller's callback. Callers pick a
 * Url_Type, and InitDic, run from Awake, maps it to a path that send appends to the base address.
 * SendPacket checks reachability, raises _isConnect and a loading overlay, then starts the send
 * coroutine. That coroutine posts a form built by InitForm plus the caller's name/value pairs. The
 * reply is decrypted, unescaped by ReadSlashedString and parsed as JSON, and its code decides
 * among the success callback, an error callback or popup, a forced quit, or a jump to a store
 * page. ReceiveError lets callbacks show the server's message for a failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;


public class csNetManager : MonoBehaviour 
{
     
	/// <summary>
	/// Names each server request. Error has no path; send passes it as the type to callbacks to
	/// signal a timeout, a transport failure, an undecodable or empty reply, or, when no error
	/// callback is given, a server code other than 200.
	/// </summary>
	public enum Url_Type { 
		Error,
		UserCheckRegist,
		UserCheckNickName,
		UserRegist,
		UserLogin,
		UserTempRegist,
		UserTmpKatokLogin,
		UserKatokLogin,
		UserCoinCheck,
		MemberCheckLoginID,
		MemberCheckNickname,
		MemberSetNickName,
		MemberDestroy,
		MemberSetChar,
		MemberRegist,
		MemberEmail,
		MemberInitAvatar,
		MemberUpdateCharPart,
		MemberUpdatePart,
		MemberUpdateTalkName,
		MemberGetChargeData,
		MemberSetPush,
		MemberSetOpenProfile,	
		MemberSetKatokMessage,
		MemberMyStatusItem,
		FriendInviteCodeSend,
		Friend2GetFriend,
		Friend2AddFriend,
		Friend2DelFriend,
		Friend2GetFollower,
		Friend2GetRecommend,
		Friend2InviteKatokFriend,
		Friend2GetKatokFriend,
		Friend2SendCandy,
		Friend2GetKatokGameFriend,
		Friend2AddFriendCode,
		Friend2FriendCodePresentList,
		Friend2AddInviteFriend,
		Friend2InviteFriendCnt,
		Friend2InviteFriend,
		Friend2InviteFriendCheck,
		FanClubGetEvent,
		FanClubCreateClub,
		FanClubGetClubList,
		FanClubJoinClub,
		FanClubAcceptJoin,
		FanClubDenyJoin,
		FanClubGetClubInfo,
		FanClubGetMember,
		FanClubGetJoinUser,
		FanClubDonate,
		FanClubDonateRank,
		FanClubCommentList,
		FanClubAddComment,
		FanClubDeleteComment,
		FanClubGetRequestClubList,
		FanClubDestroyUser,
		FanClubDestroyClub,
		FanClubSetOption,
        ClosetGetAvatarParts,
		ClosetGetItems,
		ClosetGetAvatarItems,
		ClosetUseAvatarItem,
		ClosetReformItem,
		ClosetGetReformableItem,
		ClosetDeleteAvatarItem,
		ClosetAllAvatarItem,
		ClosetSaveSnap,
		ClosetGetSnapInfo,
		PaymentChargeCoin,
		PaymentResponseCoin,
		PaymentRequestBuyItem,
		PaymentBuyItem,
		PaymentGetMyCoin,
		PaymentGetAvatarItemList,
		PaymentGetItemList,
		PaymentGetCoinList,
		PaymentGetCoinPopList,
		PaymentGetCoinMissionList,
		PaymentChargeNewCharacter,
		ScenarioGetScenario,
		ScenarioGetChoice,
		ScenarioSaveChoice,
		ScenarioUseLoveTicket,
		ScenarioGetMyScenario,
		ScenarioGetHistory,
		ScenarioGetMission,
        ScenarioGetEventScenario,
		ScenarioGetPrologue,
		ScenarioCheckFashion,
		ScenarioEndScene,
		ScenarioEndStage,
		ScenarioGetSaveScenario,
		ScenarioSetEnding,
		ScenarioGetFashionInfo,
		ScenarioSkipFashion,
		ScenarioResetScenario,
		ScenarioSkipEvent,
		ScenarioGetPrologueHistory,
		ScenarioGetCharCall,
		AlbumGetFashionList,
		AlbumSaveFashion,
		AlbumGetIllustList,
		PresentGetPresents,
		PresentUsePresents,
		PresentSendPresents,
		PresentBuyAvatarItem,
		PresentGetPresentNewCheck,
		GachaGetGachaItem,
		GachaGetMyGacha,
		EventGetLastEvents,
		EventGetEventList,
		EventGetEventDetail,
		EventGetGachaItem,
		EventGetCollection,
		EventGetScenario,
		EventGetChoice,
		EventSaveChoice,
		EventUseSetItem,
		EventFinishScenario,
		EventOldEventList,	
		EventGetMission,
		EventClearMission,
		EventGetEventOutStory,
		EventOldEventListOutStory,
		EventGetCharOutStory,
		EventGetEpisodeOutStory,
		EventGetCharFanClub,
		EventUseLoveTicket,
		EventGetHistory,
		EventEndOutstoryScene,
		EventEventList,
		EventGetCollectionList,
		EventCollectionExchange,
		EventGetCollectionScenarioList,
		EventGetCollectionScenario,
		ShopAllAvatarShopItem,
		ShopBuyAvatarItem,
		ShopGetMyItemList,
		ShopBuyItem,
		ShopUseCandy,
		ShopUseLoveTicket,
		ShopUseMiracle,
		ShopUseScope,
		ShopUseDia,
		ShopUseClosetAdd,
		ShopMisClrTalk,
		ShopMisClrDia,
		ShopMisClr,
		ShopOpenEnding,
		ShopSaveScenario,
		ShopGetBuyAbleEnding,
		ShopUseVoice,
		ShopGetItemSaleList,
		BoardGetList,
		BoardAddBookmark,
		BoardDelBookMark,
		BoardGetBookMark,
		BoardGetMyList,
		BoardWriteBoard,
		BoardEditBoard,
		BoardDelBoard,
		BoardGetComment,
		BoardWriteComment,
		BoardDelComment,
		BoardGetRenewMyList,
		RankingCharm,
		RankingNice,
		RankingTeaTime,
		RankingQuiz,
		GuestBookGetList,
		GuestBookAddComments,
		GuestBookDeleteComments,
		GuestBookGuestHistory,
		MiniGameStartGame,
		MiniGameEndGame,
		MiniGameStartBonusGame,
		MiniGame2GetStartScene,
		MiniGame2StartTeaTime,
		MiniGame2StartDialog,
		MiniGame2EndGame,
		MyRoomGetUserInfo,
		MyRoomGetUserInfoRandom,
		MyRoomGetUserStats,
		AlarmGetAlarmList,
		AlarmGetAlarmState,
		NiceSetNiceSend,
		ResourceLastVersion,
		ResourceLastResource,
		ResourceLastFiles,
		ResourceLastVoice,
		TutorialSetGachaTicket,
		TutorialGetGachaItem,
		TutorialGetPresent,
		TutorialSetAvatar,
		TutorialSendNice,
		TutorialMovePresent,
		TutorialFinishFashion,
		TutorialMiniGame,
		TutorialFinishReform,
		TutorialFinishSnap,
		TutorialFinishClub,
		TutorialFinishBoard,
		TutorialGetTutorialUserInfo,
		TutorialSendScope,
		BonusLoginBonus,
		KakaoPostKakaoStory,
		FacebookLogin,
		FacebookGetGuestId,
		FacebookFacebookInviteCheck,
		FacebookGameFriendList,
		FacebookFacebookInviteCnt,
		FacebookFacebookInvite,
        CouponUseCoupon,
        EventCSGold,
        NewCharEndStage,
        NewCharEndScene,
        // Named by the friend request screens' reply handlers; they are never sent, so no path maps them.
        Friend2AcceptRequest,
        Friend2RejectRequest,
        Friend2CencelRequestingFriend
    }
	
	/// <summary>
	/// Key of the nested object in a reply that holds result fields; send reads the store address
	/// from it under "url" when the code is 9200.
	/// </summary>
	public const string kRESDATA = "res_data";
	
	/// <summary>
	/// Game state that InitForm reads for the market type, app id, access token and user id; taken
	/// from gm in Awake.
	/// </summary>
	csGameInfo gi;
	/// <summary>
	/// csGameManager on the same GameObject; it draws and hides the loading overlay around
	/// requests.
	/// </summary>
	csGameManager gm;
	/// <summary>
	/// Set when SendPacket starts a request and cleared when send finishes or times out; read
	/// through isConnect.
	/// </summary>
	bool _isConnect;

	/// <summary>
	/// Maps each request type to its server path, which send appends to strURL. InitDic fills it
	/// once and OnDestroy empties it.
	/// </summary>
	private Dictionary<Url_Type, string> dic = new Dictionary<Url_Type, string>();
	
	private bool _isSeldCheck;
	
	Func<Url_Type, string, bool> func;
	
	/// <summary>
	/// Base server address from C.getUrl, set in Awake before any request can be built.
	/// </summary>
	string strURL = string.Empty;
	
	public bool isConnect 
	{
		get { return _isConnect; }
	}

	/// <summary>
	/// gm has to be looked up first because gi is read from it; InitDic then fills the path table.
	/// </summary>
	void Awake()
	{
		strURL = C.getUrl();
		gm = gameObject.GetComponent<csGameManager>();
		gi = gm.GameInfo;
		InitDic();
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// Empties and drops the path table when the component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (dic != null)
		{
			dic.Clear();
			dic = null;
		}
	}
	
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, so each Url_Type may appear here
	/// only once. A type left out gets no path, and send logs an error for it. The path, not the
	/// enum name, picks the endpoint: for example, BonusLoginBonus posts to an /apiEvent path, and
	/// ResourceLastVoice posts to a separate voice controller.
	/// </summary>
	void InitDic()
	{
		MyDebug.Log("InitDic");
		//기본
		dic.Add(Url_Type.UserCheckRegist, "/apiUser/checkRegist");
		dic.Add(Url_Type.UserCheckNickName, "/apiUser/checkNickname");
		dic.Add(Url_Type.UserRegist, "/apiUser/regist");
		dic.Add(Url_Type.UserLogin, "/apiUser/login");
		dic.Add(Url_Type.UserTempRegist, "/apiUser/tempRegist");
		dic.Add(Url_Type.UserTmpKatokLogin, "/apiUser/tmp_katok_login");
		dic.Add(Url_Type.UserKatokLogin, "/apiUser/katokLogin");
		dic.Add(Url_Type.UserCoinCheck, "/apiUser/userCoinCheck");
		
		dic.Add(Url_Type.MemberCheckLoginID, "/apiMember/checkLoginId");
		dic.Add(Url_Type.MemberCheckNickname, "/apiMember/checkNickname");
		dic.Add(Url_Type.MemberSetNickName, "/apiMember/setNickname");
		dic.Add(Url_Type.MemberDestroy, "/apiMember/destroy");
		dic.Add(Url_Type.MemberSetChar, "/apiMember/setChar");
		dic.Add(Url_Type.MemberRegist, "/apiMember/regist");
		dic.Add(Url_Type.MemberEmail, "/apiMember/setEmail");
		dic.Add(Url_Type.MemberInitAvatar, "/apiMember/setInitialAvatar");
		dic.Add(Url_Type.MemberUpdateCharPart, "/apiMember/updateCharPart");
		dic.Add(Url_Type.MemberUpdatePart, "/apiMember/updatePart");
		dic.Add(Url_Type.MemberUpdateTalkName, "/apiMember/updateSceName");
		dic.Add(Url_Type.MemberGetChargeData, "/apiMember/getChargeData");
		dic.Add(Url_Type.MemberSetPush, "/apiMember/setPush");
		dic.Add(Url_Type.MemberSetOpenProfile, "/apiMember/setOpenProfile");
        dic.Add(Url_Type.MemberSetKatokMessage, "/apiMember/setKatokPush");
        dic.Add(Url_Type.MemberMyStatusItem, "/apiMember/myStatusItem");
		
		dic.Add(Url_Type.FriendInviteCodeSend, "/apiFriend/confirmFriendInviteCode");
		dic.Add(Url_Type.Friend2GetFriend, "/apiFriend2/getFriend");
		dic.Add(Url_Type.Friend2AddFriend, "/apiFriend2/addFriend");
		dic.Add(Url_Type.Friend2DelFriend, "/apiFriend2/delFriend");
		dic.Add(Url_Type.Friend2GetFollower, "/apiFriend2/getFollower");
		dic.Add(Url_Type.Friend2GetRecommend, "/apiFriend2/getRecommend");
		dic.Add(Url_Type.Friend2InviteKatokFriend, "/apiFriend2/inviteKatokFriend");
		dic.Add(Url_Type.Friend2GetKatokFriend, "/apiFriend2/getKatokFriend");
		dic.Add(Url_Type.Friend2SendCandy, "/apiFriend2/sendCandy");
		dic.Add(Url_Type.Friend2GetKatokGameFriend, "/apiFriend2/getKatokGameFriend");
		dic.Add(Url_Type.Friend2AddFriendCode, "/apiFriend2/addFriendCode");
		dic.Add(Url_Type.Friend2FriendCodePresentList, "/apiFriend2/friendCodePresentList");
		dic.Add(Url_Type.Friend2AddInviteFriend, "/apiFriend2/addInviteFriend");
		dic.Add(Url_Type.Friend2InviteFriendCnt, "/apiFriend2/inviteFriendCnt");
		dic.Add(Url_Type.Friend2InviteFriend, "/apiFriend2/inviteFriendList");
        dic.Add(Url_Type.Friend2InviteFriendCheck, "/apiFriend2/inviteFriendCheck");

		dic.Add(Url_Type.FanClubGetEvent, "/apiClub/getEvent");
		dic.Add(Url_Type.FanClubCreateClub, "/apiClub/createClub");
		dic.Add(Url_Type.FanClubGetClubList, "/apiClub/getClubList");
		dic.Add(Url_Type.FanClubJoinClub, "/apiClub/joinClub");
		dic.Add(Url_Type.FanClubAcceptJoin, "/apiClub/acceptJoin");
		dic.Add(Url_Type.FanClubDenyJoin, "/apiClub/denyJoin");
		dic.Add(Url_Type.FanClubGetClubInfo, "/apiClub/getClubInfo");
		dic.Add(Url_Type.FanClubGetMember, "/apiClub/getMember");
		dic.Add(Url_Type.FanClubGetJoinUser, "/apiClub/getJoinUser");
		dic.Add(Url_Type.FanClubDonate, "/apiClub/donate");
		dic.Add(Url_Type.FanClubDonateRank, "/apiClub/donateRank");
		dic.Add(Url_Type.FanClubCommentList, "/apiClub/commentList");
		dic.Add(Url_Type.FanClubAddComment, "/apiClub/addComment");
		dic.Add(Url_Type.FanClubDeleteComment, "/apiClub/deleteComment");
		dic.Add(Url_Type.FanClubDestroyUser, "/apiClub/destroyUser");
		dic.Add(Url_Type.FanClubDestroyClub, "/apiClub/destroyClub");
		dic.Add(Url_Type.FanClubSetOption, "/apiClub/setOption");
		
		dic.Add(Url_Type.ClosetGetAvatarParts, "/apiCloset/getAvatarParts");
		dic.Add(Url_Type.ClosetGetItems, "/apiCloset/getItems");
		dic.Add(Url_Type.ClosetGetAvatarItems, "/apiCloset/getAvatarItems");
		dic.Add(Url_Type.ClosetUseAvatarItem, "/apiCloset/useAvatarItem");
		dic.Add(Url_Type.ClosetReformItem, "/apiCloset/reformItem");
		dic.Add(Url_Type.ClosetGetReformableItem, "/apiCloset/getReformableItem");
		dic.Add(Url_Type.ClosetDeleteAvatarItem, "/apiCloset/delAvatarItem");
		dic.Add(Url_Type.ClosetAllAvatarItem, "/apiCloset/allAvatarItem");
		dic.Add(Url_Type.ClosetSaveSnap, "/apiCloset/saveSnap");
		dic.Add(Url_Type.ClosetGetSnapInfo, "/apiCloset/getSnapInfo");
		
		dic.Add(Url_Type.PaymentChargeCoin, "/apiPayment/chargeCoin");
		dic.Add(Url_Type.PaymentResponseCoin, "/apiPayment/responseCoin");
		dic.Add(Url_Type.PaymentRequestBuyItem, "/apiPayment/requestBuyItem");
		dic.Add(Url_Type.PaymentBuyItem, "/apiPayment/buyItem");
		dic.Add(Url_Type.PaymentGetMyCoin, "/apiPayment/getMyCoin");
		dic.Add(Url_Type.PaymentGetAvatarItemList, "/apiPayment/getAvatarItemList");
		dic.Add(Url_Type.PaymentGetItemList, "/apiPayment/getItemList");
		dic.Add(Url_Type.PaymentGetCoinList, "/apiPayment/getCoinList");
		dic.Add(Url_Type.PaymentGetCoinPopList, "/apiPayment/getCoinPopupList");
		dic.Add(Url_Type.PaymentGetCoinMissionList, "/apiPayment/getCoinMissionList");
		dic.Add(Url_Type.PaymentChargeNewCharacter, "/apiPayment/chargeNewCharacter");
		
		dic.Add(Url_Type.ScenarioGetScenario, "/apiScenario/getScenario");
		dic.Add(Url_Type.ScenarioGetChoice, "/apiScenario/getChoice");
		dic.Add(Url_Type.ScenarioSaveChoice, "/apiScenario/saveChoice");
		dic.Add(Url_Type.ScenarioUseLoveTicket, "/apiScenario/useLoveTicket");
		dic.Add(Url_Type.ScenarioGetMyScenario, "/apiScenario/getMyScenario");
		dic.Add(Url_Type.ScenarioGetHistory, "/apiScenario/getHistory");
		dic.Add(Url_Type.ScenarioGetMission, "/apiScenario/getMission");
        dic.Add(Url_Type.ScenarioGetEventScenario, "/apiScenario/getEventScenario");
		dic.Add(Url_Type.ScenarioGetPrologue, "/apiScenario/getPrologue");
		dic.Add(Url_Type.ScenarioCheckFashion, "/apiScenario/checkFashion");
		dic.Add(Url_Type.ScenarioEndScene, "/apiScenario/endScene");
		dic.Add(Url_Type.ScenarioEndStage, "/apiScenario/endStage");
		dic.Add(Url_Type.ScenarioGetSaveScenario, "/apiScenario/getSaveScenario");
		dic.Add(Url_Type.ScenarioSetEnding, "/apiScenario/setEnding");
		dic.Add(Url_Type.ScenarioGetFashionInfo, "/apiScenario/getFashionInfo");
		dic.Add(Url_Type.ScenarioSkipFashion, "/apiScenario/skipFashion");
		dic.Add(Url_Type.ScenarioResetScenario, "/apiScenario/resetScenario");
		dic.Add(Url_Type.ScenarioSkipEvent, "/apiScenario/skipEvent");
		dic.Add(Url_Type.ScenarioGetPrologueHistory, "/apiScenario/getPrologueHistory");
		dic.Add(Url_Type.ScenarioGetCharCall, "/apiScenario/getCharCall");
        
		dic.Add(Url_Type.AlbumGetFashionList, "/apiAlbum/getFashionList");
		dic.Add(Url_Type.AlbumSaveFashion, "/apiAlbum/saveFashion");
		dic.Add(Url_Type.AlbumGetIllustList, "/apiAlbum/getIllustList");
		
		dic.Add(Url_Type.PresentGetPresents, "/apiPresent/getPresentList");
		dic.Add(Url_Type.PresentUsePresents, "/apiPresent/receivePresents");
		dic.Add(Url_Type.PresentSendPresents, "/apiPresent/sendPresents");
		dic.Add(Url_Type.PresentBuyAvatarItem, "/apiPresent/useAvatarPresent");
		dic.Add(Url_Type.PresentGetPresentNewCheck, "/apiPresent/getPresentNewCheck");
        
        dic.Add(Url_Type.GachaGetGachaItem, "/apiGacha/getGachaItem");
		dic.Add(Url_Type.GachaGetMyGacha, "/apiGacha/getMyGacha");
		
		dic.Add(Url_Type.EventGetLastEvents, "/apiEvent/getLastEvents");
		dic.Add(Url_Type.EventGetEventList, "/apiEvent/getEventList");
		dic.Add(Url_Type.EventGetEventDetail, "/apiEvent/getEventDetail");
		dic.Add(Url_Type.EventGetGachaItem, "/apiEvent/getGachaItem");
		dic.Add(Url_Type.EventGetCollection, "/apiEvent/getCollection");
		dic.Add(Url_Type.EventGetScenario, "/apiEvent/getScenario");
		dic.Add(Url_Type.EventGetChoice, "/apiEvent/getChoice");
		dic.Add(Url_Type.EventSaveChoice, "/apiEvent/saveChoice");
		dic.Add(Url_Type.EventUseSetItem, "/apiEvent/useSetItem");
		dic.Add(Url_Type.EventFinishScenario, "/apiEvent/finishScenario");
		dic.Add(Url_Type.EventOldEventList, "/apiEvent/oldEventList");
		dic.Add(Url_Type.EventGetMission, "/apiEvent/getMission");
		dic.Add(Url_Type.EventClearMission, "/apiEvent/clearMission");
		dic.Add(Url_Type.EventGetEventOutStory, "/apiEvent/getEventOutStory");
		dic.Add(Url_Type.EventOldEventListOutStory, "/apiEvent/oldEventListOutStory");
		dic.Add(Url_Type.EventGetCharOutStory, "/apiEvent/getCharOutStory");
		dic.Add(Url_Type.EventGetEpisodeOutStory, "/apiEvent/getEpisodeOutStory");
		dic.Add(Url_Type.EventGetCharFanClub, "/apiEvent/getCharFanClub");
		dic.Add(Url_Type.EventUseLoveTicket, "/apiEvent/useLoveTicket");
		dic.Add(Url_Type.EventGetHistory, "/apiEvent/getHistory");
		dic.Add(Url_Type.EventEndOutstoryScene, "/apiEvent/endOutstoryScene");
		dic.Add(Url_Type.EventEventList, "/apiEvent/eventList");
		dic.Add(Url_Type.EventGetCollectionList, "/apiEvent/getCollectionList");
		dic.Add(Url_Type.EventCollectionExchange, "/apiEvent/collectionExchange");
		dic.Add(Url_Type.EventGetCollectionScenarioList, "/apiEvent/getCollectionScenarioList");
		dic.Add(Url_Type.EventGetCollectionScenario, "/apiEvent/getCollectionScenario");

		dic.Add(Url_Type.ShopAllAvatarShopItem, "/apiShop/allAvatarShopItem");
		dic.Add(Url_Type.ShopBuyAvatarItem, "/apiShop/buyAvatarShopItem");
		dic.Add(Url_Type.ShopGetMyItemList, "/apiShop/getMyItemList");
		dic.Add(Url_Type.ShopBuyItem, "/apiShop/buyItem");
		dic.Add(Url_Type.ShopUseCandy, "/apiShop/useCandy");
		dic.Add(Url_Type.ShopUseDia, "/apiShop/useDia");
		dic.Add(Url_Type.ShopUseClosetAdd, "/apiShop/useClosetAdd");
		dic.Add(Url_Type.ShopUseLoveTicket, "/apiShop/useLoveTicket");
		dic.Add(Url_Type.ShopUseMiracle, "/apiShop/useMiracle");
		dic.Add(Url_Type.ShopUseScope, "/apiShop/useScope");
        dic.Add(Url_Type.ShopMisClrDia, "/apiShop/useMisClrDia");
        dic.Add(Url_Type.ShopMisClrTalk, "/apiShop/useMisClrTalk");
        dic.Add(Url_Type.ShopMisClr, "/apiShop/useMisClr");
		dic.Add(Url_Type.ShopOpenEnding, "/apiShop/openEnding");
		dic.Add(Url_Type.ShopSaveScenario, "/apiShop/saveScenario");
		dic.Add(Url_Type.ShopGetBuyAbleEnding, "/apiShop/getBuyAbleEnding");
        dic.Add(Url_Type.ShopUseVoice, "/apiShop/useVoice");
        dic.Add(Url_Type.ShopGetItemSaleList, "/apiShop/getItemSaleList");
		
		dic.Add(Url_Type.BoardGetList, "/apiBoard/getList");
		dic.Add(Url_Type.BoardAddBookmark, "/apiBoard/addBookmark");
		dic.Add(Url_Type.BoardDelBookMark, "/apiBoard/delBookmark");
		dic.Add(Url_Type.BoardGetBookMark, "/apiBoard/getBookmark");
		dic.Add(Url_Type.BoardGetMyList, "/apiBoard/getMyList");
		dic.Add(Url_Type.BoardWriteBoard, "/apiBoard/writeBoard");
		dic.Add(Url_Type.BoardEditBoard, "/apiBoard/editBoard");
		dic.Add(Url_Type.BoardDelBoard, "/apiBoard/delBoard");
		dic.Add(Url_Type.BoardGetComment, "/apiBoard/getComment");
		dic.Add(Url_Type.BoardWriteComment, "/apiBoard/writeComment");
		dic.Add(Url_Type.BoardDelComment, "/apiBoard/delComment");
		dic.Add(Url_Type.BoardGetRenewMyList, "/apiBoard/getRenewMyList");
		
		dic.Add(Url_Type.RankingCharm, "/apiRanking/charm");
		dic.Add(Url_Type.RankingNice, "/apiRanking/nice");
		dic.Add(Url_Type.RankingTeaTime, "/apiRanking/gTeatime");
		dic.Add(Url_Type.RankingQuiz, "/apiRanking/gDialog");
		
		dic.Add(Url_Type.GuestBookGetList, "/apiGuestBook/getList");
		dic.Add(Url_Type.GuestBookAddComments, "/apiGuestBook/addComments");
		dic.Add(Url_Type.GuestBookDeleteComments, "/apiGuestBook/deleteComments");
		dic.Add(Url_Type.GuestBookGuestHistory, "/apiGuestBook/guestHistory");
		
		dic.Add(Url_Type.MiniGameStartGame, "/apiMiniGame/startGame");
		dic.Add(Url_Type.MiniGameEndGame, "/apiMiniGame/endGame");
		dic.Add(Url_Type.MiniGameStartBonusGame, "/apiMiniGame/startBonusGame");
        dic.Add(Url_Type.MiniGame2GetStartScene, "/apiMiniGame2/getStartScene");
        dic.Add(Url_Type.MiniGame2StartTeaTime, "/apiMiniGame2/startTeaTime");
        dic.Add(Url_Type.MiniGame2StartDialog, "/apiMiniGame2/startDialog");
        dic.Add(Url_Type.MiniGame2EndGame, "/apiMiniGame2/endGame");
		
		dic.Add(Url_Type.MyRoomGetUserInfo, "/apiMy/getUserInfo");
		dic.Add(Url_Type.MyRoomGetUserInfoRandom, "/apiMy/getUserInfoRand");
		dic.Add(Url_Type.MyRoomGetUserStats, "/apiMy/getUserstats");
		
		dic.Add(Url_Type.AlarmGetAlarmList, "/apiAlarm/getAlarmList");
		dic.Add(Url_Type.AlarmGetAlarmState, "/apiAlarm/getAlarmState");
		
		dic.Add(Url_Type.NiceSetNiceSend, "/apiNice/setNiceSend");
		
		dic.Add(Url_Type.ResourceLastVersion, "/apiResource/lastVersion");
		dic.Add(Url_Type.ResourceLastResource, "/apiResource/lastResource");
		dic.Add(Url_Type.ResourceLastFiles, "/apiResource/lastFiles");
        dic.Add(Url_Type.ResourceLastVoice, "/apiVoiceResource/lastVoice");
		
		dic.Add(Url_Type.TutorialSetGachaTicket, "/apiTutorial/setGachaTicket");
		dic.Add(Url_Type.TutorialGetGachaItem, "/apiTutorial/getGachaItem");
		dic.Add(Url_Type.TutorialGetPresent, "/apiTutorial/getPresent");
		dic.Add(Url_Type.TutorialSetAvatar, "/apiTutorial/setAvatar");
		dic.Add(Url_Type.TutorialSendNice, "/apiTutorial/sendNice");
		dic.Add(Url_Type.TutorialMovePresent, "/apiTutorial/movePresent"); 
		dic.Add(Url_Type.TutorialFinishFashion, "/apiTutorial/finishFashion");
		dic.Add(Url_Type.TutorialMiniGame, "/apiTutorial/finishMiniGame");
		dic.Add(Url_Type.TutorialFinishReform, "/apiTutorial/finishReform");
		dic.Add(Url_Type.TutorialFinishSnap, "/apiTutorial/finishSnap");
		dic.Add(Url_Type.TutorialFinishClub, "/apiTutorial/finishClub");
		dic.Add(Url_Type.TutorialFinishBoard, "/apiTutorial/finishBoard");
		dic.Add(Url_Type.TutorialGetTutorialUserInfo, "/apiTutorial/getTutorialUserInfo");
		dic.Add(Url_Type.TutorialSendScope, "/apiTutorial/tutorialUseScope");

		dic.Add(Url_Type.BonusLoginBonus, "/apiEvent/userAttendanceCheck");
		
		dic.Add(Url_Type.KakaoPostKakaoStory, "/apiKakao/postKakaoStory");
		
	    dic.Add(Url_Type.FacebookLogin, "/apiFacebook/login");
	    dic.Add(Url_Type.FacebookGetGuestId, "/apiFacebook/getGuestId");
		dic.Add(Url_Type.FacebookFacebookInviteCheck, "/apiFacebook/facebookInviteCheck");
		dic.Add(Url_Type.FacebookGameFriendList, "/apiFacebook/GameFriendList");
		dic.Add(Url_Type.FacebookFacebookInviteCnt, "/apiFacebook/facebookInviteCnt");
		dic.Add(Url_Type.FacebookFacebookInvite, "/apiFacebook/facebookInvite");
        
        dic.Add(Url_Type.CouponUseCoupon, "/apiCoupon/useCoupon");
        
        //크로스 플렛폼으로 이전될 유저의 재화 데이터를 서버에 받아옴.
        dic.Add(Url_Type.EventCSGold, "/apiEvent/crossPlatformGold");
        
        dic.Add(Url_Type.NewCharEndStage, "/apiNewCharacter/endStage");
        dic.Add(Url_Type.NewCharEndScene, "/apiNewCharacter/endScene");
	}
	
	/// <summary>
	/// Draws the loading overlay whenever gm exists. With no network, it shows a popup whose OK
	/// button calls this same overload again with the same arguments, so the reachability check
	/// repeats on each press.
	/// </summary>
	public void SendPacket(string[] param, Url_Type type, GameObject obj, Func<Url_Type, string, bool> func)
    {
		if (Application.internetReachability == NetworkReachability.NotReachable)
        {
			csPopup.showPopupOK(string.Empty, string.Empty, "Is not connected to the network", delegate(string a) { SendPacket(param, type, obj, func); });
			return;
		}

        _isConnect = true;
        if (gm != null)
        {
            // The overlay is attached to the object tagged "MainPanel".
            gm.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
        }
        StartCoroutine(send(param, type, obj, func, null));
    }
	
	/// <summary>
	/// Passing false for draw_loading skips the overlay, although send still calls gm.StopLoading
	/// when it ends. The no-network retry goes through the first overload, so a retried request
	/// draws the overlay whenever gm exists, whatever draw_loading was.
	/// </summary>
	public void SendPacket(string[] param, Url_Type type, GameObject obj, bool draw_loading, Func<Url_Type, string, bool> func)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
			csPopup.showPopupOK(string.Empty, string.Empty, "Is not connected to the network", delegate(string a) { SendPacket(param, type, obj, func); });
			return;
		}

        _isConnect = true;
        if (draw_loading)
        {
			gm.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
        }
        StartCoroutine(send(param, type, obj, func, null));
    }
	
	
	
	/// <summary>
	/// With errorFunc given, send reports non-200 codes, empty or undecodable replies and transport
	/// failures to errorFunc instead of func, and shows no popup of its own for them. On timeout,
	/// func and a popup are still used.
	/// </summary>
	public void SendPacket(string[] param, Url_Type type, GameObject obj, Func<Url_Type, string, bool> func, Func<Url_Type, string, bool> errorFunc)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
			csPopup.showPopupOK(string.Empty, string.Empty, "Is not connected to the network", delegate(string a) { SendPacket(param, type, obj, func, errorFunc); });
			return;
		}

        _isConnect = true;
		gm.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
        StartCoroutine(send(param, type, obj, func, errorFunc));
    }

    /// <summary>
    /// Runs one request from start to end: it builds the form, posts it, waits up to the timeout,
    /// then decodes the reply and dispatches it by status code.
    /// </summary>
    private IEnumerator send(string[] param, Url_Type type, GameObject obj, Func<Url_Type, string, bool> func, Func<Url_Type, string, bool> errorFunc)
    {
		// This check only logs; the lookups of dic[type] below still index the table with the same
		// key.
		if (dic.ContainsKey(type) == false)
		{
			Debug.LogError("NO Define type = " + type);
		}
		
        string strRecv = string.Empty;        
        WWWForm form = InitForm();

        // param is a flat list of alternating names and values. For {"a","1","b","2"}, Length*0.5
        // is 2, so i takes 0 and 1 and adds a=1 and b=2. Fewer than two entries add nothing. These
        // pairs follow the common fields from InitForm.
        if (param.Length >= 2)
        {
            for (int i = 0; i < param.Length * 0.5f; i++)
            {
                form.AddField(csFileManager.EncriptString(param[i * 2]), csFileManager.EncriptString(param[i * 2 + 1]));
            }
        }
        if (C.IsShowNetworkDebugLog)
        {
	        MyDebug.Log(strURL + dic[type]);
        }
		
		// Builds a comma-joined copy of the unencrypted params for the debug log; the example
		// above logs "a,1,b,2,".
		string debugParam = string.Empty;
		for (int i = 0; i < param.Length; i++)
			debugParam += (param[i] + ",");
		
		if (C.IsShowNetworkDebugLog)
		{
			MyDebug.Log(debugParam);
		}
		
		// Because a WWWForm is given, this is a POST to the base address plus the type's path.
		WWW w = new WWW(strURL + dic[type], form);
		// sum adds up Time.deltaTime each frame, so the 30-second limit is counted in scaled game
		// time and follows Time.timeScale.
		float sum = 0;
		float timeout = 30f;
		while(!w.isDone)
		{
			// Past the limit, func is given Error with the ER00002 text, the flag and overlay are
			// cleared, and the popup's OK button restarts send with the same arguments. That
			// restart skips SendPacket's reachability check and DrawLoading.
			if (sum > timeout)
			{
				// StopCoroutine with a name only stops coroutines started by that name. This one
				// is started with an IEnumerator, so the yield break below is what actually ends
				// this send.
				StopCoroutine("send");
				func(Url_Type.Error, csGameManager.GetLoadingString("ER00002"));
	        	 _isConnect = false;
	        	gm.StopLoading();
				csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetLoadingString("ER00002"), delegate(string a) { StartCoroutine(send(param, type, obj, func, errorFunc)); });
				// Releases the unfinished request before the coroutine ends.
				w.Dispose();
				yield break;
			}
			sum += Time.deltaTime;
			yield return 0;
		}
		
        // Execution reaches here only when the request finished before the timeout. Yielding the
        // WWW waits until it finishes.
        yield return w;
        // An empty w.error means the transfer succeeded; a server-level failure is then judged by
        // the JSON code.
        if (string.IsNullOrEmpty(w.error))
        {
			MyDebug.Log("w.text : " + w.text);
			 
			try
			{
				strRecv = Encoding.Default.GetString(w.bytes);
				strRecv = csFileManager.DecriptString(strRecv);
				strRecv = strRecv.Replace("\\/", "/");
				strRecv = ReadSlashedString(new StringReader(strRecv));
			}
			catch
			{
				// Execution continues after this catch. strRecv keeps whatever the last successful
				// step produced and is still checked below, so an empty value also passes through
				// the empty-reply branch.
				if (errorFunc == null)
	        	{
		            if (func != null)
		            {
		    			func(Url_Type.Error, csGameManager.GetLoadingString("ER00002"));
		            }
		    		MyDebug.Log(w.error);
		    		csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetLoadingString("ER00002"));
	        	}
	        	else
	        	{
	        		errorFunc(Url_Type.Error, csGameManager.GetLoadingString("ER00002"));
	        	}
			}
            MyDebug.Log(strRecv);
	       	
	       	// A null or empty reply skips JSON parsing and goes to the error branch further down.
	       	if (strRecv != null && !strRecv.Equals(string.Empty))
	     	{
				JSONObject jso = new JSONObject(strRecv);
				if (jso != null)
				{
					 // jsoUtil.jsoCode reads the reply's status code. Only 200 hands func the
					 // request's own type together with the full reply text.
					 switch(jsoUtil.jsoCode(jso))
			       	{
			       		case 200: // 성공
			       		{
			        		func(type, strRecv);
				        	break;
			       		}
						// Neither callback runs for this code; both popup buttons quit the app
						// through evShutdown.
						case 9000: // 강제 업데이트
						{
							csPopup.showPopupOK(string.Empty, string.Empty, jsoUtil.jsoStringRead(jso, "res_message"), evShutdown, evShutdown);
							break;
						}
						// Neither callback runs for this code; the value at res_data.url is given
						// to the popup, and both buttons go to evMoveStore.
						case 9200: // 마켓 전용
						{
							String utl = jsoUtil.jsoStringRead(jso, kRESDATA, "url");
							csPopup.showPopupOK(
								utl,
								string.Empty, 
								jsoUtil.jsoStringRead(jso, "res_message"),
								evMoveStore,
								evMoveStore);
							break;
						}
						// Any other code counts as a server-side failure. With no errorFunc, func
						// gets Error plus the raw reply and a popup shows res_message. With
						// errorFunc, it gets the request's real type instead of Error, which lets
						// ReceiveError show the server's message.
						default:
						{
							if (errorFunc == null)
				        	{
					    		func(Url_Type.Error, strRecv);
				    			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, jsoUtil.jsoStringRead(jso, "res_message"));
				        	}
				        	else
				        	{
				        		errorFunc(type, strRecv);
				        	}
				        	break;
						}
			       	}					
				}
	     	}
	     	else
	     	{
				// Empty reply: no JSON is available, so the callbacks receive the empty text and
				// the fallback popup only has an "Error" title.
				if (errorFunc == null)
	        	{
	        		func(Url_Type.Error, strRecv);
	    			csPopup.showPopup(ePOPUP_TYPE.OK, "Error", string.Empty);
	        	}
	        	else
	        	{
	        		errorFunc(Url_Type.Error, strRecv);
	        	}
	     	}
        }
        else
        {
        	// Transport failure: the callbacks get the w.error text rather than JSON. Because the
        	// type is Error, ReceiveError shows the generic ER00002 text for it.
        	if (errorFunc == null)
        	{
	        	if (C.IsShowNetworkDebugLog)
				{
		    		MyDebug.Log(w.error.ToString());
				}
	    		func(Url_Type.Error, w.error.ToString());
	    		csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetLoadingString("ER00002"));
        	}
        	else
        	{
        		errorFunc(Url_Type.Error, w.error.ToString());
        	}
        }
        // Reached on every path except the timeout, which clears the flag and overlay itself
        // before its yield break.
        _isConnect = false;
        gm.StopLoading();
    }
	
	
    /// <summary>
    /// Builds the fields sent with every request. Each name and value goes through
    /// csFileManager.EncriptString, except "_enc_type", which is sent as plain text "1". send
    /// appends the caller's pairs after these fields.
    /// </summary>
    public WWWForm InitForm()
    {
        string strDevice = C.getDevice();
        WWWForm form = new WWWForm();
        string strMarket = string.Empty;
        // Maps the market to a one-letter code. A marketType not listed leaves the code empty, and
        // "_market" is still sent with that empty value.
        switch (gi.marketType)
        {
            case MaketType.ANDROID:
                strMarket = "A";
                break;
            case MaketType.IPHONE:
                strMarket = "I";
                break;
            case MaketType.KT:
                strMarket = "O";
                break;
            case MaketType.SK:
                strMarket = "T";
                break;
            case MaketType.LG:
                strMarket = "U";
                break;
            case MaketType.PC:
                strMarket = "P";
                break;
            case MaketType.Naver:
                strMarket = "N";
                break;
            case MaketType.Rakuten:
                strMarket = "R";
                break;
        }
       	form.AddField(csFileManager.EncriptString("_access_token"), csFileManager.EncriptString(gi.UserInfo.AccessToken)); 
		// When C.IsSampleAutoLogin is set, C.AutoLoginId replaces the stored user id; the access
		// token still comes from gi.UserInfo.
		if (C.IsSampleAutoLogin)
        {
			form.AddField(csFileManager.EncriptString("_user_id"), csFileManager.EncriptString(C.AutoLoginId));
        }
        else
        {
       		form.AddField(csFileManager.EncriptString("_user_id"), csFileManager.EncriptString(gi.UserInfo.UserID));
        }
       	form.AddField(csFileManager.EncriptString("_app_id"), csFileManager.EncriptString(gi.appID));
       	form.AddField(csFileManager.EncriptString("_app_ver"), csFileManager.EncriptString(Extras.GetAppVersion()));
       	form.AddField(csFileManager.EncriptString("_device"), csFileManager.EncriptString(strDevice));
       	form.AddField(csFileManager.EncriptString("_os"), csFileManager.EncriptString(SystemInfo.operatingSystem));
       	form.AddField(csFileManager.EncriptString("_market"), csFileManager.EncriptString(strMarket));
       	form.AddField(csFileManager.EncriptString("_uuid"), csFileManager.EncriptString(Extras.GetUniqueID()));
       	form.AddField(csFileManager.EncriptString("_nation"), csFileManager.EncriptString(C.getNation()));
       	form.AddField(csFileManager.EncriptString("_lang"), csFileManager.EncriptString(C.getLanguage()));
       	form.AddField("_enc_type", "1");
        return form;
    }
    
    /// <summary>
    /// Meant for use inside callbacks. For type Error it shows the generic ER00002 popup. Any other
    /// type is parsed as a JSON reply and its res_message is shown, with actionOk and actionBack
    /// attached. It returns false, with no popup, only for a non-Error type whose message is null
    /// or empty; otherwise it returns true. Example: send's default branch with errorFunc set
    /// passes (type, reply), which lands in the second case.
    /// </summary>
    public bool ReceiveError(Url_Type type, string errorMessage, csPopup.PopupActionOk actionOk, csPopup.PopupActionBack actionBack)
    {
		if (type == Url_Type.Error)
		{
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetLoadingString("ER00002"), actionOk, actionBack);
		}
		else
		{
			if (errorMessage == null || errorMessage.Equals(string.Empty))
			{
				return false;
			}
	    	JSONObject jso = new JSONObject(errorMessage);  
			csPopup.showPopupOK(string.Empty, string.Empty, jsoUtil.jsoStringRead(jso, "res_message"), actionOk, actionBack);
		}
        return true;
    }
    
    
    //Convert slashed text into normal text.
    public string ReadSlashedString(TextReader reader)
    {
        // 32 is only the starting capacity; the builder grows as needed.
        StringBuilder strbuf = new StringBuilder(32);
        bool escaping = false;
        while (true)
        {
            int read = reader.Read();
            // Read returns -1 at the end of the text; a lone backslash at the very end is dropped.
            if (read == -1)
                break;
            
            char ch = (char)read;
            
            if (escaping == false)
            {
                if (ch == '\\')
                    escaping = true;
                else strbuf.Append(ch);
            }
            else
            {
                switch (ch)
                {
                    case 'U':
                    case 'u':
                        char[] buf = new char[4];
                        reader.Read(buf, 0, 4);
                        ch = (char)Convert.ToInt32(new string(buf), 16);
                        strbuf.Append(ch);
                        break;
                    default:
                        break;
                }
                
                // Escaping always ends after one character, whether that character was used or
                // dropped.
                escaping = false;
            }
        }
        
        return strbuf.ToString();
    }
    
    
    // 업데이트 버튼 이벤트 처리
	void evShutdown(string key)
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Popup handler for code 9200: it treats key as the store address, encodes it with
	/// SchemeCreater.stringEncodeUTF8, opens it with Application.OpenURL, then quits.
	/// </summary>
	void evMoveStore(string key)
	{
		string url = SchemeCreater.stringEncodeUTF8(key);
		Application.OpenURL(url);
		Application.Quit();
	}
}
