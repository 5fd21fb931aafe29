/*
 * A Unity album screen with four character tabs, each holding a row of lockable illustration
 * buttons. Start locks every button, opens a tab chosen by a scene flag or the current story
 * character, then asks the server for the user's illustration list. receivData rebuilds _infoList
 * from the JSON reply and calls setButtonStatus, which unlocks each button whose key matches an
 * owned illustration id. Tapping a button rebuilds that key, looks up owned data with a dictionary
 * fallback, and hands it to a newly spawned csAlbumStealImage.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAlbumSteal :  csAlbumContentBase {
	[SerializeField]
	private List<csHighlightButton> _buttons;
	[SerializeField]
	private List<GameObject> _contents;

	[SerializeField]
	private List<csActiveButtonMessage> _char01stealBtns;
	[SerializeField]
	private List<csActiveButtonMessage> _char02stealBtns;
	[SerializeField]
	private List<csActiveButtonMessage> _char03stealBtns;
	[SerializeField]
	private List<csActiveButtonMessage> _char04stealBtns;


	/// <summary>
	/// Button slots checked per character for characters 1 to 3; each of those button lists needs
	/// at least this many entries or setButtonStatus indexes past the end.
	/// </summary>
	private const int max_illust_cnt = 7;
	/// <summary>
	/// Slots checked for character 4, whose block in setButtonStatus only ever touches button 0.
	/// </summary>
	private const int max_new_illust_cnt = 1;

	/// <summary>
	/// Filled only by receivData, so it stays empty until the server answers.
	/// </summary>
	private List<csAlbumStealInfo> _infoList = new List<csAlbumStealInfo>();
	private string _currentCharNo = string.Empty;

	protected override void Awake ()
	{
		base.Awake();
	}
	// Use this for initialization
	protected override void Start () {
                
		base.Start();


		// 起動時は鉄格子させておく
		
		foreach (csActiveButtonMessage btn in _char01stealBtns)
		{
			// All four lists start locked; only setButtonStatus unlocks them.
			btn.IsActiveMode = false;
		}

		foreach (csActiveButtonMessage btn in _char02stealBtns)
		{
			btn.IsActiveMode = false;
		}

		foreach (csActiveButtonMessage btn in _char03stealBtns)
		{
			btn.IsActiveMode = false;
		}

		foreach (csActiveButtonMessage btn in _char04stealBtns)
		{
			btn.IsActiveMode = false;
		}
		
		if(GM.SwapData.SceneInitType == 1) // 始めにメリルを開くフラグが立っていたらメリルを開く(クーゲルフェルトエンド再生後)
		{
			OnChar04();
		}
		else{
			// Any other current character leaves no tab opened here.
			switch((CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar)
			{
			case CharSelect.CHAR1:
				OnChar01();
				break;
			case CharSelect.CHAR2:
				OnChar02();
				break;
			case CharSelect.CHAR3:
				OnChar03();
				break;
			}
		}

		// Runs after the tab is opened; the setButtonStatus call from OnCharXX sees an empty
		// _infoList and changes nothing, so the real button state comes from the reply handler.
		sendGetIllustList();
	}
	
	public override void Init(){
		base.Init();
	}
	public override void ViewClear(){
		base.ViewClear();
	}
	
	private void OnChar01()
	{
		setViewFromChar(CharSelect.CHAR1);

		_currentCharNo = 1.ToString();

		setButtonStatus();
	}
	private void OnChar02()
	{
		setViewFromChar(CharSelect.CHAR2);

		_currentCharNo = 2.ToString();
		
		
		setButtonStatus();
	}
	private void OnChar03()
	{
		setViewFromChar(CharSelect.CHAR3);

		_currentCharNo = 3.ToString();

		setButtonStatus();
	}
	private void OnChar04()
	{
		setViewFromChar(CharSelect.CHAR4);
		
		_currentCharNo = 4.ToString();
		
		setButtonStatus();
	}

	/// <summary>
	/// val must parse as an int or int.Parse throws; it becomes the slot index in the key, matching
	/// the index setButtonStatus used for that button.
	/// </summary>
	private void OnStealChar01(string val)
	{
		// キーデータを取得する
		string key = getKeyString("1", int.Parse(val));

		// ユーザが保有するデータを探す
		csAlbumStealInfo info = searchSearlInfo(key);

		// A new image object is spawned on each tap and receives whatever info was found, which
		// can be null if neither lookup succeeds.
		csAlbumStealImage img = csAlbumStealImage.getObjectFromPrefab(gameObject).GetComponent<csAlbumStealImage>();
		
		img.Info = info;
	}

	private void OnStealChar02(string val)
	{
		// キーデータを取得する
		string key = getKeyString("2", int.Parse(val));
		
		// ユーザが保有するデータを探す
		csAlbumStealInfo info = searchSearlInfo(key);
		
		csAlbumStealImage img = csAlbumStealImage.getObjectFromPrefab(gameObject).GetComponent<csAlbumStealImage>();
		
		img.Info = info;
	}

	private void OnStealChar03(string val)
	{
		// キーデータを取得する
		string key = getKeyString("3", int.Parse(val));
		
		// ユーザが保有するデータを探す
		csAlbumStealInfo info = searchSearlInfo(key);
		
		csAlbumStealImage img = csAlbumStealImage.getObjectFromPrefab(gameObject).GetComponent<csAlbumStealImage>();
		
		img.Info = info;
	}

	private void OnStealChar04(string val)
	{
		// キーデータを取得する
		string key = getKeyString("4", int.Parse(val));
		
		// ユーザが保有するデータを探す
		csAlbumStealInfo info = searchSearlInfo(key);
		
		csAlbumStealImage img = csAlbumStealImage.getObjectFromPrefab(gameObject).GetComponent<csAlbumStealImage>();
		
		img.Info = info;
	}

	/// <summary>
	/// Tab index is the enum value minus one, so CHAR1 maps to _buttons[0] and _contents[0];
	/// _buttons and _contents must line up one to one.
	/// </summary>
	private void setViewFromChar(CharSelect chara)
	{
		// If the wanted tab is already selected nothing is touched, so calling this twice is
		// harmless.
		if (!_buttons[ (int)chara - 1].IsSelected)
		{
			for (int i = 0; i < _buttons.Count; ++i)
			{
				bool sw = (((int)chara - 1) == i)? true:false;
				
				csHighlightButton hilight_btn = _buttons[i];
				UISprite s = hilight_btn.gameObject.GetComponentInChildren<UISprite>();
				hilight_btn.setSelected(sw);
				
				GameObject obj = _contents[i];
				obj.SetActive(sw);
			}
		}
	}

	#region PrivateMethod

	private string getKeyString(string charno, int index)
	{
		string result  = string.Empty;

		// キャラクターの番号から取得するアイテムの名称を決める

		int no = int.Parse (charno);
		
		// Example: charno "2", index 5 gives "steal02_05"; the string GetKeyItem returns for it is
		// what gets compared with IllustId.
		string str = "steal" + no.ToString("00") + "_" + index.ToString ("00");
		
		result = csGameManager.GetKeyItem (str);
		
		return result;
	}

	private csAlbumStealInfo searchSearlInfo(string illustId)
	{
		csAlbumStealInfo result = null;
		// No break, so if several entries share the id the last one in the list wins.
		foreach(csAlbumStealInfo info in _infoList)
		{
			if (info.IllustId.Equals (illustId))
			{
				result = info;
			}
		}

		// ユーザが保有するデータがなかったら辞書から探す
		if (result == null)
		{
			// Unowned illustrations still get info from the string manager's dictionary.
			result = GM.StringManager.getIllustInfo(illustId);
		}

		return result;
	}
	/// <summary>
	/// ボタンの状態を制御するメソッド
	/// </summary>
	private void setButtonStatus()
	{
		string charno = string.Empty;

		// Covers characters 1 to 3 with max_illust_cnt slots each; character 4 is handled
		// separately below.
		for (int i = 0; i < 3; ++i)
		{
			charno = (i + 1).ToString();
			// キャラクターごとキーを探す
			for(int index = 0; index < max_illust_cnt; ++index)
			{
				// Same key as OnStealCharXX builds for this slot, which keeps the unlocked button
				// and the opened image consistent.
				string key = getKeyString(charno, index);

				foreach(csAlbumStealInfo info in _infoList)
				{
					// キーデータがユーザが保有しているかを調べる
					if (key.Equals(info.IllustId))
					{
						// 保有してたらスティールアクティブ
						if(charno.Equals("1"))
						{
							// A match unlocks the button and hides its child sprites named "name"
							// and "ill".
							_char01stealBtns[index].IsActiveMode = true;
							foreach(UISprite s in _char01stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(false);
								}
							}
						}
						else if(charno.Equals("2"))
						{
							_char02stealBtns[index].IsActiveMode = true;
							foreach(UISprite s in _char02stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(false);
								}
							}
						}
						else if(charno.Equals("3"))
						{
							_char03stealBtns[index].IsActiveMode = true;
							foreach(UISprite s in _char03stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(false);
								}
							}
						}
					}
					else
					{

						// A non-matching entry shows those same "name" and "ill" sprites again.
						if(charno.Equals("1"))
						{
							foreach(UISprite s in _char01stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(true);
								}
							}
						}
						else if(charno.Equals("2"))
						{
							foreach(UISprite s in _char02stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(true);
								}
							}
						}
						else if(charno.Equals("3"))
						{
							foreach(UISprite s in _char03stealBtns[index].gameObject.GetComponentsInChildren<UISprite>())
							{
								if(s.gameObject.name == "name"
								   || s.gameObject.name == "ill")
								{
									s.gameObject.SetActive(true);
								}
							}
						}
					}
				}
			}
		}
		{
			// Character 4 uses the same match rule, but only for slot 0 of its list.
			foreach(csAlbumStealInfo info in _infoList)
			{
				for(int index = 0; index < max_new_illust_cnt; ++index)
				{
					string key = getKeyString("4", index);
					if(key.Equals(info.IllustId))
					{
						_char04stealBtns[0].IsActiveMode = true;
						foreach(UISprite s in _char04stealBtns[0].gameObject.GetComponentsInChildren<UISprite>())
						{
							if(s.gameObject.name == "name"
							   || s.gameObject.name == "ill")
							{
								s.gameObject.SetActive(false);
							}
						}
					}
					else{
						foreach(UISprite s in _char04stealBtns[0].gameObject.GetComponentsInChildren<UISprite>())
						{
							if(s.gameObject.name == "name"
							   || s.gameObject.name == "ill")
							{
								s.gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}
	}

	private void sendGetIllustList()
	{
		// The request carries no parameters.
		string[] strArray = new string[0];  // なし		
		GM.NetManager.SendPacket(strArray, csNetManager.Url_Type.AlbumGetIllustList, gameObject, receivData);
	}

	bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty or null reply returns false without touching _infoList or the buttons.
		if( jsonStr == null || jsonStr.Equals(string.Empty) ){ return false; }
                  
		JSONObject jsoData = new JSONObject( jsonStr );
		if( jsoUtil.jsoResultCheck( jsoData ) )
		{
			switch( type )
			{
			case csNetManager.Url_Type.AlbumGetIllustList:
				// Cleared before refilling so a repeated request does not duplicate entries.
				_infoList.Clear();

				// illust_cnt sets how many array items are read; each is stored with all seven
				// fields as strings.
				int count = jsoUtil.jsoIntRead(jsoData, "res_data", "illust_cnt");
				for(int i = 0; i < count; ++i)
				{
					string illustid = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i ,"illust_id");
					string part = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "part");
					string charno = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "char_no");
					string stage = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "stage");
					string eventid = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "event_id");
					string thumbnail = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "thumbnail");
					string imageurl = jsoUtil.jsoStringRead(jsoData, "res_data", "illust" ,i , "illust_url");

					_infoList.Add(new csAlbumStealInfo(illustid, part, charno, stage, eventid, thumbnail, imageurl));
				}
				// Button state is refreshed only after the whole list is loaded.
				setButtonStatus();
				break;
			case csNetManager.Url_Type.UserLogin:
				break;
			}
			
		}
		
		// Returns true for any non-empty reply, even when the result check fails and nothing is
		// read.
		return true;
	}

	#endregion
}
