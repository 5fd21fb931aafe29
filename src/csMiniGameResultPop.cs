/*
 * Shows the result popup after a round. The caller must call Init before Start runs, because Start
 * reads _info to fill the rank, point and coin labels. Start also counts the score up from 0 over
 * 1 s. OnReStart checks HP: with enough HP it confirms and raises evRestart. Otherwise it offers a
 * candy, which is used through a server request or bought through the sale popup. The server reply
 * stores the new candy count and HP. Outside the Korean build, closing the completion popup runs
 * the HP check again.
 */
using UnityEngine;

public class csMiniGameResultPop : csPopupComponentBase {

	public delegate void OnClickButton();
	public event OnClickButton evRestart;
	
	[SerializeField] private UILabel _labelTalkP;
	[SerializeField] private UILabel _labelGachaP;
	[SerializeField] private UILabel _labelScore;
	[SerializeField] private UILabel _labelRank;
	[SerializeField] private UILabel _labelCoin;
	
	private MiniGameStoryInfo _info;
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameResult";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		
		return obj;
	}
	
	protected override void Awake() {
		base.Awake();
		
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		_labelRank.text		= csGameManager.GetString("MG00009").Replace("@d", _info.MyRank.ToString());
		// @d1 takes the user's stored gacha point total and @d2 the points earned in this round.
		// The talk-point line below follows the same pattern.
		_labelGachaP.text	= csGameManager.GetString("MG00007").Replace("@d1", GM.GameInfo.UserInfo.GachaPoint).Replace("@d2", _info.GachaPt.ToString());
		_labelTalkP.text	= csGameManager.GetString("MG00006").Replace("@d1", GM.GameInfo.UserInfo.TalkPoint).Replace("@d2", _info.TalkPt.ToString());
		_labelCoin.text		= csGameManager.GetString("MG00018").Replace("@d", _info.Coin.ToString());
		
		// iTween calls UpdateScore with the value between 0 and Score, and UpdateScore truncates
		// it to an int for the label.
		iTweenManager.PlayWithHashTable(0, _info.Score, 1, "UpdateScore", "EaseOutQuad", gameObject);
	}
	
	void UpdateScore(float v) {
		_labelScore.text = csGameManager.GetString("MG00008").Replace("@d", ((int)v).ToString());
	}
	
	public void Init(MiniGameStoryInfo info) {
		_info = info;
	}
	
	void OnDestroy() {
		
	}

	void OnReStart() {
		OnMiniGame();
	}
	
	void OnMyRoom() {
		GM.MoveSceneHome();
	}
	
	void OnMiniGame() {
		// 유저 HP 체크
		if(GM.GameInfo.UserInfo.HP >= _info.NeedHp) {
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("MG00005").Replace("@d1", _info.NeedHp.ToString()).Replace("@d2", GM.GameInfo.UserInfo.HP.ToString()).Replace("@d3", 100.ToString()),
				new csPopup.PopupActionYes(evMinigamePlay), null);
		} else {
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("MG00002"),
				new csPopup.PopupActionYes(evUseCandy), null);
		}
	}
	
	void evMinigamePlay(string key) {
		// Without a subscriber, confirming does nothing and the popup stays open.
		if(evRestart != null) {
			OnBack();
			evRestart();
		}
	}
	
	void evUseCandy(string key) {
		// The same sale item key is used in both branches: one owned candy is used, or the sale
		// list opens for that item.
		if(GM.GameInfo.HaveItemInfo.FullCandy > 0) {
			string itemId = GM.StringManager.GetKeyItemFromXML("sale_item_list_03");
			sendUseCandy(itemId, "1");
		} else {
			string itemId = GM.StringManager.GetKeyItemFromXML("sale_item_list_03");
			
			GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csBuySaleItems saleItem = obj.GetComponent< csBuySaleItems >();
		
			saleItem.InitSaleItemList(itemId);
		}
	}
	
	void sendUseCandy(string itemId, string cnt) {
		// The array alternates field names and values, and the part, character, stage and scene
		// fields are sent empty.
		string[] sendMessage = { "item_id", itemId, "cnt", cnt, "part_no", string.Empty, "char_no", string.Empty, "stage_no", string.Empty, "scene_no", string.Empty };
		GM.NetManager.SendPacket(sendMessage, csNetManager.Url_Type.ShopUseCandy, gameObject, this.receiveData);
	}

	bool receiveData(csNetManager.Url_Type type, string jsonStr) {
		// Only an empty reply returns false. A reply that fails the result check still returns
		// true without changing any state.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) {
			return false;
		}
		
		JSONObject jsonObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jsonObject)) {
			switch (type) {
			case global::csNetManager.Url_Type.ShopUseCandy:
				{
					string item_id = jsoUtil.jsoStringRead(jsonObject, "res_data", "item_id");
					int use_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_cnt");
					int n_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "n_cnt");
					int hp = jsoUtil.jsoIntRead(jsonObject, "res_data", "hp");
					int add_hp = jsoUtil.jsoIntRead(jsonObject, "res_data", "add_hp");
					
					// The server's counts replace the local ones rather than being added, so local
					// HP matches the reply.
					GM.GameInfo.HaveItemInfo.FullCandy = n_cnt;
					GM.GameInfo.UserInfo.HP = hp;
					
					if(C.IsKorVer) {
						csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("CM00013"), null);
					} else {
						GameObject obj = csMyItemUseCandyComplete.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
						csMyItemUseCandyComplete cp = obj.GetComponent< csMyItemUseCandyComplete >();
						
						cp.Init(hp.ToString(), 100.ToString(), add_hp.ToString());
						// Closing the completion popup reruns the HP check, now with the updated
						// HP, so the player can go straight to the confirm popup.
						cp.evClose += delegate {
							OnMiniGame();
						};
					}
				}
				break;
			}
		}
		return true;
	}
}
