/*
 * Runs the story mission screen: Awake reads the swap data left by the previous scene, and Start
 * asks the server for mission details. The nested StoryMissionInfo holds a main mission and
 * SubStoryMissionInfo holds a side story. Which of the two gets built depends on the swap data's
 * Type. Start sends one of two requests, and both replies come back through ReceiveData.
 * ReceiveData copies the reply fields into the matching info object and then opens the matching
 * popup prefab under MAINPANEL.
 */
using System;

using UnityEngine;



public class csMission : csSceneBase
{
	// Mission Info
	private StoryMissionInfo mi = null;
	/// <summary>
	/// Built only for SubStory missions. Awake seeds the request fields, and ReceiveData later
	/// overwrites SceneNo and StageNo and adds NextSceneNo, ClearItemId and SceType.
	/// </summary>
	private SubStoryMissionInfo smi = null;
	public class StoryMissionInfo
	{
		int _mission_id;
		public int MissionId{ get{return this._mission_id;}set{this._mission_id = value;} }

		int _turn;
		public int Turn{ get{return this._turn;}set{this._turn = value;} }

		int _cur_talk_pt;
		public int CurTalkPt{ get{return this._cur_talk_pt;}set{this._cur_talk_pt = value;} }

		int _cur_dia;
		public int CurDia{ get{return this._cur_dia;}set{this._cur_dia = value;} }

		int _max_talk_pt;
		public int MaxTalkPt{ get{return this._max_talk_pt;}set{this._max_talk_pt = value;} }

		int _max_dia;
		public int MaxDia{ get{return this._max_dia;}set{this._max_dia = value;} }

		int _clear_talk;
		public int ClearTalk{ get{return this._clear_talk;}set{this._clear_talk = value;} }

		int _clear_dia;
		public int ClearDia{ get{return this._clear_dia;}set{this._clear_dia = value;} }
	}

	public class SubStoryMissionInfo
	{
		int _event_id;
		public int EventId{ get{return this._event_id;}set{this._event_id = value;} }
		
		byte _char_no;
		public byte CharNo{ get{return this._char_no;}set{this._char_no = value;} }
		
		int _sce_id;
		public int SceId{ get{return this._sce_id;}set{this._sce_id = value;} }
		
		byte _sce_type;
		public byte SceType{ get{return this._sce_type;}set{this._sce_type = value;} }

		byte _scene_no;
		public byte SceneNo{ get{return this._scene_no;}set{this._scene_no = value;} }

		byte _next_scene_no;
		public byte NextSceneNo{ get{return this._next_scene_no;}set{this._next_scene_no = value;} }

		byte _mission_type;
		public byte MissionType{ get{return this._mission_type;}set{this._mission_type = value;} }

		int _mission_value;
		public int MissionValue{ get{return this._mission_value;}set{this._mission_value = value;} }

		int _clear_item_id;
		public int ClearItemId{ get{return this._clear_item_id;}set{this._clear_item_id = value;} }

		byte _stage_no;
		public byte StageNo{ get{return this._stage_no;}set{this._stage_no = value;} }

		string _img_thumbnail = string.Empty;
		public string ImgThumbnail{ get{return this._img_thumbnail;}set{this._img_thumbnail = value;} }

		private bool _isCleared1st;
		public bool IsCleared1st{ get{return this._isCleared1st;}set{this._isCleared1st = value;} }
		
		private bool _isCleared2nd;
		public bool IsCleared2nd{ get{return this._isCleared2nd;}set{this._isCleared2nd = value;} }
	}

	// Members.
	private csStoryMissionPop mission = null;

	public enum Type
	{
		Main = 0,
		SubStory
	}
	/// <summary>
	/// Set in Awake from csMissionSwapData. If there is no swap data it keeps its default, Main,
	/// and Start branches on it.
	/// </summary>
	private Type _type;

    protected override void Awake()
    {
		base.Awake();

		// 초기화
		if (GM.CheckSwapData<csMissionSwapData>() != null)
		{
			MyDebug.Log("csMissionSwapData != null");
			// SWAP DATA 셋팅.(SceneType + CurrentStageNo)
			csMissionSwapData mission = GM.CheckSwapData<csMissionSwapData>();
			this._type = mission.Type;
			// Exactly one of mi and smi is created here. Later methods read only the object that
			// matches _type.
			if(this._type == Type.Main)
			{
				MyDebug.Log("_type == Type.Main");
				this.mi = new StoryMissionInfo();
				this.mi.MissionId = mission.MissionId;
			}
			else
			{
				MyDebug.Log("_type != Type.Main");
				this.smi = new SubStoryMissionInfo();
				this.smi.EventId = mission.EventId ;
				this.smi.CharNo = mission.CharNo;
				this.smi.SceId = mission.SceId;
				// The explicit byte casts drop higher bits, so for example a scene number of 300
				// is stored as 44.
				this.smi.SceneNo = (byte)mission.SceneNo;
				this.smi.StageNo = (byte)mission.StageNo;
				this.smi.IsCleared1st = mission.IsCleared1st;
				this.smi.IsCleared2nd = mission.IsCleared2nd;
			}
		}
	}

	protected override void Start()
	{
		base.Start();

		// The request runs in Start, after Awake has built mi or smi, because the send methods
		// read those objects.
		if(this._type == Type.Main)
		{
			this.SendGetMission();
		}
		else if(this._type == Type.SubStory) {
			this.SendEventGetMission();
		}
	}
	
	private void OnDestroy()
	{
	}

	private void SendGetMission()
	{
		// Keys and values alternate in the array, so this request carries one pair: mission_id and
		// its value.
		string[] startKey = new string[2] { "mission_id", this.mi.MissionId.ToString() };
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.ScenarioGetMission, base.gameObject, ReceiveData);
	}

	private void SendEventGetMission()
	{
		// Ten entries make five key/value pairs: event, scene, stage, character and scenario ids,
		// all taken from smi.
		string[] startKey = new string[10] { "evt_id", this.smi.EventId.ToString(), "scene_no", this.smi.SceneNo.ToString(), "stage_no", this.smi.StageNo.ToString(), "char_no", this.smi.CharNo.ToString(), "sce_id", this.smi.SceId.ToString() };
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.EventGetMission, base.gameObject, ReceiveData);
	}
	
	private void PopMission()
	{
		this.mission = csStoryMissionPop.getObjectFromPrefab(base.MAINPANEL).GetComponent<csStoryMissionPop>();
		// Picks the popup layout from the two maxima. With MaxDia 0 and MaxTalkPt 5 it uses TALK,
		// with MaxTalkPt 0 and MaxDia 3 it uses DIA, and with both above zero it uses DOUBLE. If
		// both are zero or below, the popup is created but Init is not called.
		if(this.mi.MaxDia <= 0 || this.mi.MaxTalkPt <= 0)
		{
			if(this.mi.MaxDia <= 0 && this.mi.MaxTalkPt > 0)
			{
				this.mission.Init(csStoryMissionPop.StoryMissionType.TALK, this.mi);
			}
			else if(this.mi.MaxTalkPt <= 0 && this.mi.MaxDia > 0)
			{
				this.mission.Init(csStoryMissionPop.StoryMissionType.DIA, this.mi);
			}
		}
		else
		{
			this.mission.Init(csStoryMissionPop.StoryMissionType.DOUBLE, this.mi);
		}
	}

	private void PopSubStoryMission()
	{
		csSubStoryMissionPop SubStoryMission = csSubStoryMissionPop.getObjectFromPrefab(base.MAINPANEL).GetComponent<csSubStoryMissionPop>();
		SubStoryMission.Init(this.smi);
	}

	// Event Call -> Pop
	private void SetClear()
	{
		// Depends on PopMission having already assigned mission, which is why ReceiveData calls
		// PopMission first.
		this.mission.SetClear();
	}
	
	/// <summary>
	/// Receives the data.
	/// </summary>
	/// <returns><c>true</c>, if data was received, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	/// <param name="jsonStr">Json string.</param>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false. Any other reply returns true, even when jsoResultCheck
		// fails and no field is read.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) { return false; }
		
		JSONObject json = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(json))
		{
			switch (type)
			{
			 // 의뢰 획득
			case csNetManager.Url_Type.ScenarioGetMission:
				this.mi.Turn = jsoUtil.jsoIntRead(json, "res_data", "turn");
				this.mi.CurTalkPt = jsoUtil.jsoIntRead(json, "res_data", "cur_talk_pt");
				this.mi.CurDia = jsoUtil.jsoIntRead(json, "res_data", "cur_dia");
				this.mi.MaxTalkPt = jsoUtil.jsoIntRead(json, "res_data", "max_talk_pt");
				this.mi.MaxDia = jsoUtil.jsoIntRead(json, "res_data", "max_dia");
				this.mi.ClearTalk = jsoUtil.jsoIntRead(json, "res_data", "clear_talk");
				this.mi.ClearDia = jsoUtil.jsoIntRead(json, "res_data", "clear_dia");

				// The popup is built only after all seven fields are stored, so that Init sees the
				// server values.
				this.PopMission();
				this.SetClear();
				break;
				
			case csNetManager.Url_Type.EventGetMission:
				// The server's scene and stage numbers replace the ones Awake copied from the swap
				// data before the popup is built.
				this.smi.SceneNo = jsoUtil.jsoByteRead(json, "res_data", "scene_no");
				this.smi.NextSceneNo = jsoUtil.jsoByteRead(json, "res_data", "next_scene_no");
				this.smi.ClearItemId = jsoUtil.jsoIntRead(json, "res_data", "clear_item_id");
				this.smi.StageNo = jsoUtil.jsoByteRead(json, "res_data", "stage_no");
				this.smi.SceType = jsoUtil.jsoByteRead(json, "res_data", "sce_type");
				
				this.PopSubStoryMission();
				break;
			}
		}
		
		return true;
	}
}
