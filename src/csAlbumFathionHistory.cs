/*
 * Fashion history tab of the album. Awake creates the first history page as a child. The first
 * call to Init requests the fashion list for the current story part and character. The reply
 * handler turns each returned entry into a csAlbumFashionInfo and hands the whole list to that
 * page, and later Init calls send no new request.
 */
using UnityEngine;
using System.Collections.Generic;
public class csAlbumFathionHistory : csAlbumContentBase{

	#region member

	private csAlbumFHFirst _historyFirst = null;
	private csAlbumFHSecond _historySecond = null;

	/// <summary>
	/// Cleared after the first request, so repeated Init calls leave the loaded page as it is.
	/// </summary>
	private bool _onetimeInitFlag = true;

	#endregion

	#region Proeprties

	#endregion

	#region abstract method
	
	#endregion	
	
	#region function
	#endregion
	
	#region callback function
	
	#endregion
	protected override void Awake() {
		base.Awake();
		_historyFirst = csAlbumFHFirst.getObjectFromPrefab(this.gameObject).GetComponent<csAlbumFHFirst>();
	}
	
	protected override void Start() {
		base.Start ();
	}

	public override void Init() {
		base.Init();
		if (_onetimeInitFlag) {
			// The story part type is sent as its integer value and the character as its ToString
			// text.
			sendGetFashionList(((int)GM.GameInfo.CurrentStoryInfo.eStoryPartType).ToString(), GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString());
			_onetimeInitFlag = false;
		}
	}

	private void sendGetFashionList(string partno, string charno){
		string[] parm = {"part_no", partno, "char_no", charno};
		GM.NetManager.SendPacket(parm, csNetManager.Url_Type.AlbumGetFashionList, this.gameObject, receivData);
	}
	
	public override void ViewClear()
	{
		base.ViewClear();
	}

	/// <summary>
	/// Returns false only for a null or empty reply; a reply that fails the result check, or has
	/// another Url_Type, still returns true and changes nothing.
	/// </summary>
	private bool receivData(csNetManager.Url_Type type, string jsonStr){
		if (jsonStr == null || jsonStr.Equals(string.Empty)) {
			return false;
		}
		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso)){
			switch (type) {
				case csNetManager.Url_Type.AlbumGetFashionList:	{
						List<csAlbumFashionInfo> list = new List<csAlbumFashionInfo>();
						
						int fashionCount = jsoUtil.jsoIntRead(jso, "res_data", "fashion_cnt");
						for (int cnt=0; cnt<fashionCount; cnt++) {
							
							string p_no = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "part_no");
							string c_no = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "char_no");
							string s_no = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "stage_no");
							string thumb = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "thumbnail");
							string charm = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "charm");
							string it_ids = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "item_ids");
							string judgment = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "judgment");
							string reg_date = jsoUtil.jsoStringRead(jso, "res_data", "fashions", cnt, "registdate");
							
							// item_ids becomes the avatar parts dictionary and judgment becomes a
							// FashionType, which is NONE for unknown text.
							Dictionary<string, string> avaters = csAvatarBase.ConvertStringToAvatar(it_ids);
							csAlbumFashionRecord.FashionType fType = csAlbumFashionRecord.ConvertFashionTypeFromString(judgment);
							
							list.Add (new csAlbumFashionInfo(p_no, c_no, s_no, thumb, charm, avaters, fType, reg_date));
						}
						// The second page receives the list only when the first page does not
						// exist.
						if (_historyFirst != null) {
							_historyFirst.InfoList = list;
						}else if (_historySecond != null) {
							_historySecond.InfoList = list;
						}
					}
					break;
			}
		}
		return true;
	}

	
}
