// The player's scene table: for each scene name in csGameManager's scene dictionary, the game's class that the
// scene's root object holds and the tag of that object. Scenes and prefabs are engine assets and are not written;
// the engine stand-in fills the class's unset fields with placeholders as the scene's data would have. Beside the
// scenes, the tables below hold only the facts of the scenes' and prefabs' data that a job cannot run without
// (a prefab's script, a list's elements, an array's length, an object found by name), each said where it is used.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
    static readonly Dictionary<string, string> scenes = new Dictionary<string, string>
    {
        { "Miretra", "csMiretra" },
        { "Meldadex", "csMeldadex" },
        { "Opening", "csOpening" },
        { "Login", "csLogin" },
        { "Animation", "csAnimation" },
        { "TopPage", "csTopPage" },
        { "MyRoom", "csInitMyRoom" },
        { "MyClothes", "csMyClothes" },
        { "Remake", "csRemake" },
        { "Store", "csStore" },
        { "Album", "csAlbum" },
        { "ReadyStory", "csReadyStory" },
        { "LoadStory", "csLoadStory" },
        { "Story", "csStory" },
        { "Ending", "csEnding" },
        { "Setting", "csSetting" },
        { "Friend", "csFriend" },
        { "FanClub", "csFanClub" },
        { "Event", "csEvent" },
        { "Gacha", "csGacha" },
        { "MailBox", "csMailboxTop" },
        { "ChangeChara", "csChangeChara" },
        { "FashionCheck", "csFashionCheck" },
        { "FashionCheckStory", "csFashionCheckStory" },
        { "Mission", "csMission" },
        { "EventStory", "csEventStory" },
        { "ChangeRoot", "csChangeRoot" },
        { "ChangeWork", "csChangeWork" },
        { "Ranking", "csRanking" },
        { "FriendRoom", "csFriendRoom" },
        { "Board", "csBoard" },
        { "MiniGameStory", "csMiniGameStory" },
        { "MiniGameTeaTime", "csMiniTeaTimeManager" },
        { "MiniGameQuiz", "csMiniQuizManager" },
        { "Help", "csHelp" },
        { "ResourcesDownload", "csResourcesDownload" },
        { "Collect", "csCollect" },
        { "EventLoveData", "csEventLoveData" },
        { "EventIntro", "csSceneBase" },
    };

    /// <summary>Other root objects a scene holds, built before its main object: the object's name (with "#Tag" where
    /// the code finds it by its tag), then the classes it holds. The code finds them by name and keeps them across loads.</summary>
    static readonly Dictionary<string, string[][]> otherRoots = new Dictionary<string, string[][]>
    {
        // the first scene holds the game manager, which keeps itself across loads (csGameManager.MoveToGameManagerCreateScene)
        { "Miretra", new[] { new[] { "GameManager#GameManager", "csGameManager" } } },
        { "Store", new[] { new[] { "StoreMain", "csStoreMain" } } },
        { "LoadStory", new[] { new[] { "LoadStoryManager", "csLoadStoryManager" }, new[] { "StoryDatas", "csStoryDatas", "csStoryDataManager" } } },
        // the album's fashion record puts its avatar under the object named AvatarW
        { "Album", new[] { new[] { "AvatarW" } } },
        // the collection exchange panel of the Collect scene
        { "Collect", new[] { new[] { "CollectMain", "csCollectMain" } } },
        // my room: the places of its two avatars, the panel dragged between the room and the love data, and the
        // room the move tutorials open on
        { "MyRoom", new[] { new[] { "AvatarW" }, new[] { "AvatarM" }, new[] { "DragPanel#DragPanel" }, new[] { "Room#Room" } } },
        // the fashion check puts its avatar under the object named AvatarW
        { "FashionCheck", new[] { new[] { "AvatarW" } } },
    };

    /// <summary>Objects a scene's main object held as children, built with it: the child's name, then the classes it holds.</summary>
    static readonly Dictionary<string, string[][]> mainChildren = new Dictionary<string, string[][]>
    {
        // the board's screen (its lists and a post's page) under the scene's csBoard
        { "Board", new[] { new[] { "BoardMain", "csBoardMain" } } },
    };

    /// <summary>The name of a scene's main object where the code finds it by another name than the scene's.</summary>
    static readonly Dictionary<string, string> rootNames = new Dictionary<string, string>
    {
        { "Friend", "csFriend" },
    };

    /// <summary>Tag of every scene's root object: the code finds the scene's panel by it.</summary>
    public const string RootTag = "MainPanel";

    /// <summary>The message each iTween event sends at its end, by the event's name (an event held in a script's
    /// field by the field's name), as the scene's data set it; the callers' comments name them.</summary>
    public static readonly Dictionary<string, string> TweenCompletions = new Dictionary<string, string>
    {
        { "TimerScale", "resetScale" },            // csMiniGamePlayTimer
        { "TimerScaleReverse", "resetScaleFlag" }, // csMiniGamePlayTimer
        { "Left", "OnCompleteMove" },              // csTeaItem
        { "Right", "OnCompleteMove" },             // csTeaItem
        { "StartScale", "ScaleStep01" },           // csMiniGameSliceObj
        { "MoveUp", "MoveEnd" },                   // csMiniGameTouchScore
        { "_twEvent", "setSkipOn" },               // csMiniGameTimeOver
        { "tweenEv_heart", "EndHeartAnimation" },  // csAniCheckHeartObj
        { "_twEventMove", "FadeIn" },              // csAnimationHeart
        { "Ready", "OnChangeSprite" },             // csStartGame: its banner's own event (named here)
        { "Down", "OnComplete" },                  // csStartGame
        { "Appear", "OnComplete" },                // csTimeOver: its banner's own event (named here)
    };

    /// <summary>Prefabs the code finds by tag once instantiated.</summary>
    public static readonly Dictionary<string, string> PrefabTags = new Dictionary<string, string>
    {
        { "Prefabs/Util/GameManager", "GameManager" },
    };

    /// <summary>The scripts of prefabs whose copies the code asks for one by a class it derives from, or only copies
    /// ("name:Class": on a child of that name).</summary>
    public static readonly Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>
    {
        { "Prefabs/Store/StoreListItem", new[] { "csStoreListItem" } },
        { "Prefabs/Friend/FriendListItem", new[] { "csFriendListItem" } },
        { "Prefabs/Friend/FriendInviteListItem", new[] { "csFriendListItem" } },
        { "Prefabs/FanClub/FanclubCommentListItem", new[] { "csFanclubCommentListItem" } },
        { "Prefabs/FanClub/FanclubClubListItem", new[] { "csFanclubClubListItem" } },
        { "Prefabs/FanClub/FanclubMemListItem", new[] { "csFanclubMemListItem" } },
        { "Prefabs/MyRoom/MessageBoard", new[] { "csMessageBoard" } },
        { "Prefabs/Friend/FriendInvitePopup", new[] { "csFriendInvitePopup" } },
        { "Prefabs/Friend/SelectSNSPop", new[] { "csSelectSNS" } },
        { "Prefabs/Common/CoinListItem", new[] { "csBuyCoinListItem" } },
        { "Prefabs/Common/BuyCoin_Google", new[] { "csBuyCoin", "CoinList:csCoinManager" } },
        { "Prefabs/Common/BuySaleListItem", new[] { "csBuySaleListItem" } },
        // the log-in screens (csLogin and its panels open them without asking for their script)
        { "Prefabs/Login/LoginInitialAvatar", new[] { "csLoginInitialAvatar" } },
        // the ID log-in screen (csLoginSignName's loader names the same prefab, but nothing calls it)
        { "Prefabs/Login/LoginLogin", new[] { "csLoginLogin" } },
        { "Prefabs/Login/LoginAccountInfoSearch", new[] { "csLoginAccountInfoSearch" } },
        { "Prefabs/Login/LoginCreateName", new[] { "csLoginCreateName" } },
        { "Prefabs/Login/LoginSignIDNICK", new[] { "csLoginSignIDNICK" } },
        { "Prefabs/Login/LoginSignComplete", new[] { "csLoginSignComplete" } },
        { "Prefabs/Login/LoginSignEMail", new[] { "csLoginSignEMail" } },
        { "Prefabs/Login/LoginSelectChar", new[] { "csLoginSelectChar" } },
        { "Prefabs/Login/LoginCharInfoChangeMode", new[] { "csLoginCharInfo" } },
        { "Prefabs/TopPage/LoginBonus", new[] { "csLoginBonus" } },
        { "Prefabs/MyRoom/MyRoom", new[] { "csMyRoom" } },
        { "Prefabs/MyRoom/MyRoomLove", new[] { "csMyRoom" } },
        { "Prefabs/Tutorial/TutorialMyRoom", new[] { "csTutorial" } },
        // the music (and voice) player: its source loops (csObjBGM.PlayVoice turns the loop off for a voice)
        { "Prefabs/Common/ObjBGM", new[] { "UnityEngine.AudioSource loop=True", "csObjBGM" } },
        { "Prefabs/MyRoom/MyRoomNewInfoListItem", new[] { "csMyRoomNewInfoListItem" } },
        { "Prefabs/Setting/CouponPopup", new[] { "csCouponPopup" } },
        { "Prefabs/MyRoom/PanelAvatarW", new[] { "csAvatarW" } },
        { "Prefabs/MyRoom/PanelAvatarM", new[] { "csAvatarM" } },
        { "Prefabs/MyClothes/ClothesListItem", new[] { "csClothesListItem" } },
        { "Prefabs/MyClothes/SnapListItem", new[] { "csSnapListItem" } },
        { "Prefabs/Remake/RemakeListItem", new[] { "csRemakeListItem" } },
        // the gacha's views, which the views opening one another instantiate without asking for their script
        { "Prefabs/Gacha/GachaTop", new[] { "csGachaTop" } },
        { "Prefabs/Gacha/GachaStoryList", new[] { "csGachaStoryList" } },
        { "Prefabs/Gacha/GachaCollectionList", new[] { "csGachaCollectionList" } },
        { "Prefabs/Gacha/GachaGetListItem", new[] { "csGachaGetListItem" } },
        { "Prefabs/Gacha/GachaStoryListItem", new[] { "csGachaStoryListItem" } },
        { "Prefabs/Gacha/GachaCollectionListItem", new[] { "csGachaCollectionListItem" } },
        // the ranking screen and its tabs (the controller on its child Tab); a ranking row
        { "Prefabs/Ranking/RankingMain", new[] { "csRankingMain", "Tab:csTabControllerA" } },
        { "Prefabs/Ranking/RankingListItem", new[] { "csRankingListItem" } },
        // the event screens the Event scene and its list open without asking for their script; an event list row
        { "Prefabs/Event/EventList", new[] { "csEventList" } },
        { "Prefabs/Event/EventListItem", new[] { "csEventListItem" } },
        { "Prefabs/Event/EventSubStory", new[] { "csEventSubStory" } },
        { "Prefabs/Event/EventStoryGacha", new[] { "csEventStoryGacha" } },
        { "Prefabs/Event/EventCollectStory", new[] { "csEventCollectStory" } },
        // the board's rows: a post, a bookmarked post, a post of the admin list
        { "Prefabs/Board/BoardListItem", new[] { "csBoardListItem" } },
        { "Prefabs/Board/BoardBookmarkListItem", new[] { "csBoardBookmarkListItem" } },
        { "Prefabs/Board/BoardAdminListItem", new[] { "csBoardAdminListItem" } },
        // the mailbox's present rows; the settings screen (the Setting scene's main panel, and the top page's
        // settings); the help popups and screens, and a row of the manual's and the FAQ's lists; the notice popup
        // and its rows
        { "Prefabs/MailBox/PresentListItem", new[] { "csMailBoxListItem" } },
        { "Prefabs/Setting/SettingMain", new[] { "csSettingSetting" } },
        { "Prefabs/Setting/Setting", new[] { "csSettingSetting" } },
        { "Prefabs/Help/SelectHelp", new[] { "csSelectHelp" } },
        { "Prefabs/Help/TipAll", new[] { "csTipAll" } },
        { "Prefabs/Help/TutorialAll", new[] { "csTutorialAll" } },
        { "Prefabs/Help/HelpTop", new[] { "csHelpTop" } },
        { "Prefabs/Help/HelpDefault", new[] { "csHelpDefault" } },
        { "Prefabs/Help/HelpManual", new[] { "csHelpManual" } },
        { "Prefabs/Help/HelpFAQ", new[] { "csHelpFAQ" } },
        { "Prefabs/Help/HelpManualListItem", new[] { "csWebViewPop" } },
        { "Prefabs/Notice/NoticeListPop", new[] { "csNoticeListPop" } },
        { "Prefabs/Notice/NoticeListPopItem", new[] { "csNoticeListPopItem" } },
    };

    /// <summary>Lengths of the arrays a scene's or prefab's script held, where a job cannot run without elements.</summary>
    public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
    {
        { "csLoveData+LoveDataManager.pendant", 13 },
        { "csLoveData+LoveDataManager.pendant14", 2 },
        { "csLoveData+LoveDataManager.pendant15", 2 },
        { "csLoveData+LoveDataManager.pendant16", 4 },
        { "csLoveTicket.spriteHearts", 5 },
        { "csEventLoveData+LoveDataManager.pendant", 5 },
        { "csBuySaleListManager.num2items", 2 },
        { "csBuySaleListManager.num3items", 3 },
        { "csBuySaleListManager.itemObjs", 4 },
        { "csStoryStatusManager.spriteHearts", 5 },
        // a ranking tab's rewards: the first place, the next places, the rest
        { "csRankingListBase._labelRankings", 3 },
        { "csRankingListBase._labelRewards", 3 },
        { "csRankingListBase._textureRewords", 3 },
        // the board's new-post markers: the player's posts, then the four kinds
        { "csBoardMain.objNew", 5 },
    };

    /// <summary>Elements of the lists and arrays a scene's or prefab's script held, where the code tells them apart:
    /// by "path.field" (the holding object's path from its root), a child's name, "name:Class" for one holding that
    /// script, "-name" for one held inactive; for strings the text.</summary>
    public static readonly Dictionary<string, string[]> Elements = new Dictionary<string, string[]>
    {
        // the first avatar: four hair styles, four faces and three skin colours (items of t_avatar_item), one
        // panel and one selection frame for each of the three
        { "LoginInitialAvatar._hearList", new[] { "Hair01:csInitAvatarItem _itemId=100101", "Hair02:csInitAvatarItem _itemId=100102",
            "Hair03:csInitAvatarItem _itemId=100103", "Hair04:csInitAvatarItem _itemId=100104" } },
        { "LoginInitialAvatar._faceList", new[] { "Face01:csInitAvatarItem _itemId=100201", "Face02:csInitAvatarItem _itemId=100202",
            "Face03:csInitAvatarItem _itemId=100203", "Face04:csInitAvatarItem _itemId=100204" } },
        { "LoginInitialAvatar._colorList", new[] { "Skin01:csInitAvatarItem _itemId=100301", "Skin02:csInitAvatarItem _itemId=100302",
            "Skin03:csInitAvatarItem _itemId=100303" } },
        { "LoginInitialAvatar._panels", new[] { "PanelHair", "PanelFace", "PanelSkin" } },
        { "LoginInitialAvatar._frame", new[] { "FrameHair", "FrameFace", "FrameSkin" } },
        // the three characters to choose, and their pictures in the info popup (then the new characters' ones)
        { "LoginSelectChar._charList", new[] { "SelectChar01:csSelectCharTexture _charNo=1", "SelectChar02:csSelectCharTexture _charNo=2",
            "SelectChar03:csSelectCharTexture _charNo=3" } },
        { "LoginCharInfoChangeMode._charList", new[] { "CharInfo01", "CharInfo02", "CharInfo03", "CharInfoNew01", "CharInfoNew02", "CharInfoNew03" } },
        // a row of my room's new-info list, by csMyRoomNewInfoListItem's index
        { "MyRoomNewInfoListItem._changeActiveList", new[] { "label_content", "sprite_icon", "obj_button" } },
        // the login bonus board: 28 day slots
        { "LoginBonus._items", new[] { "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot",
            "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot", "Slot" } },
        // the friend screen's tabs: friends, Kakao friends, followers, recommended users, invite, Kakao invite
        { "csFriend/_tab._contentList", new[] { "FriendList:csFriendList", "KatokFriendList:csFriendKatokList", "FollowerList:csFollowerList",
            "RecommandList:csRecommandList", "InviteList:csFriendInvite", "KatokInviteList:csFriendInvite" } },
        { "csFriend/_tab._btnList", new[] { "btnFriend", "btnKatokFriend", "btnFollower", "btnRecommand", "btnInvite", "btnKatokInvite" } },
        { "csFriend/_tab._normalImageName", new[] { "tab_friend", "tab_katok_friend", "tab_follower", "tab_recommand", "tab_invite", "tab_katok_invite" } },
        { "csFriend/_tab._highlightImageName", new[] { "tab_friend_on", "tab_katok_friend_on", "tab_follower_on", "tab_recommand_on", "tab_invite_on", "tab_katok_invite_on" } },
        // a friend row's parts, by csFriendListItem's index
        { "FriendListItem._changeActiveList", new[] { "-btn_addFriend", "-btn_delFriend", "-btn_sendCandy", "-sprite_noActive",
            "label_name", "label_info", "label_date", "texture_pic", "-sprite_noCandy", "-btn_invite" } },
        { "FriendInviteListItem._changeActiveList", new[] { "-btn_addFriend", "-btn_delFriend", "-btn_sendCandy", "-sprite_noActive",
            "label_name", "label_info", "label_date", "texture_pic", "-sprite_noCandy", "btn_invite" } },
        // a visited room: the nice button's states (csFriendRoom.DiaType), the friend button's (FriendType), both avatars' parts
        { "FriendRoom._objDias", new[] { "btnNice", "spriteNiceUsed", "spriteNiceDisable" } },
        { "FriendRoom._objFriendBtns", new[] { "btnAddFriend", "spriteFriend", "spriteRequested", "spriteWait" } },
        { "FriendRoom/objAvatarW._arrayParts", new[] { "BO _kind=BO", "HU _kind=HU", "FA _kind=FA", "HM _kind=HM", "SO _kind=SO", "SH _kind=SH", "DR _kind=DR", "GR _kind=GR", "NG _kind=NG", "ER _kind=ER", "GL _kind=GL", "CA _kind=CA", "MO _kind=MO" } },
        { "FriendRoom/objAvatarM._arrayParts", new[] { "BO _kind=BO", "SO _kind=SO", "SH _kind=SH", "DR _kind=DR", "MA _kind=MA", "GR _kind=GR", "NG _kind=NG", "GL _kind=GL", "CA _kind=CA", "MO _kind=MO" } },
        // the message board's tabs: visits, messages
        { "MessageBoard/_tab._contentList", new[] { "VisitList:csMessageboardVisit", "MessageList:csMessageboardMessage" } },
        { "MessageBoard/_tab._btnList", new[] { "btnVisit", "btnMessage" } },
        { "MessageBoard/_tab._normalImageName", new[] { "tab_visit", "tab_message" } },
        { "MessageBoard/_tab._highlightImageName", new[] { "tab_visit_on", "tab_message_on" } },
        // the store's kind tabs; its swap panels: "1" the items screen, "2" the sets
        { "Store/_women/_category._items", new[] { "tabHM _kind=HM", "tabFA _kind=FA", "tabDR _kind=DR", "tabSH _kind=SH",
            "tabMO _kind=MO", "tabAC _kind=AC", "tabMA _kind=MA", "tabITEM _kind=ITEM", "tabSET _kind=SET" } },
        { "Store/_women/_category/_swapPanelManager.objPanels", new[] { "FashionPanel", "MyItemsTop:csMyItemsTop", "SetPanel" } },
        // a store row's parts, by csStoreListItem's index; the bought item's cell
        { "Store/GachaGetItem/_oneItem._changeActiveList", new[] { "texture_item" } },
        // the gacha's drawn-item cells and list rows, by their indexes; the collection screen's item slots
        { "Gacha/GachaGetItem/_oneItem._changeActiveList", new[] { "texture_item" } },
        { "Event/GachaGetItem/_oneItem._changeActiveList", new[] { "texture_item" } },
        { "GachaGetListItem._changeActiveList", new[] { "texture_item" } },
        { "GachaStoryListItem._changeActiveList", new[] { "button_collectionSheet", "button_gacha", "button_read", "sprite_bg_btn",
            "sprite_bg_frame", "-texture_complete", "texture_storyImage" } },
        // an event list row's banner, by csEventListItem's index
        { "EventListItem._changeActiveList", new[] { "texture_img" } },
        // an event's sub stories: the story and set buttons of the prologue, then each character's main chapter and
        // episode (csEventSubStory.Type; greyed until the chapter is open); a collection event's story buttons
        { "csEventSubStory._spriteStory", new[] { "storyProlog", "storyMain01", "storyEpi01", "storyMain02", "storyEpi02", "storyMain03", "storyEpi03" } },
        { "csEventSubStory._spriteSets", new[] { "setProlog", "setMain01", "setEpi01", "setMain02", "setEpi02", "setMain03", "setEpi03" } },
        { "csEventCollectStory._btnStory", new[] { "btnStory01", "btnStory02", "btnStory03" } },
        { "GachaCollectionListItem._changeActiveList", new[] { "button_collectionSheet", "button_gacha", "sprite_bg_btn", "sprite_bg_frame",
            "texture_storyImage" } },
        { "CollectMain._objItems", new[] { "Item01:csCollectItem", "Item02:csCollectItem", "Item03:csCollectItem", "Item04:csCollectItem",
            "Item05:csCollectItem", "Item06:csCollectItem" } },
        { "StoreListItem._changeActiveList", new[] { "-checkBox", "label_info", "-sprite_frameOn", "-sprite_new", "texture_item",
            "label_name", "label_type", "label_price", "-obj_Discount", "label_Discount", "label_SaleCoin" } },
        // the items screen's rows: candy, love ticket, miracle ticket, love scope, closet space, recommended package
        { "Store/_women/_category/_swapPanelManager/MyItemsTop._list", new[] { "Candy _type=FullHeal", "LoveTicket _type=LoveTicket",
            "MiracleTicket _type=MiracleLoveTicket", "LoveScope _type=LoveScope", "ClosetSpace _type=AddCloset", "Recommand _type=Recommand" } },
        // the parts of a recommended package row and of a sale row, by their indexes; the sale popup's layouts
        { "Store/MyItemRecommandList/_item._changeActiveList", new[] { "obj_normal", "label_nowNormalPrice", "-obj_sale", "label_nowSalePrice",
            "label_price", "-sprite_frameOn", "texture_item" } },
        { "csBuySaleListItem._changeActiveList", new[] { "obj_normal", "label_nowNormalPrice", "-obj_sale", "label_nowSalePrice",
            "label_price", "-sprite_frameOn", "texture_item", "sprite_coin", "label_cnt" } },
        // a comment row's parts, by csFanclubCommentListItem's index
        { "FanclubCommentListItem._changeActiveList", new[] { "obj_TypeMy", "obj_TypeOther", "btn_remove01", "btn_remove02",
            "label_comment01", "label_comment02", "label_date01", "label_date02", "label_nick01", "label_nick02",
            "texture_pic01", "texture_pic02", "sprite_bg01", "btn_nice" } },
        // the fan club: a club row's and a member row's parts (the rows and the ranking's own row), by their indexes;
        // the create screen's option pairs, the first of each selected; the member list's tabs: the donation ranking,
        // the members, the join requests
        { "FanclubClubListItem._changeActiveList", new[] { "btn_btn", "label_btn", "label_cnt", "label_name", "sprite_bg", "texture_img" } },
        { "csFanclubMemListItem._changeActiveList", new[] { "obj_btnOne", "obj_btnTwo", "sprite_btnMulti", "label_date", "label_name",
            "label_redDiaNum", "label_yellowDiaNum", "sprite_redDia", "sprite_yellowDia", "sprite_back", "texture_pic", "btn_multi" } },
        { "csFanclubCreateNSearch._btnAcceptTypes", new[] { "btnAuto:csHighlightButton _isSelected=True", "btnManual:csHighlightButton" } },
        { "csFanclubCreateNSearch._btnActivityTypes", new[] { "btnActivity:csHighlightButton _isSelected=True", "btnSlowly:csHighlightButton" } },
        { "FanClub/FanclubMemberList/_tabController._contentList", new[] { "Rank:csFanclubMemListRank _listType=Rank",
            "Member:csFanclubMemListMem _listType=Member", "Request:csFanclubMemListRequest _listType=Request" } },
        { "FanClub/FanclubMemberList/_tabController._btnList", new[] { "btnRank", "btnMember", "btnRequest" } },
        { "FanClub/FanclubMemberList/_tabController._normalImageName", new[] { "tab_rank", "tab_member", "tab_request" } },
        { "FanClub/FanclubMemberList/_tabController._highlightImageName", new[] { "tab_rank_on", "tab_member_on", "tab_request_on" } },
        // the quiz's four answer rows
        { "MiniGameQuiz._labelAnswers", new[] { "Answer1", "Answer2", "Answer3", "Answer4" } },
        // the ranking's tabs: charm, nice, tea time, quiz; a ranking row's parts, by csRankingListItem's index
        { "RankingMain/Tab._contentList", new[] { "Charm:csRankingListBase _listType=Beauty", "Nice:csRankingListBase _listType=Nice",
            "TeaTime:csRankingListBase _listType=TeaTime", "Quiz:csRankingListBase _listType=Quiz" } },
        { "RankingMain/Tab._btnList", new[] { "btnCharm", "btnNice", "btnTeaTime", "btnQuiz" } },
        { "RankingMain/Tab._normalImageName", new[] { "tab_charm", "tab_nice", "tab_teatime", "tab_quiz" } },
        { "RankingMain/Tab._highlightImageName", new[] { "tab_charm_on", "tab_nice_on", "tab_teatime_on", "tab_quiz_on" } },
        { "RankingListItem._changeActiveList", new[] { "label_rank", "label_name", "label_charm", "label_nice", "label_score",
            "sprite_charm", "sprite_nice", "sprite_score", "sprite_rank", "texture_img", "sprite_bg" } },
        // the board's tabs: new posts, recruiting friends, recruiting members, information, free talk (the screen's
        // contents are the tabs' panels); a post row's, a bookmark row's and an admin row's parts, by their indexes
        { "Board/BoardMain/_controller._contentList", new[] { "ListNew:csBoardListNew _listType=New",
            "ListRecruitFriend:csBoardListRecuitFriend _listType=RecruitFriend", "ListRecruitMember:csBoardListRecuitMember _listType=RecruitMember",
            "ListInformation:csBoardListInformation _listType=Information", "ListFree:csBoardListFree _listType=Free" } },
        { "Board/BoardMain/_controller._btnList", new[] { "btnNew", "btnRecruitFriend", "btnRecruitMember", "btnInformation", "btnFree" } },
        { "Board/BoardMain/_controller._normalImageName", new[] { "tab_new", "tab_friend", "tab_member", "tab_info", "tab_free" } },
        { "Board/BoardMain/_controller._highlightImageName", new[] { "tab_new_on", "tab_friend_on", "tab_member_on", "tab_info_on", "tab_free_on" } },
        { "Board/BoardMain.objContents", new[] { "=_controller/ListNew", "=_controller/ListRecruitFriend", "=_controller/ListRecruitMember",
            "=_controller/ListInformation", "=_controller/ListFree" } },
        { "BoardListItem._changeActiveList", new[] { "btn_bookmark", "label_comment_cnt", "label_content", "label_date", "label_title",
            "sprite_back", "texture_pic" } },
        { "BoardBookmarkListItem._changeActiveList", new[] { "label_title", "label_content", "label_date", "texture_pic" } },
        // a present row's parts, by csMailBoxListItem's index; a help list row's; a notice row's picture
        { "PresentListItem._changeActiveList", new[] { "label_count", "label_title", "label_name", "obj_count_bg", "texture_thumbnail" } },
        { "HelpManualListItem._changeActiveList", new[] { "label_title", "sprite_btn" } },
        { "NoticeListPopItem._changeActiveList", new[] { "textureImg" } },
        { "BoardAdminListItem._changeActiveList", new[] { "obj_TypeOther", "obj_TypeMy", "label_title01", "label_title02",
            "label_content01", "label_content02", "label_date01", "label_date02", "texture_pic01" } },
        // the avatars' part slots, one per kind (csAvatarW's and csAvatarM's slot lists; the man also wears MA)
        { "PanelAvatarW._arrayParts", new[] { "BO _kind=BO", "HU _kind=HU", "FA _kind=FA", "HM _kind=HM", "SO _kind=SO", "SH _kind=SH", "DR _kind=DR", "GR _kind=GR", "NG _kind=NG", "ER _kind=ER", "GL _kind=GL", "CA _kind=CA", "MO _kind=MO" } },
        { "PanelAvatarM._arrayParts", new[] { "BO _kind=BO", "SO _kind=SO", "SH _kind=SH", "DR _kind=DR", "MA _kind=MA", "GR _kind=GR", "NG _kind=NG", "GL _kind=GL", "CA _kind=CA", "MO _kind=MO" } },
        // the closet's and the remake screen's kind tabs
        { "MyClothes/_women/_category._items", new[] { "tabHM _kind=HM", "tabFA _kind=FA", "tabDR _kind=DR", "tabSH _kind=SH",
            "tabMO _kind=MO", "tabAC _kind=AC", "tabMA _kind=MA" } },
        { "Remake/_category._items", new[] { "tabHM _kind=HM", "tabFA _kind=FA", "tabDR _kind=DR", "tabSH _kind=SH", "tabMO _kind=MO", "tabAC _kind=AC" } },
        // a closet row's, a remake row's and a snap slot's parts, by their indexes
        { "ClothesListItem._changeActiveList", new[] { "-checkBox", "label_info", "-sprite_frameOn", "-sprite_new", "texture_item",
            "label_name", "label_type" } },
        { "RemakeListItem._changeActiveList", new[] { "-sprite_frameOn", "texture_item", "-texture_tutorial" } },
        { "SnapListItem._changeActiveList", new[] { "btn_action", "sprite_btn", "sprite_BG", "texture_frame", "texture_pic",
            "sprite_heart", "label_cnt" } },
        // the album's tabs: steal images, fashion history
        { "Album/_tabController._contentList", new[] { "Steal:csAlbumSteal", "History:csAlbumFathionHistory" } },
        { "Album/_tabController._btnList", new[] { "btnSteal", "btnHistory" } },
        { "Album/_tabController._normalImageName", new[] { "tab_steal", "tab_history" } },
        { "Album/_tabController._highlightImageName", new[] { "tab_steal_on", "tab_history_on" } },
        // the steal images' character tabs and pages, and each character's image slots (seven, the fourth one)
        { "Album/_tabController/Steal._buttons", new[] { "btnChar01", "btnChar02", "btnChar03", "btnChar04" } },
        { "Album/_tabController/Steal._contents", new[] { "-char01", "-char02", "-char03", "-char04" } },
        { "Album/_tabController/Steal._char01stealBtns", new[] { "steal01_00", "steal01_01", "steal01_02", "steal01_03", "steal01_04", "steal01_05", "steal01_06" } },
        { "Album/_tabController/Steal._char02stealBtns", new[] { "steal02_00", "steal02_01", "steal02_02", "steal02_03", "steal02_04", "steal02_05", "steal02_06" } },
        { "Album/_tabController/Steal._char03stealBtns", new[] { "steal03_00", "steal03_01", "steal03_02", "steal03_03", "steal03_04", "steal03_05", "steal03_06" } },
        { "Album/_tabController/Steal._char04stealBtns", new[] { "steal04_00" } },
        // the fashion history page's outfit slots, one per stage
        { "Album/_tabController/History/AlbumFashionFirstStory._activeBtns", new[] { "stage01", "stage02", "stage03", "stage04", "stage05",
            "stage06", "stage07", "stage08", "stage09", "stage10" } },
        { "Album/_tabController/History/AlbumFashionFirstStory._textureList", new[] { "thumb01", "thumb02", "thumb03", "thumb04", "thumb05",
            "thumb06", "thumb07", "thumb08", "thumb09", "thumb10" } },
        // the story's three choice labels and the butterflies a love scope shows on the best ones
        { "csStory.objSelect", new[] { "Choice1:UILabel", "Choice2:UILabel", "Choice3:UILabel" } },
        { "csStory.objButterfly", new[] { "-Butterfly1", "-Butterfly2", "-Butterfly3" } },
        // the route choice's openers (normal, happy) and the work choice's (proposal, wedding, honeymoon); the
        // endings offered for sale after an ending
        { "csChangeRoot._objOpens", new[] { "OpenNormal", "OpenHappy" } },
        { "csChangeWork._objOpens", new[] { "OpenPropose", "OpenWedding", "OpenHoney" } },
        { "csStoryEndingItemListManager.objEndingItems", new[] { "Ending1", "Ending2" } },
    };

    /// <summary>Children a scene's or prefab's object held where the code finds them under it, by the object's path.</summary>
    public static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>
    {
        // a login bonus slot: the day, the item's name and its count (csLoginBonus finds them by name)
        { "LoginBonus/Slot", new[] { "Title:UILabel", "Name:UILabel", "Count:UILabel" } },
        // an event's set buttons: the picture that shows the set bought (csEventSubStory finds it by name)
        { "EventSubStory/setMain01", new[] { "Background:UISprite" } },
        { "EventSubStory/setEpi01", new[] { "Background:UISprite" } },
        { "EventSubStory/setMain02", new[] { "Background:UISprite" } },
        { "EventSubStory/setEpi02", new[] { "Background:UISprite" } },
        { "EventSubStory/setMain03", new[] { "Background:UISprite" } },
        { "EventSubStory/setEpi03", new[] { "Background:UISprite" } },
        // the gacha's collection sheets: the item slots csCollectionItems finds by name
        { "PanelCollectionItems_9", new[] { "CollectionItem01:csCollectionItem", "CollectionItem02:csCollectionItem", "CollectionItem03:csCollectionItem",
            "CollectionItem04:csCollectionItem", "CollectionItem05:csCollectionItem", "CollectionItem06:csCollectionItem",
            "CollectionItem07:csCollectionItem", "CollectionItem08:csCollectionItem", "CollectionItem09:csCollectionItem" } },
        { "PanelCollectionItems_12", new[] { "CollectionItem01:csCollectionItem", "CollectionItem02:csCollectionItem", "CollectionItem03:csCollectionItem",
            "CollectionItem04:csCollectionItem", "CollectionItem05:csCollectionItem", "CollectionItem06:csCollectionItem",
            "CollectionItem07:csCollectionItem", "CollectionItem08:csCollectionItem", "CollectionItem09:csCollectionItem",
            "CollectionItem10:csCollectionItem", "CollectionItem11:csCollectionItem", "CollectionItem12:csCollectionItem" } },
        // the gacha draw overlays: their pictures (the overlay holds time still until each has its art)
        { "AniGacha1-3", new[] { "picture:UITexture mTexture=gacha_ani" } },
        { "AniGacha2-1", new[] { "picture:UITexture mTexture=gacha_ani" } },
        { "AniGacha2-2", new[] { "picture:UITexture mTexture=gacha_ani" } },
        { "AniGacha3", new[] { "picture:UITexture mTexture=gacha_ani" } },
        { "AniGachaChair1", new[] { "picture:UITexture mTexture=gacha_chair" } },
        // the mission overlays, one per character (the same rule: time stands still until their pictures show)
        { "AniMission01", new[] { "picture:UITexture mTexture=mission_ani" } },
        { "AniMission02", new[] { "picture:UITexture mTexture=mission_ani" } },
        { "AniMission03", new[] { "picture:UITexture mTexture=mission_ani" } },
        { "AniMissionClear01", new[] { "picture:UITexture mTexture=mission_clear_ani" } },
        { "AniMissionClear02", new[] { "picture:UITexture mTexture=mission_clear_ani" } },
        { "AniMissionClear03", new[] { "picture:UITexture mTexture=mission_clear_ani" } },
        // the mini games' start and time-over banners: the event each plays by itself when it opens (the names are
        // ours), whose end the banner waits for
        { "StartGame", new[] { "Ready:iTweenEvent playAutomatically=True" } },
        { "TimeOver", new[] { "Appear:iTweenEvent playAutomatically=True" } },
        // my room (both layouts): the banner panel sliding in from the left and the circle menu
        { "MyRoom", new[] { "BannerPanel:csBannerPanel", "CircleMenu:csButtonManager" } },
        { "MyRoomLove", new[] { "BannerPanel:csBannerPanel", "CircleMenu:csButtonManager" } },
        // the fashion check's result overlays (the same rule: time stands still until their pictures show)
        { "AniFHCheckGood", new[] { "picture:UITexture mTexture=fashion_good_ani" } },
        { "AniFHCheckBad", new[] { "picture:UITexture mTexture=fashion_bad_ani" } },
    };

    /// <summary>Fields a scene's script left unset, by "path.field" as for Elements, where the code makes the object
    /// itself when it finds none.</summary>
    public static readonly List<string> Unset = new List<string>
    {
        // the closet makes its avatars from their prefab unless MyRoom's come along
        "MyClothes/_women._avatarW",
        "MyClothes/_women._avatarM",
    };

    /// <summary>The "star" path of the scenes whose avatars play the saved-outfit stars (csAvatarBase.StartAnimation
    /// in the closet and the store; an avatar reads the path at its Start, and MyRoom's avatars go on to the closet),
    /// which the scene's data held; its nodes are placeholders (the art's positions are not known): up the avatar's
    /// left side, over its head and down its right side.</summary>
    static readonly Dictionary<string, Vector3[]> paths = new Dictionary<string, Vector3[]>
    {
        { "MyRoom", new[] { new Vector3(-150f, -250f, 0f), new Vector3(-150f, 250f, 0f), new Vector3(150f, 250f, 0f), new Vector3(150f, -250f, 0f) } },
        { "MyClothes", new[] { new Vector3(-150f, -250f, 0f), new Vector3(-150f, 250f, 0f), new Vector3(150f, 250f, 0f), new Vector3(150f, -250f, 0f) } },
        { "Store", new[] { new Vector3(-150f, -250f, 0f), new Vector3(-150f, 250f, 0f), new Vector3(150f, 250f, 0f), new Vector3(150f, -250f, 0f) } },
    };

    /// <summary>Fields the data pointed at the object holding them (".") or at its parent (".."), by "path.field".</summary>
    public static readonly Dictionary<string, string> Refs = new Dictionary<string, string>
    {
        // the coin list sends each row's purchase to the coin popup it sits on; the billing helper answers the
        // purchase manager that holds it
        { "BuyCoin_Google/CoinList.target", ".." },
        { "GameManager/_purchaseManager._target", ".." },
    };

    static SceneTable()
    {
        // each tutorial step's box (Prefabs/Tutorial/TU00000nn, opened by csTutorialBox.getComponentFromPrefab) holds
        // that step's script, which answers the box's next button (OnNext)
        foreach (Type type in typeof(csSceneBase).Assembly.GetTypes())
            if (type.Name.Length == 9 && type.Name.StartsWith("TU00000")) PrefabScripts["Prefabs/Tutorial/" + type.Name] = new[] { type.Name };
    }

    public static bool Build(string name)
    {
        string className;
        if (!scenes.TryGetValue(name, out className)) return false;
        Type type = typeof(csSceneBase).Assembly.GetType(className);
        if (type == null) return false;
        string[][] others;
        if (otherRoots.TryGetValue(name, out others))
            foreach (string[] other in others)
            {
                string[] nameTag = other[0].Split('#');
                GameObject go = Engine.CreateSceneObject(nameTag[0], null, nameTag.Length > 1 ? nameTag[1] : null);
                for (int i = 1; i < other.Length; i++) go.AddComponent(typeof(csSceneBase).Assembly.GetType(other[i]));
            }
        Vector3[] nodes;
        if (paths.TryGetValue(name, out nodes))
        {
            GameObject go = new GameObject("star");
            go.SetActive(false);
            iTweenPath path = go.AddComponent<iTweenPath>();
            path.pathName = "star";
            path.nodes.AddRange(nodes);
            go.SetActive(true);
        }
        string rootName;
        GameObject main = Engine.CreateSceneObject(rootNames.TryGetValue(name, out rootName) ? rootName : name, type, RootTag);
        string[][] held;
        if (mainChildren.TryGetValue(name, out held))
            foreach (string[] child in held)
            {
                GameObject go = Placeholders.Child(main, child[0]);
                for (int i = 1; i < child.Length; i++) go.AddComponent(typeof(csSceneBase).Assembly.GetType(child[i]));
            }
        return true;
    }
}
