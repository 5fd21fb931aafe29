/*
 * Drives the pendant buttons of a story-progress screen, with one Pendant per story slot. Pendants
 * sit in four serialized arrays: stages 1–13 are indexed by stage minus one, stages 14 and 15 by
 * route minus one, and stage 16 by work minus one. Init runs first and resets every pendant to its
 * locked look while attaching event-story state. The SetImage methods then unlock pendants and can
 * mark them saved. The IsOpen, IsSave and IsVoice queries turn a button's string code back into
 * the right array slot, and SetKira moves one objKira object under the current pendant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class csLoveData : MonoBehaviour
{
	[Serializable]
	public class LoveDataManager
	{
		/// <summary>
		/// Main stage pendants; slot 0 is stage 1, so stage n lives at index n - 1.
		/// </summary>
		[SerializeField]
		private Pendant[] pendant;
		/// <summary>
		/// Route pendants of stage 14; slot 0 is route 1. pendant15 uses the same layout for stage
		/// 15.
		/// </summary>
		[SerializeField]
		private Pendant[] pendant14;
		[SerializeField]
		private Pendant[] pendant15;
		/// <summary>
		/// Stage 16 pendants, one per work value 1 to 4, addressed as work - 1.
		/// </summary>
		[SerializeField]
		private Pendant[] pendant16;

		/// <summary>
		/// Highlight object that SetKira reparents under whichever pendant is current.
		/// </summary>
		[SerializeField]
		private GameObject objKira;

		[Serializable]
		private class Pendant
		{
			/// <summary>
			/// Selects which pair of sprite names SetImage and SaveStage apply; None leaves the
			/// sprite name unchanged.
			/// </summary>
			private enum ImageType
			{
				None,
				Type01,
				Type02,
				Type03,
				Type04,
				Type05
			}

			[SerializeField]
			private UISprite spriteStage;
			[SerializeField]
			private GameObject objSave;
			[SerializeField]
			private ImageType imageType;

			[SerializeField]
			private UISprite event_pendant;
			[SerializeField]
			private GameObject event_voice;

			/// <summary>
			/// Event story id recorded by SetEventImage and read back through EventId.
			/// </summary>
			private int		_evt_id;

			/// <summary>
			/// Set only by SaveStage and never cleared; SetImage mirrors it onto objSave's
			/// visibility.
			/// </summary>
			private bool _isSave;
			private bool _isOpen;
			private bool _isVoice;

			private bool _isEventOpen;
			private bool _isEventStoryActive;
			[SerializeField]
			private UISprite	_objVoice;

			
			public bool IsEventStoryActive
			{
				get {
					return this._isEventStoryActive;
				}
			}
			

			/// <summary>
			/// Applies the locked or unlocked look. objSave is synced before the spriteStage null
			/// check, so it updates even without a sprite. Example: Type02 with isOpen true picks
			/// storyclear_02, and with false picks story_02. Type05 uses the same end sprite either
			/// way.
			/// </summary>
			public void SetImage(bool isOpen)
			{
				if (objSave != null)
				{
					objSave.SetActive(_isSave);
				}

				this._isOpen = isOpen;

				if (spriteStage == null)
				{
					Debug.Log("spriteStage is null");
					return;
				}
				switch (imageType)
				{
					case ImageType.Type01:
						if (isOpen)
						{
							spriteStage.spriteName = "lovedata_btn_storyclear_01";
						}
						else
						{
							spriteStage.spriteName = "lovedata_btn_story_01";
						}
						break;
					case ImageType.Type02:
						if (isOpen)
						{
							spriteStage.spriteName = "lovedata_btn_storyclear_02";
						}
						else
						{
							spriteStage.spriteName = "lovedata_btn_story_02";
						}
						break;
					case ImageType.Type03:
						if (isOpen)
						{
							spriteStage.spriteName = "lovedata_btn_storyclear_03";
						}
						else
						{
							spriteStage.spriteName = "lovedata_btn_story_03";
						}
						break;
					case ImageType.Type04:
						if (isOpen)
						{
							spriteStage.spriteName = "lovedata_btn_storyclear_04";
						}
						else
						{
							spriteStage.spriteName = "lovedata_btn_story_04";
						}
						break;
					case ImageType.Type05:
						if (isOpen)
						{
							spriteStage.spriteName = "lovedata_btn_end";
						}
						else
						{
							spriteStage.spriteName = "lovedata_btn_end";
						}
						break;
				}

				if (spriteStage != null)
				{
					spriteStage.MakePixelPerfect();
				}

				// A locked pendant hides its sibling "txt" object. An open one shows it only when
				// C.IsKorVer is set; otherwise the object's state is left as is.
				if(!isOpen && spriteStage != null)
				{
					if(spriteStage.gameObject.transform.parent.FindChild("txt") != null)
					{
						spriteStage.gameObject.transform.parent.FindChild("txt").gameObject.SetActive(false);
					}
				}
				else if(C.IsKorVer && spriteStage != null)
				{
					if(spriteStage.gameObject.transform.parent.FindChild("txt") != null)
					{
						spriteStage.gameObject.transform.parent.FindChild("txt").gameObject.SetActive(true);
					}
				}


				// Every call dims the voice icon to 60 % grey; OnVoice, run after SetImage in
				// SetImageWidthWork, is what can restore full white.
				if( _objVoice != null)
				{
					_objVoice.color = new Color(0.6f, 0.6f, 0.6f);
				}
			}

			/// <summary>
			/// Does nothing when event_pendant is unassigned, so the earlier event state and id
			/// stay in place. active toggles the badge and its voice object together, and isOpen
			/// picks the coloured or grey badge sprite.
			/// </summary>
			public void SetEventImage(bool active, bool isOpen, int evt_id)
			{
				if (event_pendant != null)
				{
					this._isEventStoryActive = active;
					event_pendant.gameObject.SetActive(active);

					if(event_voice != null)
					{
						event_voice.SetActive(active);
					}

					this._isEventOpen = isOpen;
					if (isOpen)
					{
						event_pendant.spriteName = "lovedata_btn_dokidokievent";
					}
					else
					{
						event_pendant.spriteName = "lovedata_btn_dokidokievent_gray";
					}

					if(event_pendant != null)
					{
						event_pendant.MakePixelPerfect();
					}

					this._evt_id = evt_id;
				}
			}

			/// <summary>
			/// With C.IsKorVer set, the pendant switches to its clear sprite and hides the sibling
			/// "txt" so the picture underneath shows. Otherwise only objSave is revealed. Type05
			/// keeps its current sprite here.
			/// </summary>
			public void SaveStage()
			{
				this._isSave = true;

				if (C.IsKorVer)
				{
					switch (imageType)
					{
						case ImageType.Type01:
							spriteStage.spriteName = "lovedata_btn_storyclear_01";
							break;
						case ImageType.Type02:
							spriteStage.spriteName = "lovedata_btn_storyclear_02";
							break;
						case ImageType.Type03:
							spriteStage.spriteName = "lovedata_btn_storyclear_03";
							break;
						case ImageType.Type04:
							spriteStage.spriteName = "lovedata_btn_storyclear_04";
							break;
					}

					if (spriteStage != null)
					{
						spriteStage.MakePixelPerfect();
					}

					// 밑그림 보이도록 변경 
					if (spriteStage.gameObject.transform.parent.FindChild("txt") != null)
					{
						spriteStage.gameObject.transform.parent.FindChild("txt").gameObject.SetActive(false);
					}

					if (objSave != null)
					{
						// 변경
						objSave.SetActive(_isSave);
					}
				}
				else
				{
					objSave.SetActive(_isSave);
				}
			}

			/// <summary>
			/// Without a voice icon the flag is not recorded at all. Otherwise true shows the icon
			/// white and false shows it grey.
			/// </summary>
			public void OnVoice(bool flag)
			{
				if (_objVoice == null)
				{
					return;
				}

				this._isVoice = flag;

				MyDebug.Log("OnVoice : " + flag);

				if(flag)
				{
					_objVoice.color = new Color(1, 1, 1);
				}
				else
				{
					_objVoice.color = new Color(0.6f, 0.6f, 0.6f);
				}
			}

			/// <summary>
			/// The pendant's parent transform, used as the anchor objKira is attached to.
			/// </summary>
			public Transform GetTransform()
			{
				return this.spriteStage.gameObject.transform.parent;
			}

			public bool IsSave
			{
				get
				{
					return this._isSave;
				}
			}

			public bool IsOpen
			{
				get
				{
					return this._isOpen;
				}
			}

			public bool IsVoice
			{
				get
				{
					return this._isVoice;
				}
			}

			public bool IsEventOpen
			{
				get
				{
					return this._isEventOpen;
				}
			}

			public int EventId
			{
				get
				{
					return this._evt_id;
				}
			}
		}

		/// <summary>
		/// Resets every pendant to locked. For each main pendant, the event list is scanned for an
		/// entry whose StageNo equals the pendant's one-based position. Entries before the match
		/// turn the badge off, and the match turns it on and stops the scan. With no match the
		/// badge ends off, and an empty list leaves badges untouched. part_no and char_no are not
		/// read.
		/// </summary>
		public void Init(byte part_no, byte char_no)
		{
			List<EventStoryInfo> tmpEStoryList = csGameManager.getEventStoryInfo();

			int num = 0;
			foreach (Pendant temp in pendant)
			{
				num++;
				if (temp != null)
				{
					foreach(EventStoryInfo esInfo in tmpEStoryList) {
						if(esInfo.StageNo == num) {
							temp.SetEventImage(true, esInfo.IsOpen, esInfo.SceEvtId);
							break;
						} else {
							temp.SetEventImage(false, false, 0);
						}
					}

					temp.SetImage(false);
				}
			}

			foreach (Pendant temp in pendant14)
			{
				if (temp != null)
					temp.SetImage(false);
			}

			foreach (Pendant temp in pendant15)
			{
				if (temp != null)
					temp.SetImage(false);
			}

			foreach (Pendant temp in pendant16)
			{
				if (temp != null)
					temp.SetImage(false);
			}
		}

		/// <summary>
		/// Order matters: SetImage syncs objSave from the old saved flag and then SaveStage sets
		/// the flag and reveals objSave.
		/// </summary>
		public void SetImage(byte stage, bool save)
		{
			pendant[stage - 1].SetImage(true);

			if (save)
			{
				pendant[stage - 1].SaveStage();
			}
		}
		/// <summary>
		/// Unlocks the main pendant and then updates its event badge and id.
		/// </summary>
		public void SetEventImage(byte stage, bool active, bool isOpen, int evt_id)
		{
			pendant[stage - 1].SetImage(true);

			pendant[stage - 1].SetEventImage(active, isOpen, evt_id);
		}

		/// <summary>
		/// Route 0 is ignored, and only stages 14 and 15 act. Example: stage 15, route 2 unlocks
		/// pendant15[1].
		/// </summary>
		public void SetImageWidthRoute(byte stage, byte route, bool save)
		{
			if (route <= 0)
				return;

			if (stage == 14)
			{
				pendant14[route - 1].SetImage(true);

				if (save)
				{
					pendant14[route - 1].SaveStage();
				}
			}
			if (stage == 15)
			{
				pendant15[route - 1].SetImage(true);

				if (save)
				{
					pendant15[route - 1].SaveStage();
				}
			}
		}

		/// <summary>
		/// Only work values 1 to 4 at stage 16 change anything; callers also pass stage 17, which
		/// falls through. Unlocking dims the voice icon, so OnVoice runs afterwards to set it from
		/// voice.
		/// </summary>
		public void SetImageWidthWork(byte stage, byte work, bool save, byte voice)
		{
			if (work <= 0 || work > 4)
				return;
			if (stage == 16)
			{
				pendant16[work - 1].SetImage(true);

				if (save)
				{
					pendant16[work - 1].SaveStage();
				}

				if (voice > 0)
				{
					pendant16[work - 1].OnVoice(true);
				}
				else
				{
					pendant16[work - 1].OnVoice(false);
				}
			}
		}

		/// <summary>
		/// Decodes a button code. Values up to 100 are main stages, so "7" reads pendant[6].
		/// 141/142 map to pendant14[0]/[1], 151/152 to pendant15, and 161–164 to pendant16[0..3].
		/// Any other code above 100 returns false, and int.Parse throws on non-numeric text. IsSave
		/// and IsVoice use the same mapping.
		/// </summary>
		public bool IsOpen(string param)
		{
			int tmpStage = int.Parse(param);

			if (tmpStage > 100)
			{
				switch (tmpStage)
				{
					#region case
					case 141:
						return pendant14[tmpStage - 141].IsOpen;
					case 142:
						return pendant14[tmpStage - 141].IsOpen;
					case 151:
						return pendant15[tmpStage - 151].IsOpen;
					case 152:
						return pendant15[tmpStage - 151].IsOpen;
					case 161:
					case 162:
					case 163:
					case 164:
						return pendant16[tmpStage - 161].IsOpen;
					#endregion
				}
			}
			else
			{
				return pendant[tmpStage - 1].IsOpen;
			}
			return false;
		}

		public bool IsSave(string param)
		{
			int tmpStage = int.Parse(param);

			if (tmpStage > 100)
			{
				switch (tmpStage)
				{
					#region case
					case 141:
						return pendant14[tmpStage - 141].IsSave;
					case 142:
						return pendant14[tmpStage - 141].IsSave;
					case 151:
						return pendant15[tmpStage - 151].IsSave;
					case 152:
						return pendant15[tmpStage - 151].IsSave;
					case 161:
					case 162:
					case 163:
					case 164:
						return pendant16[tmpStage - 161].IsSave;
					#endregion
				}
			}
			else
			{
				return pendant[tmpStage - 1].IsSave;
			}
			return false;
		}

		public bool IsVoice(string param)
		{
			int tmpStage = int.Parse(param);

			if (tmpStage > 100)
			{
				switch (tmpStage)
				{
					#region case
					case 141:
						return pendant14[tmpStage - 141].IsVoice;
					case 142:
						return pendant14[tmpStage - 141].IsVoice;
					case 151:
						return pendant15[tmpStage - 151].IsVoice;
					case 152:
						return pendant15[tmpStage - 151].IsVoice;
					case 161:
					case 162:
					case 163:
					case 164:
						return pendant16[tmpStage - 161].IsVoice;
					#endregion
				}
			}
			else
			{
				return pendant[tmpStage - 1].IsVoice;
			}
			return false;
		}

		/// <summary>
		/// Shows objKira and parents it under the current pendant at local z = -10. From stage 16
		/// on, a work of 0 is treated as 1. Stages 14 and 15 with route 0 anchor it to the first
		/// route pendant but hide it. Stages above 16 only log an error and set the parent to null.
		/// </summary>
		public void SetKira(byte stage, byte route, byte work)
		{
			// exception
			if (stage >= 16)
			{
				work = work > 0 ? work : (byte)1;
			}

			Transform tmpTransform = null;

			if (objKira.activeSelf == false)
			{ 
				objKira.SetActive(true);
			}

			if (stage < 14)
			{
				tmpTransform = pendant[stage - 1].GetTransform();
			}
			else if (stage == 14)
			{
				if (route <= 0)
				{
					objKira.SetActive(false);
					tmpTransform = pendant14[0].GetTransform();
				}
				else
				{
					tmpTransform = pendant14[route - 1].GetTransform();
				}
			}
			else if (stage == 15)
			{
				// As with stage 14, route 0 hides the highlight on the first route pendant.
				if (route <= 0)
				{
					objKira.SetActive(false);
					tmpTransform = pendant15[0].GetTransform();
				}
				else
				{
					tmpTransform = pendant15[route - 1].GetTransform();
				}
			}
			else if (stage == 16)
			{
				tmpTransform = pendant16[work - 1].GetTransform();
			}
			else
			{
				Debug.LogError("error SetKira");
			}


			objKira.transform.parent = tmpTransform;
			objKira.transform.localPosition = new Vector3(0, 0, -10);
		}

		/// <summary>
		/// This method and the two below read the event state of main stage `stage`, one-based like
		/// the rest.
		/// </summary>
		public bool isEventStoryActive(int stage)
		{
			return pendant[stage - 1].IsEventStoryActive;
		}

		public bool IsEventStoryOpen(int stage)
		{
			return pendant[stage - 1].IsEventOpen;
		}

		public int GetEventId(int stage)
		{
			return pendant[stage - 1].EventId;
		}
	}
}
