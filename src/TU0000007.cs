/*
 * Tutorial step that advances only after a server call: OnNext sends a one-item use request, and
 * receiveData sets the held LoveScope count from the reply before passing TU0000007 to
 * C.SetTutorialFinishedToIndex, fading out and calling nextProc.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000007 : MonoBehaviour {

	csTutorialBox _tutorial;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnNext () {
		 sendUseLoveScope();
	}

	private void sendUseLoveScope()
	{
		// Name/value pairs: the item ID comes from the sale_item_list_05 key item, cnt is fixed at
		// 1, and the part, character and stage numbers come from the current story info.
		string[] param	= {	"item_id", 	csGameManager.GetKeyItem("sale_item_list_05"),
			"cnt", 		"1",
				"part_no", _tutorial.GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), 
				"char_no", _tutorial.GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), 
				"stage_no", _tutorial.GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString() }; 
		
		_tutorial.GM.NetManager.SendPacket(param, csNetManager.Url_Type.TutorialSendScope, gameObject, receiveData ); 
	}


	private bool receiveData(csNetManager.Url_Type type, string jsonStr){

		if( jsonStr == null || jsonStr.Equals(string.Empty) ) return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if( jsoUtil.jsoResultCheck(json) )
		{

			switch(type)
			{
				case csNetManager.Url_Type.TutorialSendScope:
				{
					int item_id	= jsoUtil.jsoIntRead(json, "res_data", "item_id");
					int use_cnt	= jsoUtil.jsoIntRead(json, "res_data", "use_cnt");
					int n_cnt		= jsoUtil.jsoIntRead(json, "res_data", "n_cnt");
					
					// Both branches store n_cnt, and a mismatch is only logged. Holding 5 with
					// use_cnt 1 and n_cnt 4 matches; with n_cnt 3 it logs and still stores 3.
					if(_tutorial.GM.GameInfo.HaveItemInfo.LoveScope - use_cnt == n_cnt)
					{
						_tutorial.GM.GameInfo.HaveItemInfo.LoveScope = n_cnt;
					}
					else
					{
						Debug.Log("GM.GameInfo.HaveItemInfo.MiracleTicket - use_cnt != n_cnt @@@@@@@@@@@@@@@@@@@ check");
						_tutorial.GM.GameInfo.HaveItemInfo.LoveScope = n_cnt;
						// 경우의 수가 여러가지 있다.
					}

					C.SetTutorialFinishedToIndex( "TU0000007" );
					
					_tutorial.fadeOut();
					_tutorial.nextProc();
				}
				break;
			}
			
		}
		
		return true;
	}
}
