/*
 * Drives the screen shown before a story stage starts. It shows hearts, love tickets and the
 * current stage, lights the item buttons for items already used on this stage, rotates a hint
 * label, and routes the start request to a fashion-check skip, a direct story load or a ticket
 * spend. The On... methods either open popups whose callbacks continue the flow or move to another
 * scene. All of them read and write GM.GameInfo's CurrentStoryInfo, HaveItemInfo and UserInfo.
 * Server replies for the fashion skip and the voice purchase return through ReceiveData, which
 * updates that state and the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csReadyStory : csSceneBase
{
	private const int defaultTextNum = 3;

	[SerializeField]
	private GameObject _objButtonFashionCheck;

	[SerializeField]
	private csEffectButton _btnMiracle;

	[SerializeField]
	private csEffectButton _btnScope;

	[SerializeField]
	private csEffectButton _btnVoice;

	[SerializeField]
	private GameObject _btnVoice2;

	[SerializeField]
	private GameObject _btnVoice3;

	[SerializeField]
	private UILabel _labelText;

	[SerializeField]
	private float _changeTime;

	/// <summary>
	/// Offset added to 3 to build the hint string key; ChangeText cycles it through 0, 1 and 2.
	/// </summary>
	private int textChangeCount;

	/// <summary>
	/// Status display on the same GameObject, fetched in Start. SetStatus dereferences it, so it
	/// stays null until Start has run.
	/// </summary>
	private csStoryStatusManager mStatusManager;

	protected override void Awake()
	{
		base.Awake();
		// SetStatus is named by a string here and removed by the same string in OnDestroy, so
		// renaming the method means changing both strings.
		GM.registEvent("EITB_refresh", base.gameObject, "SetStatus");
	}

	protected override void Start()
	{
		base.Start();
		// SetStatus on the next line uses mStatusManager, so this lookup must come first.
		mStatusManager = base.gameObject.GetComponent<csStoryStatusManager>();
		SetStatus();
		// The fashion-check button shows only while LastFashionCheck is above zero. The miracle
		// and scope buttons get their effect when that item was already used on this stage.
		csAssistFunc.SetEnableGameObject(_objButtonFashionCheck, GM.GameInfo.CurrentStoryInfo.LastFashionCheck > 0);
		_btnMiracle.SetButtonEffect(GM.GameInfo.CurrentStoryInfo.UseMiracle > 0);
		_btnScope.SetButtonEffect(GM.GameInfo.CurrentStoryInfo.UseScope > 0);
		// All three voice buttons start hidden. ReceiveData later only adds the effect to the
		// first one and disables the second.
		_btnVoice.gameObject.SetActive(false);
		_btnVoice2.SetActive(false);
		_btnVoice3.SetActive(false);
		// Starts the hint rotation, which starts itself again every _changeTime seconds.
		StartCoroutine(ChangeText(_changeTime));
		// A value of zero or below means the ReadyStory tutorial is not done. It is marked done
		// only when the tutorial is closed, so leaving before that shows it again next time.
		if (GM.CheckTutorial(csGameManager.eTutorialType.ReadyStory) <= 0)
		{
			Component componentFromPrefab = csFullSCComponentBase.getComponentFromPrefab(C.getPrefabPath() + "Tutorial/TutorialReadyStory", MAINPANEL, -500f);
			csTutorial component = componentFromPrefab.GetComponent<csTutorial>();
			component.evClosed += delegate
			{
				GM.SetTutorial(csGameManager.eTutorialType.ReadyStory);
			};
		}
		// Moves the MoveStory tutorial state from 1 to 2 on arrival; any other value is left as it
		// is.
		if (GM.CheckTutorial(csGameManager.eTutorialType.MoveStory) == 1)
		{
			GM.SetTutorial(csGameManager.eTutorialType.MoveStory, 2);
		}
	}

	private void OnDestroy()
	{
		GM.removeEvent("EITB_refresh", base.gameObject, "SetStatus");
	}

	private void SetStatus()
	{
		// Ensures Heart parses. A null or empty value is stored back as "0" before int.Parse runs
		// here and later in UseLoveTicket.
		if (string.IsNullOrEmpty(GM.GameInfo.UserInfo.Heart))
		{
			GM.GameInfo.UserInfo.Heart = "0";
		}
		mStatusManager.SetLoveTicket(int.Parse(GM.GameInfo.UserInfo.Heart), GM.GameInfo.HaveItemInfo.LoveTicket);
		mStatusManager.SetStage(GM.GameInfo.CurrentStoryInfo.CurrentStage, GM.GameInfo.CurrentStoryInfo.CurrentViewScene);
	}

	private void OnFashion()
	{
		// The swap data is built with CurrentStage, then Stage is overwritten with NextStage, and
		// PrevScene records READY_STORY as the origin.
		csFashionCheckSwapData csFashionCheckSwapData = new csFashionCheckSwapData(GM.GameInfo.CurrentStoryInfo.CurrentStage);
		csFashionCheckSwapData.SceneInitType = 1;
		csFashionCheckSwapData.ScenePrevInitType = 0;
		int stage = (csFashionCheckSwapData.Stage = GM.GameInfo.CurrentStoryInfo.NextStage);
		csFashionCheckSwapData.PrevScene = csGameManager.SceneState.READY_STORY;
		GM.MoveScene(csGameManager.SceneState.FASHIONCHECK, csFashionCheckSwapData);
	}

	private void OnMiracle()
	{
		UseMiracleTicket();
	}

	private void OnScope()
	{
		UseLoveScope();
	}

	private void OnVoice()
	{
		// There is nothing to sell when no work is set (0) or the voice was already bought for
		// this stage. The values are only logged.
		if (GM.GameInfo.CurrentStoryInfo.CurrentWork == 0 || GM.GameInfo.CurrentStoryInfo.UseVoice > 0)
		{
			Debug.Log("GM.GameInfo.CurrentStoryInfo.CurrentWork : " + GM.GameInfo.CurrentStoryInfo.CurrentWork);
			Debug.Log("GM.GameInfo.CurrentStoryInfo.UseVoice : " + GM.GameInfo.CurrentStoryInfo.UseVoice);
			return;
		}
		string stringFromType = csChangeWork.getStringFromType((csChangeWork.Work_Type)GM.GameInfo.CurrentStoryInfo.CurrentWork);
		// For any work or character that getVoiceSaleId does not map, this is an empty id, which
		// is passed to getSales as it is.
		string voiceSaleId = getVoiceSaleId();
		csSalesInfo sales = GM.StringManager.getSales(voiceSaleId);
		string message = string.Empty;
		// Equal prices show the plain price message; different prices show the price with a
		// discount percent.
		if (sales.SaleCoin.Equals(sales.Coin))
		{
			message = csGameManager.GetString("SC00059").Replace("@s", stringFromType).Replace("@d", sales.SaleCoin);
		}
		else
		{
			int num = 0;
			// Integer discount percent. SaleCoin 80 and Coin 100 give 100 - 8000/100 = 20.
			// SaleCoin 2 and Coin 3 give 100 - 200/3 = 100 - 66 = 34, because the division
			// truncates.
			num = 100 - csAssistFunc.getIntParser(sales.SaleCoin) * 100 / csAssistFunc.getIntParser(sales.Coin);
			message = csGameManager.GetString("SC00064").Replace("@s", stringFromType).Replace("@d1", sales.SaleCoin).Replace("@d2", num.ToString());
		}
		// On YES, sendUseVoice runs with a string key that it sends as sale_id.
		csPopup.showPopupYESNO(voiceSaleId, string.Empty, message, sendUseVoice, null);
	}

	/// <summary>
	/// Maps CurrentWork (Honey, Wedding or Propose) and CurrentChar 1 to 3 to one of nine voice
	/// sale ids. Any other work or character falls through to string.Empty.
	/// </summary>
	private string getVoiceSaleId()
	{
		string empty = string.Empty;
		switch ((csChangeWork.Work_Type)GM.GameInfo.CurrentStoryInfo.CurrentWork)
		{
		case csChangeWork.Work_Type.Honey:
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 1)
			{
				return C.OPEN_HONEY_VOICE_SALE_ID_CHAR_01();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 2)
			{
				return C.OPEN_HONEY_VOICE_SALE_ID_CHAR_02();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 3)
			{
				return C.OPEN_HONEY_VOICE_SALE_ID_CHAR_03();
			}
			break;
		case csChangeWork.Work_Type.Wedding:
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 1)
			{
				return C.OPEN_WEDDING_VOICE_SALE_ID_CHAR_01();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 2)
			{
				return C.OPEN_WEDDING_VOICE_SALE_ID_CHAR_02();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 3)
			{
				return C.OPEN_WEDDING_VOICE_SALE_ID_CHAR_03();
			}
			break;
		case csChangeWork.Work_Type.Propose:
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 1)
			{
				return C.OPEN_PROPOSE_VOICE_SALE_ID_CHAR_01();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 2)
			{
				return C.OPEN_PROPOSE_VOICE_SALE_ID_CHAR_02();
			}
			if (GM.GameInfo.CurrentStoryInfo.CurrentChar == 3)
			{
				return C.OPEN_PROPOSE_VOICE_SALE_ID_CHAR_03();
			}
			break;
		}
		return empty;
	}

	/// <summary>
	/// Chooses how to start the stage. A pending fashion check must first be skipped on the server.
	/// A used miracle, or a successful ReadStoryData, goes straight to NextStory. Anything else
	/// spends hearts or love tickets.
	/// </summary>
	private void OnStory()
	{
		if (GM.GameInfo.CurrentStoryInfo.LastFashionCheck > 0)
		{
			// After confirmation, the skip request carries part, character and stage. ReceiveData
			// then clears LastFashionCheck and calls OnStory again, which takes one of the other
			// branches.
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00009"), delegate
			{
				StoryInfo currentStoryInfo = GM.GameInfo.CurrentStoryInfo;
				string[] jsoNames = new string[6]
				{
					"part_no",
					currentStoryInfo.CurrentPartNo.ToString(),
					"char_no",
					currentStoryInfo.CurrentChar.ToString(),
					"stage_no",
					currentStoryInfo.CurrentStage.ToString()
				};
				GM.NetManager.SendPacket(jsoNames, csNetManager.Url_Type.ScenarioSkipFashion, base.gameObject, ReceiveData);
			}, null);
		}
		else if (GM.GameInfo.CurrentStoryInfo.UseMiracle > 0)
		{
			NextStory();
		}
		else
		{
			csFileManager csFileManager = new csFileManager(GM);
			if (csFileManager.ReadStoryData(GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString()))
			{
				NextStory();
			}
			else
			{
				UseLoveTicket();
			}
		}
	}

	private void OnHome()
	{
		GM.MoveSceneLoveData();
	}

	/// <summary>
	/// Shows the key "SC0000" + (3 + textChangeCount), which gives SC00003, SC00004 and SC00005 in
	/// turn, for time seconds each. Each pass starts a new coroutine instead of looping.
	/// </summary>
	private IEnumerator ChangeText(float time)
	{
		int text_num = 3 + textChangeCount;
		_labelText.text = csGameManager.GetString("SC0000" + text_num);
		yield return new WaitForSeconds(time);
		textChangeCount++;
		if (textChangeCount == 3)
		{
			textChangeCount = 0;
		}
		StartCoroutine(ChangeText(_changeTime));
	}

	private void UseMiracleTicket()
	{
		// Returns at once when the miracle was already used on this stage.
		if (GM.GameInfo.CurrentStoryInfo.UseMiracle > 0)
		{
			return;
		}
		// Before stage 16, one ticket is enough; at stage 16, two are needed. With exactly 1
		// ticket at stage 16 the SC00065 prompt opens. With 0 tickets, or at any stage above 16,
		// control falls to the SC00008 purchase prompt.
		if ((GM.GameInfo.HaveItemInfo.MiracleTicket > 0 && GM.GameInfo.CurrentStoryInfo.CurrentStage < 16) || (GM.GameInfo.HaveItemInfo.MiracleTicket > 1 && GM.GameInfo.CurrentStoryInfo.CurrentStage == 16))
		{
			GameObject objectFromPrefab = csStoryUseItem.getObjectFromPrefab(MAINPANEL);
			csStoryUseItem component = objectFromPrefab.GetComponent<csStoryUseItem>();
			component.Init(csStoryUseItem.eUseType.Miracle, csGameManager.GetString("SC00007"), GM.GameInfo.CurrentStoryInfo.CurrentPartNo, GM.GameInfo.CurrentStoryInfo.CurrentChar, GM.GameInfo.CurrentStoryInfo.CurrentStage);
			// Only the button effect is set when the use dialog reports YES; CurrentStoryInfo is
			// not changed here.
			component.evYes += delegate
			{
				_btnMiracle.SetButtonEffect(true);
			};
			return;
		}
		if (GM.GameInfo.HaveItemInfo.MiracleTicket == 1 && GM.GameInfo.CurrentStoryInfo.CurrentStage == 16)
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00065"), delegate
			{
				BuyMiracleTicket();
			}, null);
			return;
		}
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00008"), delegate
		{
			BuyMiracleTicket();
		}, null);
	}

	/// <summary>
	/// Follows the same pattern as UseMiracleTicket without the stage rule. Any scope in stock
	/// opens the use dialog; otherwise a purchase prompt opens.
	/// </summary>
	private void UseLoveScope()
	{
		if (GM.GameInfo.CurrentStoryInfo.UseScope > 0)
		{
			return;
		}
		if (GM.GameInfo.HaveItemInfo.LoveScope > 0)
		{
			GameObject objectFromPrefab = csStoryUseItem.getObjectFromPrefab(MAINPANEL);
			csStoryUseItem component = objectFromPrefab.GetComponent<csStoryUseItem>();
			component.Init(csStoryUseItem.eUseType.Scope, csGameManager.GetString("SC00006"), GM.GameInfo.CurrentStoryInfo.CurrentPartNo, GM.GameInfo.CurrentStoryInfo.CurrentChar, GM.GameInfo.CurrentStoryInfo.CurrentStage);
			component.evYes += delegate
			{
				_btnScope.SetButtonEffect(true);
			};
		}
		else
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00008"), delegate
			{
				BuyLoveScope();
			}, null);
		}
	}

	/// <summary>
	/// Hearts are tried first (dialog type 4), then love tickets (type 5), and the dialog's
	/// evNextStory loads the story. With neither, a purchase prompt opens, and BuyLoveTicket calls
	/// this method again after a purchase.
	/// </summary>
	private void UseLoveTicket()
	{
		// int.Parse needs a numeric Heart. SetStatus turns a null or empty value into "0"
		// beforehand.
		if (int.Parse(GM.GameInfo.UserInfo.Heart) > 0)
		{
			GameObject objectFromPrefab = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csStoryUseTicketPop component = objectFromPrefab.GetComponent<csStoryUseTicketPop>();
			component.Init(4, GM.GameInfo.CurrentStoryInfo.CurrentScene);
			component.evNextStory += NextStory;
		}
		else if (GM.GameInfo.HaveItemInfo.LoveTicket > 0)
		{
			GameObject objectFromPrefab2 = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csStoryUseTicketPop component2 = objectFromPrefab2.GetComponent<csStoryUseTicketPop>();
			component2.Init(5, GM.GameInfo.CurrentStoryInfo.CurrentScene);
			component2.evNextStory += NextStory;
		}
		else
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00012"), delegate
			{
				BuyLoveTicket();
			}, null);
		}
	}

	private void BuyLoveTicket()
	{
		// Unlike BuyMiracleTicket and BuyLoveScope, this one sets IsUseThisView and runs
		// UseLoveTicket again once the purchase finishes.
		GameObject objectFromPrefab = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csBuySaleItems component = objectFromPrefab.GetComponent<csBuySaleItems>();
		component.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_01"));
		component.IsUseThisView = true;
		component.evFinishedBuy += delegate
		{
			UseLoveTicket();
		};
	}

	private void BuyMiracleTicket()
	{
		GameObject objectFromPrefab = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csBuySaleItems component = objectFromPrefab.GetComponent<csBuySaleItems>();
		component.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_02"));
	}

	private void BuyLoveScope()
	{
		GameObject objectFromPrefab = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csBuySaleItems component = objectFromPrefab.GetComponent<csBuySaleItems>();
		component.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_05"));
	}

	private void NextStory()
	{
		// Builds swap data for the main story at the current scene and stage, with the stage cast
		// to int and MYROOM passed as the scene state.
		csLoadStorySwapData csLoadStorySwapData = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.MAIN, null, GM.GameInfo.CurrentStoryInfo.CurrentScene.ToString(), (int)GM.GameInfo.CurrentStoryInfo.CurrentStage);
		csLoadStorySwapData.ScenePrevInitType = 1;
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, csLoadStorySwapData);
	}

	private void sendUseVoice(string key)
	{
		// Flat key/value pairs: even indexes hold field names and odd indexes hold their values,
		// so 12 entries make 6 fields.
		string[] jsoNames = new string[12]
		{
			"sale_id",
			key,
			"stage_no",
			GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString(),
			"route",
			GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(),
			"work",
			GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString(),
			"part_no",
			GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
			"char_no",
			GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
		};
		GM.NetManager.SendPacket(jsoNames, csNetManager.Url_Type.ShopUseVoice, base.gameObject, ReceiveData);
	}

	/// <summary>
	/// Returns false only for null or empty text. Any other reply returns true whether or not
	/// jsoResultCheck passes, and state changes only when it passes.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject jSONObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jSONObject))
		{
			int num;
			switch (type)
			{
			case csNetManager.Url_Type.ScenarioSkipFashion:
				// Clearing LastFashionCheck hides the fashion button and makes the repeated
				// OnStory call skip the fashion branch.
				GM.GameInfo.CurrentStoryInfo.LastFashionCheck = 0;
				csAssistFunc.SetEnableGameObject(_objButtonFashionCheck, GM.GameInfo.CurrentStoryInfo.LastFashionCheck > 0);
				OnStory();
				break;
			case csNetManager.Url_Type.ShopUseVoice:
				// The server's now_coin becomes the coin balance. Setting UseVoice to 1 makes
				// OnVoice return early from then on.
				num = jsoUtil.jsoIntRead(jSONObject, "res_data", "now_coin");
				GM.GameInfo.CurrentStoryInfo.UseVoice = 1;
				_btnVoice.SetButtonEffect(true);
				csAssistFunc.SetEnableGameObject(_btnVoice2, false);
				GM.GameInfo.UserInfo.setCoin(num);
				break;
			}
		}
		return true;
	}
}
