/*
 * Popup in which the player donates one of three fixed point amounts to one character and sends it
 * to the server. Init stores the club info, the main screen, the 1-based character number and that
 * character's current and goal points as strings. Start uses these to fill the labels, the amount
 * buttons and the poster image. OnSelectBtn moves the highlight between the buttons, and OnDonate
 * sends whichever amount is highlighted. On a successful reply, receiveData deducts the amount
 * from the user's talk points, opens csFanclubDonateComplete with the server's new total and
 * closes this menu.
 */
using System;
using UnityEngine;

public class csFanclubDonateMenu : csPopupComponentBase
{
	#region DELEGATE
	#endregion

	#region CONST
	#endregion

	#region PUBLIC_VARIABLE
	#endregion

	#region PRIVATE_VARIABLE
	
	[SerializeField] UILabel _labelCurPoint;
	[SerializeField] UILabel _labelCurSelect;
	/// <summary>
	/// _btnHighlights, _labelBtnPoint and strDonatePoints share indexes, so button i shows and
	/// sends strDonatePoints[i]; Start indexes strDonatePoints by _labelBtnPoint's length, so the
	/// arrays must stay the same size.
	/// </summary>
	[SerializeField] csHighlightButton[] _btnHighlights = new csHighlightButton[3];
	[SerializeField] UILabel[] _labelBtnPoint = new UILabel[3];
	[SerializeField] UITexture _textureImg;

	private csFanclubMain _fanclubMain;
	private csFanclubInfo _info;
	private string _selectedChar;
	private string _curVal;
	private string _maxVal;
	/// <summary>
	/// Amount chosen in OnDonate; it is kept so receiveData can subtract it from the user's talk
	/// points once the server answers.
	/// </summary>
	private string _donateVal;
	private string[] strDonatePoints = new string[] { "100", "500", "1000" };
	#endregion

	#region MonoBehaviour function
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		// The current talk points get only an opening color tag, with no closing tag.
		_labelCurPoint.text = csGameManager.GetString("FA000036").Replace("@d1", "[00FFFF]" + GM.GameInfo.UserInfo.TalkPoint);
		
		string charName = string.Empty;
		// Character numbers 1 to 3 pick a name string; any other number leaves the name empty, and
		// non-numeric text throws.
		switch(int.Parse(_selectedChar))
		{
			case 1: charName = csGameManager.GetString("CM00033"); break;
			case 2: charName = csGameManager.GetString("CM00034"); break;
			case 3: charName = csGameManager.GetString("CM00035"); break;
		}
		_labelCurSelect.text = csGameManager.GetString("FA000037").Replace("@s1", charName);

		string msg = csGameManager.GetString("FA000041");
		for(int i=0; i<_labelBtnPoint.Length; i++)
		{
			_labelBtnPoint[i].text = msg.Replace("@d1", strDonatePoints[i]);
		}
		
		// With C.IsLoadResource set, the poster loads directly; otherwise it is read from an asset
		// bundle file in the documents folder through a ResourcesLoadFromLocal component added to
		// this object.
		if(C.IsLoadResource)
		{
			_textureImg.mainTexture = ResourcesLoadFromLocal.Load(_info.ImgPosterId);
		}
		else
		{
			string fname = csAssistFunc.ConvertAssetBundleImageToFilename(_info.ImgPosterId);
			string pustr = csAssistFunc.ConvertAssetBundleImageToPath(_info.ImgPosterId);
			ResourcesLoadFromLocal res = gameObject.AddComponent<ResourcesLoadFromLocal>();
			res.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(pustr), fname, _textureImg);
		}
	}
	
	public void Init(csFanclubInfo info, csFanclubMain main, string donateCharNo, string curVal, string maxVal)
	{
		_info = info;
		_fanclubMain = main;
		_selectedChar = donateCharNo;
		_curVal = curVal;
		_maxVal = maxVal;
	}
	
	void OnDestroy()
	{
	}
	#endregion

	#region UI_EVENT
	
	/// <summary>
	/// 후원 캐릭터를 선택했다.
	/// </summary>
	/// <param name="val">"캐릭터" 인덱스</param>
	private void OnSelectBtn(string val)
	{
		// val is a 0-based button index; only the matching button is selected and the rest are
		// cleared, so a value out of range clears all of them.
		int sel = int.Parse(val);
		for(int i=0; i<_btnHighlights.Length; i++)
		{
			_btnHighlights[i].setSelected( i==sel );
		}
	}
	
	/// <summary>
	/// 후원하기 버튼을 클릭시 서버에 전송.
	/// </summary>
	private void OnDonate()
	{
		// If no button is highlighted, idx stays 0 and the first amount, "100", is sent.
		int idx = 0;
		for(int i=0; i<_btnHighlights.Length; i++)
		{
			if( _btnHighlights[i].IsSelected )
			{
				idx = i;
				break;
			}
		}
		_donateVal = strDonatePoints[idx];
		sendDonate(_info.ClubId, _selectedChar, _donateVal);
	}
	#endregion
	
	#region RESPONSE_DATA
	/// <summary>
	/// 서버에 캐릭터(후원) 전송
	/// </summary>
	/// <param name="clubId">선택 된 클럽 아이디</param>
	/// <param name="charNo">후원 할려는 캐릭터 번호</param>
	/// <param name="pt">후원 포인트</param>
	private void sendDonate(string clubId, string charNo, string pt)
	{
		// Keys and values alternate in one flat array.
		string[] contents = {
			"club_id", clubId,
			"char_no", charNo,
			"donate_pt", pt
		};
		GM.NetManager.SendPacket(contents, csNetManager.Url_Type.FanClubDonate, gameObject, receiveData);
	}
	
	/// <summary>
	/// 서버 응답
	/// </summary>
	/// <param name="type">응답 packet 타입</param>
	/// <param name="jsonStr">응답 packet json string</param>
	/// <returns>process 진행 성공여부(SUCCESS true, ERROR false)</returns>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false; a reply that fails the result check still returns true
		// without doing anything.
		if(jsonStr == null || jsonStr.Equals(string.Empty)) return false;
		JSONObject jso = new JSONObject(jsonStr);
		
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
				case csNetManager.Url_Type.FanClubDonate:
					{
						string _clubId = jsoUtil.jsoStringRead(jso, "res_data", "club_id");
						// _curVal is replaced with the server's new total for this character, so
						// the completion popup and the main screen show the updated value.
						_curVal = jsoUtil.jsoStringRead(jso, "res_data", "char_donate_pt");
						
						int talkPoint = int.Parse(GM.GameInfo.UserInfo.TalkPoint);
						// For example, talk points "1500" with a donation of "500" become "1000".
						talkPoint += -int.Parse(_donateVal);
						GM.GameInfo.UserInfo.TalkPoint = talkPoint.ToString();
						
						GameObject g = csFanclubDonateComplete.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
						csFanclubDonateComplete cs = g.GetComponent<csFanclubDonateComplete>();
						// The completion popup receives _fanclubMain so it can push the new total
						// into the main screen when OK is pressed.
						cs.Init(_info, _fanclubMain, _curVal, _maxVal, _donateVal, _selectedChar);
						
						OnBack();
					}
					break;
			}
		}
		return true;
	}
	#endregion

	#region PUBLIC_FUNC
	#endregion

	#region PRIVATE_FUNC
	#endregion

	#region STATIC_FUNC
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "FanClub/" + "FanclubDonateMenu";
		GameObject obj = Instantiate( Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity ) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		
		return obj;
	}
	#endregion

	#region COROUTINE
	#endregion 
}
