/*
 * Shows the fashion check popup for one story stage and routes the player based on their answer.
 * Awake resolves the stage number, preferring the swap data and falling back to the story's next
 * stage when the value is zero. Start requests the fashion info for the current part, character
 * and stage. The reply stores the fashion level and draws the popup with the judgment value. The
 * popup's yes, change and back events then lead to a confirmation before the fashion check story,
 * to the closet, or to the previous scene.
 */
using UnityEngine;

public class csFashionCheck : csSceneBase
{
	GameObject objAvatarW;
	
	csFashionCheckPop FC;
	csFashionCheckConfirm FCC;
    
    int _fashion_check_stage;       // 0 일때는 main_stage를 Load.

    int _fashion_level;             // 패션 판정 레벨.

	protected override void Awake()
	{
		base.Awake();

        if (GM.CheckSwapData<csFashionCheckSwapData>() != null)
        {
            var _swap = GM.CheckSwapData<csFashionCheckSwapData>();
            // A swap stage of 0 is still replaced by the story's next stage a few lines below.
            _fashion_check_stage = _swap.Stage;

            // The swap data is cleared once its stage has been read.
            GM.ClearSwapData();
        }

        // _stage 가 없으면 GameInfo의 NextStage 를 사용한다.
        if (_fashion_check_stage == 0)
            _fashion_check_stage = GM.GameInfo.CurrentStoryInfo.NextStage;
    }
    protected override void Start()
	{
		base.Start();
        ConnectFashionCheck();
    }	

    void ConnectFashionCheck()
    {
        MyDebug.Log("ConnectFashionCheckConnectFashionCheckConnectFashionCheckConnectFashionCheckConnectFashionCheck");
		string[] stringParams = new string[]
		{
		    "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
		    "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
            "stage_no", _fashion_check_stage.ToString()
		};
        // Only a data callback is registered, so this scene has no handler of its own for a failed
        // request.
        GM.NetManager.SendPacket(stringParams, csNetManager.Url_Type.ScenarioGetFashionInfo, gameObject, new System.Func<csNetManager.Url_Type, string, bool>(ReceiveData));
    }

    void DrawScene(int judgment)
    {
        FC = csFashionCheckPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csFashionCheckPop>();
        // The server's judgment integer is cast directly to the fashion type enum. The current
        // avatar parts are converted into a dictionary for the popup.
        FC.Init(csSetAvatarInfo.convertStringDic(GM.GameInfo.UserInfo.AvatarParts), (csAlbumFashionRecord.FashionType)judgment);
        FC.evActionYes += evFashionActionYes;
		FC.evActionChange += evFashionActionChange;
        FC.evMoveBack += OnBack;
    }

    void OnActionYes()
    {
        ConnectFashionCheck();
    }
    void MoveMyRoom()
    {
        // Marks fashion check as the origin and passes 1 as the first value of the swap data.
        csSceneSwapData _swap = new csSceneSwapData(csGameManager.SceneState.FASHIONCHECK, 1, 0);
        GM.MoveScene(csGameManager.SceneState.MYROOM, _swap);
    }

    void evFashionActionYes()
    {
        // Level 0 asks with text FC00002 and any positive level with FC00001. A negative level
        // shows no popup, so nothing happens.
        if (_fashion_level == 0)
        {
            csPopup.showPopupYESNO("", "", csGameManager.GetString("FC00002"), MoveFashionCheckStory, null);
        }
        else if (_fashion_level > 0)
        {
            csPopup.showPopupYESNO("", "", csGameManager.GetString("FC00001"), MoveFashionCheckStory, null);
        }
    }

	void MoveFashionCheckStory(string str)
	{
		// The story returns to my room afterwards and reuses the stage resolved in Awake.
		var swap = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.FASHION_CHECK, _fashion_check_stage, 0, 0);
		swap.ScenePrevInitType = 1;
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swap);
    }

	void evFashionActionChange()
	{
        csSwapClosetData _swap;

        // Hands the current avatar parts to the closet, with fashion check as the scene to return
        // to.
        _swap = new csSwapClosetData(csGameManager.SceneState.FASHIONCHECK, 0, 0, GM.GameInfo.UserInfo.AvatarParts);


        GM.MoveScene(csGameManager.SceneState.MYCLOTHES, _swap);
    }

    void NextStory()
	{
        csLoadStorySwapData _swap = new csLoadStorySwapData(csGameManager.SceneState.NONE, StoryType.MAIN);     // type .Main 스토리.
        // Loads the main story without pushing this scene onto the scene stack.
        GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, _swap);
	}
    
    #region Network
    bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // An empty reply returns false. A reply that fails the result check returns true but draws
        // nothing.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject jsonData = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jsonData) == true)
        {
            switch (type)
            {
                case csNetManager.Url_Type.ScenarioGetFashionInfo:
                    {
                        int level = jsoUtil.jsoIntRead(jsonData, "res_data", "fashion_level");
                        int judgment = jsoUtil.jsoIntRead(jsonData, "res_data", "judgment");

						// The level is stored before drawing, because the yes handler reads it
						// later to choose its prompt.
						_fashion_level = level;
						DrawScene(judgment);
						
                        break;
                    }
            }
        }

        return true;
    }
    #endregion
}
