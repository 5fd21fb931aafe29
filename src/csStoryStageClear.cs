/*
 * Stage-clear screen with a thrill gauge and an optional paid stage save. Init must run before
 * Start because it stores the story keys and computes the gauge's start and end from the user's
 * current thrill. Start fills the title, sets the gauge and starts a coroutine that waits one
 * second before tweening it to the new value. OnSave asks for confirmation and sends a purchase,
 * or opens the coin shop when coins are short, and ReceiveData applies the coin result and hides
 * the save button.
 */
using UnityEngine;
using System.Collections;

public class csStoryStageClear : csFullSCComponentBase
{
	public delegate void OnClick();
	public event OnClick evNextStory;
    public event OnClick evClose;
	[SerializeField] private UILabel labelText;
	[SerializeField] private UISlider progress;
    [SerializeField] private UITexture _textureCM;
	[SerializeField] private GameObject _objButtonSave;

    private byte _stage;
    private byte _char_no;
    private byte _scene;
    private byte _route;
    private byte _work;
    /// <summary>
    /// Raw thrill counts; StartAnimation divides them by ThrillMax to get gauge fractions.
    /// </summary>
    private int _prev_thrill;
    private int _up_thrill;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Story/StoryStageClear";
		
		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(prefab == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		prefab.transform.parent = parent.transform;
		// Kept at scale 1, unlike the 0.1 used by the popup prefabs, with local z -300.
		prefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(prefab.transform, -300);

		return prefab;
	}

	protected override void Start()
	{
		base.Start();

		if(labelText != null)
		{
            // The "@d" placeholder in the string is replaced by the stage number.
            labelText.text = csGameManager.GetString("SC00047").Replace("@d", _stage.ToString());
		}

        // Sets an initial gauge value before the coroutine's one-second wait; the tween later
        // drives this same method.
        UpdateProgress(_prev_thrill);
        StartCoroutine(StartAnimation());
    }

    /// <summary>初期化</summary>
    /// <param name="char_no">登場キャラ番号</param>
    /// <param name="stage">物語番号</param>
    /// <param name="scene">最新のシーン番号（進捗確認用）</param>
    /// <param name="route">ルート番号（何ルート目か）</param>
    /// <param name="work">仕事番号</param>
    /// <param name="up_thrill">今回のストーリーで増えたドキドキ数（プロローグ0）</param>
    /// <param name="textureCM">今回の話に出てくるキャラ画像</param>
    public void Init(byte char_no, byte stage, byte scene, byte route, byte work, int up_thrill, Texture textureCM)
    {
        // Also applies textureCM at its native pixel size.
        this._char_no = char_no;
        this._stage = stage;
        this._scene = scene;
        this._route = route;
        this._work = work;
        _textureCM.mainTexture = textureCM;
        _textureCM.MakePixelPerfect();

        // Negative gains are clamped to 0 so the gauge never animates downward.
        if(up_thrill < 0)
        {
            up_thrill = 0;
        }
        // Thrill is stored as a string and parsed twice; for example "30" with up_thrill 12 gives
        // 30 and 42.
        this._prev_thrill = int.Parse(GM.GameInfo.UserInfo.Thrill);
        this._up_thrill = int.Parse(GM.GameInfo.UserInfo.Thrill) + up_thrill;
    }


    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1.0f);

		// max falls back to 140 when zero; the tween divides by max,
		// so with max 140, 30 to 42 animates 0.214 to 0.3.
		float max = float.Parse(GM.GameInfo.UserInfo.ThrillMax);
		if(max == 0)
        {
			max = 140;
		}
        // iTween calls UpdateProgress by name on this GameObject for 0.5 seconds with linear
        // easing.
        iTweenManager.PlayWithHashTable((float)(_prev_thrill) / max, (float)(_up_thrill) / max, 0.5f, "UpdateProgress", "linear", gameObject);
    }

    void UpdateProgress(float v)
    {
        if(progress != null)
        {
            progress.sliderValue = v;
        }
    }

    void OnNextStory()
    {
        // Invoked without a null check, so a handler must be subscribed before this button is
        // pressed.
        evNextStory();
    }

    /// <summary>
    /// Stages below 16 use the stage-save sale, stage 16 uses the ending sale with the work name in
    /// its message, and higher stages do nothing. Coins are compared as parsed strings, and the
    /// packet is sent only from the YES callback.
    /// </summary>
    void OnSave()
    {
        bool need_refill = false;   // コインが足りない時にtrueになる
        if(_stage < 16)
        {
            csSalesInfo saleInfo = GM.StringManager.getSales(C.SCENARIO_SAVE_STAGE_SALE_ID());
            if(int.Parse(GM.GameInfo.UserInfo.Coin) >= int.Parse(saleInfo.SaleCoin))
            {
                string str = csGameManager.GetString("L000001").Replace("@d1", saleInfo.SaleCoin).Replace("@d2", _stage.ToString());
                csPopup.showPopupYESNO (string.Empty, string.Empty, str, (key) =>
				{
					string[] param = {
                    "part_no",      GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
                    "char_no",      _char_no.ToString(),
                    "route",        _route.ToString(),
                    "work",         _work.ToString(),
					"stage_no",     _stage.ToString(),
					"sale_id",      C.SCENARIO_SAVE_STAGE_SALE_ID()
					};

					GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopSaveScenario, gameObject, ReceiveData);
				}, null);
            }
            else
            {
                need_refill = true;
            }
        }
        else if(_stage == 16)
        {
            csSalesInfo saleInfo = GM.StringManager.getSales(C.SCENARIO_SAVE_ENDING_SALE_ID());
            if(int.Parse(GM.GameInfo.UserInfo.Coin) >= int.Parse(saleInfo.SaleCoin))
            {
                // _work is cast to csChangeWork.Work_Type to get its display name.
                string workName = csChangeWork.getStringFromType((csChangeWork.Work_Type)(_work));
                string str = csGameManager.GetString("L000008").Replace("@d", saleInfo.SaleCoin).Replace("@s", workName);
                csPopup.showPopupYESNO(string.Empty, string.Empty, str, (key) =>
                {
                    string[] param = {
                    "part_no",      GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
                    "char_no",      _char_no.ToString(),
                    "route",        _route.ToString(),
                    "work",         _work.ToString(),
                    "stage_no",     _stage.ToString(),
					"sale_id",      C.SCENARIO_SAVE_ENDING_SALE_ID()
                    };

                    GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopSaveScenario, gameObject, ReceiveData);
                }, null);
            }
            else
            {
                need_refill = true;
            }
        }

        // Checked after both branches so either sale can fall through to the coin purchase.
        if(need_refill)
        {
            GM.BuyCoin();
        }
    }

    bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);

        Debug.Log("story Receive type : " + type);

        // A failed result check still returns true and changes nothing.
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopSaveScenario:
					{
						string sale_coin = jsoUtil.jsoStringRead(jso, "res_data", "sale_coin");
						string now_coin = jsoUtil.jsoStringRead(jso, "res_data", "now_coin");

                        // The server's sale and remaining coin values are applied; a failure is
                        // only logged, and the success popup still shows.
                        if (!GM.useCoin(int.Parse(sale_coin), int.Parse(now_coin)))
                        {
                            Debug.LogError("@@@@@@@@@@@@@@@@@@@@@@@@@@@@ coin error");
                        }

                        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("L000003").Replace("@d", _stage.ToString()), null);
						// Hides the save button after the purchase so it cannot be pressed again
						// on this screen.
						csAssistFunc.SetEnableGameObject(_objButtonSave, false);
						break;
					}
					

                default:
                    break;
            }
        }

        return true;
    }




}
