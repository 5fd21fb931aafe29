/*
 * Registers a snapshot of the current avatar parts with the server, or opens the snapshot list
 * when no more can be registered. saveSnapShot copies the parts, converts them with
 * csAvatarBase.ConvertAvatarToString and sends ClosetSaveSnap with an empty snap_id; a successful
 * reply opens the snap list page. When _clothes.IsCanRegistSnap is false, a YES/NO popup appears
 * instead, and YES opens the same page.
 */
using UnityEngine;

using System.Collections.Generic;

public class csMyClothesSnap : MonoBehaviour 
{
	[SerializeField]
	private csMyClothes		_clothes;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnDestroy()
	{
		if(_avatarDic != null)
			_avatarDic.Clear();
		_avatarDic = null;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	// スナップショット現在のアバターパーツ保存
	// datas : Dictionary<パーツkind, HVの形式のパーツid>
	public void saveSnapShot(Dictionary<string, string> dic)
	{
		if (_clothes.IsCanRegistSnap)
		{
			// A null dictionary sends nothing and shows nothing.
			if(dic != null)
			{
				csGameManager	gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
				// Copied so that later edits to the caller's dictionary do not change _avatarDic.
				_avatarDic = new Dictionary<string, string> (dic);
				sendRegist( string.Empty, csAvatarBase.ConvertAvatarToString( _avatarDic ));
			}
		}
		else
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString ("C000006"), evActionYes, null);
		}
	}

	// SnapList掲示
	public void showSnapShotPage()
	{
		// Builds the list from its prefab under the MainPanel-tagged object and passes it the
		// closet and its snapshot limit.
		csSnapList	list = csSnapList.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		list.Clothes = _clothes;
		list.MaxCnt	= _clothes.SnapMaxCnt;
	}

	private void evActionYes( string key )
	{
		showSnapShotPage();
	}

	private void sendRegist( string snapId, string idxs )
	{
		csGameManager	gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		string[] args = new string[]{"snap_id", snapId, "idxs", idxs};
		gm.NetManager.SendPacket( args, csNetManager.Url_Type.ClosetSaveSnap, gameObject, new System.Func<csNetManager.Url_Type, string, bool>(receiveData));
	}

	private bool receiveData( csNetManager.Url_Type type, string jsonStr)
    {
        // Returns false only for a null or empty reply; the page opens only when jsoResultCheck
        // passes.
        if( jsonStr == null || jsonStr.Equals(string.Empty) )
            return false;
        JSONObject jso = new JSONObject( jsonStr );

        if (jsoUtil.jsoResultCheck(jso))
		{
            switch (type)
            {
			case csNetManager.Url_Type.ClosetSaveSnap:					// 스냅샷등록
				{
					showSnapShotPage();
				}
				break;
            default:
                break;
            }
        }
        
        return true;
    }
	
	private Dictionary<string, string> _avatarDic = null;
}
