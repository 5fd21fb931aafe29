/*
 * Pops up a sale item purchase: it shows the item's coin price and image, then at once asks the
 * server to use the set item and updates coin totals from the reply. The caller creates it with
 * getObjectFromPrefab and must call InitItemId before Start runs, because Start reads _sale_id and
 * sends the request. ReceiveData handles the reply, and two of the button methods call OnBack
 * before raising their own events.
 */
using UnityEngine;

public class csEventSetItemGet : csPopupComponentBase 
{
	[SerializeField]
	private UITexture textureItem;

	[SerializeField]
	private UILabel labelCoin;

	[SerializeField]
	private UILabel _labelTitle;

	[SerializeField]
	private UILabel _labelText;

	[SerializeField]
	private UILabel _labelButton01;

	[SerializeField]
	private UILabel _labelButton02;

	private	string	_title;
	private	string	_text;
	private	string	_button_name01;
	private	string	_button_name02;
	

	/// <summary>
	/// オブジェクト生成メソッド.
	/// 親に与えたオブジェクトのScaleを参照しているのでその点に注意
	/// メインオブジェクトを一番親にすれば問題ない
	/// </summary>
	/// <returns>The object from prefab.</returns>
	/// <param name="parent">Parent.</param>
	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = "Prefabs/Event/EventSetItemGet";
		
		// プレハブから生成
		GameObject obj = Instantiate(Resources.Load(prefabPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// 出来てなかったらエラー
		if(obj == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		// 親子構造設定
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f,0.1f,1f);
	
		// 見えるポジション（手前）に設定
		csAssistFunc.LocalTransformSetZ (obj.transform, -300);
		return obj;
	}

	protected override void Start()
	{	
        base.Start();

		// イベントアイテム販売情報串取得
		csSalesInfo li = GM.StringManager.getSales(_sale_id);

		// イベントコイン
		labelCoin.text = li.SaleCoin;

        if (C.IsLoadResource)
        {
            // Both branches load the image keyed by _sale_id; in the asset bundle branch the
            // loader is handed textureItem directly.
            textureItem.mainTexture =  ResourcesLoadFromLocal.Load("Sale/" + _sale_id);
        }
        else
        {
            ResourcesLoadFromLocal nds = base.gameObject.AddComponent<ResourcesLoadFromLocal>() as ResourcesLoadFromLocal;
            nds.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Sale/"), _sale_id, textureItem);
        }


		// The request is sent as soon as the popup starts, using the ids set by InitItemId.
		SendUseSetItem();

	}
		
	public delegate void OnCompleteBuyItem();
	public event OnCompleteBuyItem evCompleteBuyItem;



	public void InitItemId(string sale_id, string event_id, string sce_id, string scene_no, string stage_no,string char_no)
	{
		_sale_id = sale_id;
		_event_id = event_id;
		_sce_id = sce_id;
		_scene_no = scene_no;
		_stage_no = stage_no;
		_char_no = char_no;
	}


	public void InitItemId(string sale_id, EventData event_data)
	{
		// Numeric fields are turned into strings because every request parameter is sent as a
		// string.
		InitItemId(sale_id,
		           event_data.Id,
		           event_data.SceId.ToString(),
                   event_data.SceneNo.ToString(),
                   event_data.StageNo.ToString(),
                   event_data.CharNo.ToString()
                   );
    }

	///// <summary>
	///// ラベルを代入する際にタイトルがなければ通常ラベルに代入
	///// </summary>
	///// <param name="label">Label.</param>
	///// <param name="text1">Text1.</param>
	///// <param name="text2">Text2.</param>
	void SetLabel(UILabel label,string text1,string text2)
	{
		// A null _title selects text1; any non-null title, including an empty one, selects text2.
		if (_title == null) {
			label.text = text1;
		}else{
			label.text = text2;
		}
	}

	#region ボタンメソッド
    // コスチュームを着替えるボタンを押したときの処理
    // 本来なら押した瞬間にかえる機能だが、メインシーンでないところから着替える手段を作らず
    // コスチュームの取得処理をイベントでおこなったあと、メインシーンに戻る、もしくは画面を移動したときに着替える形を取る
	void OnUseFashionItem()
	{
		if (null != evClickButton01) {
			evClickButton01();
		}
	}

	void OnMoveBox()
	{
		// OnBack runs before the subscriber is notified, while OnUseFashionItem notifies without
		// calling OnBack.
		OnBack();
		if (null != evClickButton02) {
			evClickButton02();
		}
	}

	// とじるボタン押下処理
	void OnClose()
	{
		OnBack();
		if (null != evClose) {
			evClose();
		}
	}
	#endregion

	public delegate void OnClickButton();
	public event OnClickButton evClickButton01;
	public event OnClickButton evClickButton02;
	public event OnClickButton evClose;

    private string _event_id = string.Empty;
    private string _sce_id = string.Empty;
    private string _scene_no = string.Empty;
    private string _stage_no = string.Empty;
    private string _char_no = string.Empty;
    private string _sale_id = string.Empty;


	public void SendUseSetItem()
	{
		// Names and values alternate, so each name is followed by its value, for example "sale_id"
		// then _sale_id.
		string[] paramList = new string[]{
			"evt_id",_event_id,
			"sce_id",_sce_id,
			"scene_no",_scene_no,
			"stage_no",_stage_no,
            "sale_id",_sale_id,
			"char_no",_char_no
		};
		GM.NetManager.SendPacket(paramList, csNetManager.Url_Type.EventUseSetItem, gameObject, ReceiveData);
	}

	bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// A null or empty reply returns false without parsing; any other reply returns true, even
		// when the result check fails, in which case coins stay as they are and no event fires.
		if(jsonStr == null ||jsonStr.Equals(string.Empty)) return false;
		JSONObject json = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(json))
		{
			switch(type)
			{
			case csNetManager.Url_Type.EventUseSetItem:
				string item_id = jsoUtil.jsoStringRead(json,"res_data","item_id");
				int useCoin = jsoUtil.jsoIntRead(json,"res_data","use_coin");
				int nowCoin = jsoUtil.jsoIntRead(json,"res_data","coin");
				// Both the amount spent and the new balance from res_data are passed on, and only
				// then does evCompleteBuyItem fire.
				GM.useCoin(useCoin,nowCoin);
                if (null != evCompleteBuyItem)
                {
                    evCompleteBuyItem();
                }
				break;
			}
			
		}
		return true;
	}
}
