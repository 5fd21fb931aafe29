/*
 * Tutorial step that sends a TutorialSetGachaTicket request with no parameters through the shared
 * csGameManager as soon as it wakes. OnNext passes TU0000012 to C.SetTutorialFinishedToIndex,
 * fades out and calls nextProc without waiting for that reply.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000012 : MonoBehaviour {

	csTutorialBox _tutorial;

	private csGameManager		GM;

	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();

		sendTutorialSetGacha();
	}
	

	// Use this for initialization
	void Start () {

	}

	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000012" );
		_tutorial.fadeOut();
		_tutorial.nextProc();
	}

	private void sendTutorialSetGacha()
	{
		GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		
		string[] param	= {};
		
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.TutorialSetGachaTicket, gameObject, receiveData );
	}
	
	// 응답 처리 함수.
	private bool receiveData(csNetManager.Url_Type type, string jsonStr){
		
		// A null or empty reply returns false; any other reply returns true, and a passing result
		// needs no further handling here.
		if( jsonStr == null || jsonStr.Equals(string.Empty) ) return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if( jsoUtil.jsoResultCheck(json) )
		{
			switch(type)
			{
			case csNetManager.Url_Type.TutorialSetGachaTicket:
				{
				}break;
			}
			
		}
		
		return true;
	}
}
