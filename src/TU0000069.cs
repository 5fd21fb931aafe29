/*
 * Ends the board step through the server. OnNext sends a TutorialFinishBoard request with no
 * parameters. receiveData handles the response: it passes TU0000069 to
 * C.SetTutorialFinishedToIndex, fades the box out and calls setFinishedBatch on the user's
 * tutorial state.
 */
using UnityEngine;
using System.Linq.Expressions;
using System;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000069 : MonoBehaviour
{
	    
	private csTutorialBox _tutorial;

	private void Awake()
    {
        _tutorial = gameObject.GetComponent<csTutorialBox>();
    }

    private void Start()
    {
	}

	private void OnNext()
	{
        sendFinishBoard();        
    }

	private void sendFinishBoard()
	{
		string[] paramters = new string[]
			{
		};
		_tutorial.GM.NetManager.SendPacket(paramters, csNetManager.Url_Type.TutorialFinishBoard, this.gameObject, receiveData);
	}

	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// 오류처리
		if (jsonStr == null || jsonStr.Equals(string.Empty) == true)
		{
			return false;
		}

		JSONObject json = new JSONObject(jsonStr);

		if (jsoUtil.jsoResultCheck(json) == true)
		{
			switch (type)
			{
				case csNetManager.Url_Type.TutorialFinishBoard:
					C.SetTutorialFinishedToIndex("TU0000069");
					_tutorial.fadeOut();
					
					var gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
					gm.GameInfo.UserInfo.Tutorial.setFinishedBatch();
					break;
			}
		}

		// Returns true for any non-empty response, even when the result check fails; it returns
		// false only for a null or empty body.
		return true;
	}
}
