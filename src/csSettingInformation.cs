/*
 * Account settings screen that shows the app version and user ID and offers drop-out, log-out and
 * coupon actions. Drop-out and log-out each open a yes/no popup, and the popup's key routes
 * evPopupYes to the Kakao unregister or logout call. Logout, whether it succeeds or fails, deletes
 * one PlayerPrefs key and moves to MIRETRA. Unregister, whether it succeeds or fails, sends
 * MemberDestroy. A passing reply wipes all PlayerPrefs and user data before the same scene move.
 */
using UnityEngine;
using kr.axe;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csSettingInformation : csFullSCComponentBase 
{
	#region CONSTANT
	/// <summary>
	/// These keys tell the callbacks which popup they came from. kPOPUP_DESTROY_COMP is matched in
	/// evPopupOK.
	/// </summary>
	private const string kPOPUP_DESTROY			= "D";
	private const string kPOPUP_LOGOUT			= "O";
	private const string kPOPUP_DESTROY_COMP	= "C";
	#endregion


	#region Extend Variable
	[SerializeField]
	private UILabel _labelVersion;
	
	[SerializeField]
	private UILabel _labelUserId;

	[SerializeField]
	private UIInput	_inputCoupon;
	#endregion



	#region Function protected
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		// Debug builds append C.kTEST_BUILD_VERSION after a space.
		if(GM.bDebugMode)
		{
			_labelVersion.text = "v" + Extras.GetAppVersion() + " " + C.kTEST_BUILD_VERSION;
		}
		else 
		{
			_labelVersion.text = "v" + Extras.GetAppVersion();	
		}
		
		_labelUserId.text = GM.GameInfo.UserInfo.UserID;
	}
	#endregion


	#region Function private - 덧글
	private void OnDropOut()
	{
		csPopup.showPopupYESNO(kPOPUP_DESTROY, "", csGameManager.GetString("SE00005"), evPopupYes, null);
	}

	private void OnLogOut()
	{
		csPopup.showPopupYESNO(kPOPUP_LOGOUT, "", csGameManager.GetString("SE00023"), evPopupYes, null);
	}

	private void OnCoupon()
	{
		if(string.IsNullOrEmpty(_inputCoupon.text))
		{
			// !~!+@ 쿠폰을 입력해주세요!
			csPopup.showPopup(ePOPUP_TYPE.OK, "", csGameManager.GetString("SE00008"));
		}
	}
	#endregion

	#region Callback function
	private void evPopupYes(string key)
	{
		// Any key other than the two checked here falls through with no action.
		if(key.Equals(kPOPUP_DESTROY))
		{
			KakaoNativeExtension.Instance.Unregister(onUnregisterComplete, onUnregisterError);
		}
		else if(key.Equals(kPOPUP_LOGOUT))
		{
			KakaoNativeExtension.Instance.Logout(onLogoutComplete, onLogoutError);
		}
	}

	private void evPopupOK(string key)
	{
		if(key.Equals(kPOPUP_DESTROY_COMP))
		{
			resetUserData();
		}
	}

	/// <summary>
	/// Logout success and failure lead to the same result: the stored key is dropped and the
	/// MIRETRA scene loads.
	/// </summary>
	private void onLogoutComplete()
	{
		PlayerPrefs.DeleteKey("kuserkeycheckterm");
		GM.MoveScene(csGameManager.SceneState.MIRETRA);
	}

	private void onLogoutError(string status, string message)
	{
		PlayerPrefs.DeleteKey("kuserkeycheckterm");
		GM.MoveScene(csGameManager.SceneState.MIRETRA);
	}

	private void onUnregisterComplete()
	{
		sendMemberDestroy();
	}
	
	private void onUnregisterError(string status, string message)
	{
		// 조금 어이없지만 언래지스터가 실패해도 회원은 삭제 시켜줘야 한다.
		sendMemberDestroy();
	}
	#endregion

	/// <summary>
	/// Erases every PlayerPrefs key, not just this user's, before clearing game data and going to
	/// MIRETRA.
	/// </summary>
	private void resetUserData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		
		GM.ClearUserData();
		GM.MoveScene(csGameManager.SceneState.MIRETRA);
	}
	#region Server control
	private void sendMemberDestroy()
	{
		// MemberDestroy takes no parameters, but the empty array still goes through SendPacket.
		string[] paramType = {};

		GM.NetManager.SendPacket(paramType, csNetManager.Url_Type.MemberDestroy, gameObject, receivData);
	}
	
	private bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false and the local data stays. A failing result check also
		// leaves the data in place, yet returns true.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch (type)
			{
				case csNetManager.Url_Type.MemberDestroy:
				{
					resetUserData();
					break;
				}
			}
		}

		return true;
	}		
	#endregion
}
