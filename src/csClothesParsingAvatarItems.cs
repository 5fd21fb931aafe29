/*
 * Fetches every owned avatar item from the server and caches it by kind for the closet screens.
 * Start sends a ClosetAllAvatarItem request, and ReceiveData parses the reply. ReceiveData calls
 * setList once per kind to fill _dic, then raises evFinished with the snap and closet counts.
 * getList reads from that cache, filters the AC and MA kinds and sorts the result. reset empties
 * _dic before it requests again, because setList adds keys with Dictionary.Add.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class csClothesParsingAvatarItems : MonoBehaviour
{
	[HideInInspector]
	private csGameManager	_gm;
	public csGameManager GM
	{
		get
		{
			return _gm;
		}
	}

	/// <summary>
	/// Raised after a successful ClosetAllAvatarItem reply once _dic holds all seven kinds; the
	/// arguments come from the res_data keys snap_cnt, max_snap_cnt, closet_cnt and max_closet.
	/// </summary>
	public delegate void FinishedLoad( int snapCnt, int snapMax, int clothCnt, int clothMax );
	public event FinishedLoad evFinished;

	// Use this for initialization
	void Awake () 
	{
		// Finds the GameManager by tag; when there is none, MoveToGameManagerCreateScene is called
		// and _gm stays null.
		GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
		if( obj == null )
		{
			csGameManager.MoveToGameManagerCreateScene();
			return;
		}
		_gm = obj.GetComponent<csGameManager>();
	}

	void Start()
	{
		SendAllAvatarItems();
	}
	// Update is called once per frame
	void Update () 
	{
	}

	private void removeAll()
	{
		_dic.Clear();
	}

	public void reset()
	{
		// The dictionary must be cleared first because setList uses Dictionary.Add, which throws
		// ArgumentException when a kind key already exists.
		removeAll();
		SendAllAvatarItems();
	}

	public Dictionary<string, List<csListAvatarInfo>> getDic()
	{
		return _dic;
	}

	public List<csListAvatarInfo> getList(string kind )
	{
		return getList(kind, csMyClothesTable.eSortType.Get);
	}

	/// <summary>
	/// An unknown kind returns a new empty list. For AC and MA the result is a filtered copy. For
	/// every other kind it is the cached list itself, so the Sort below also reorders the entry
	/// stored in _dic.
	/// </summary>
	public List<csListAvatarInfo> getList(string kind, csMyClothesTable.eSortType sort)
	{
		List<csListAvatarInfo> retobjs = new List<csListAvatarInfo>();
		
		if (!_dic.ContainsKey(kind))
		{
			return retobjs;
		}
		
		List<csListAvatarInfo> objs = _dic[kind];
		
		if(kind.Equals("AC")){
			foreach(csListAvatarInfo it in objs){
				// Accessories whose own Kind is BO are left out of the AC list.
				if(!it.Kind.Equals("BO")){
					retobjs.Add(it);
				}
			}
		}else if(kind.Equals("MA")){
			foreach(csListAvatarInfo it in objs){
				// Keeps only the MA items whose Ski string equals the current story character's
				// enum name.
				if(it.Ski.Equals(_gm.GameInfo.CurrentStoryInfo.CurrentChar.ToString())){
					retobjs.Add(it);
				}
			}
		}else{
			retobjs = objs;
		}


		// Sort types other than Get and Ability leave the list in its filtered or stored order.
		switch(sort){
		case csMyClothesTable.eSortType.Get:
			retobjs.Sort (new DateComparer ());
			break;
		case csMyClothesTable.eSortType.Ability:
			retobjs.Sort (new AbilityComparer ());
			break;
		}

		return retobjs;
	}

	/// <summary>
	/// Compares y to x, so the list is sorted by RegistData in descending order and the larger
	/// value comes first.
	/// </summary>
	private class DateComparer : IComparer<csListAvatarInfo>
	{
		public int Compare(csListAvatarInfo x , csListAvatarInfo y)
		{
			return y.RegistData.CompareTo(x.RegistData);
		}
	}

	/// <summary>
	/// Compares y to x, so the list is sorted by Ability in descending order and the higher value
	/// comes first.
	/// </summary>
	private class AbilityComparer : IComparer<csListAvatarInfo>
	{
		public int Compare(csListAvatarInfo x , csListAvatarInfo y)
		{
			return y.Ability.CompareTo(x.Ability);
		}
	}

	/// <summary>
	/// Puts items with Style LO before all others; inside each group, higher Ability comes first.
	/// </summary>
	private class KawaiComparer : IComparer<csListAvatarInfo>
	{
		public int Compare(csListAvatarInfo x , csListAvatarInfo y)
		{
			if( y.Style.Equals("LO") )
			{
				if( y.Style.Equals(x.Style) )
				{
					return y.Ability.CompareTo(x.Ability);
				}
				return 1;
			}
			if( x.Style.Equals("LO") )
			{
				return -1;
			}
			return y.Ability.CompareTo(x.Ability);
		}
	}
	
	private class KireiComparer : IComparer<csListAvatarInfo>
	{
		public int Compare(csListAvatarInfo x , csListAvatarInfo y)
		{
			if( y.Style.Equals("MD") )
			{
				if( y.Style.Equals(x.Style) )
				{
					return y.Ability.CompareTo(x.Ability);
				}
				return 1;
			}
			if( x.Style.Equals("MD") )
			{
				return -1;
			}
			return y.Ability.CompareTo(x.Ability);
		}
	}
	
	private class KyariaComparer : IComparer<csListAvatarInfo>
	{
		public int Compare(csListAvatarInfo x , csListAvatarInfo y)
		{
			if( y.Style.Equals("CH") )
			{
				if( y.Style.Equals(x.Style) )
				{
					return y.Ability.CompareTo(x.Ability);
				}
				return 1;
			}
			if( x.Style.Equals("CH") )
			{
				return -1;
			}
			return y.Ability.CompareTo(x.Ability);
		}
	}

	public void SendAllAvatarItems()
	{
		string[] args = new string[]{};
		// The request takes no arguments, and ReceiveData handles the reply.
		GM.NetManager.SendPacket( args, csNetManager.Url_Type.ClosetAllAvatarItem, gameObject, new System.Func<csNetManager.Url_Type, string, bool>(ReceiveData));
	}

    private bool ReceiveData( csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false and leaves _dic untouched; any other reply returns
        // true, even when jsoResultCheck fails or the type is not ClosetAllAvatarItem.
        if( jsonStr == null || jsonStr.Equals(string.Empty) )
            return false;
        JSONObject jso = new JSONObject( jsonStr );

        if (jsoUtil.jsoResultCheck(jso))
		{
            switch (type)
            {
                case csNetManager.Url_Type.ClosetAllAvatarItem:
					{
						// Each call reads a count key and an item array from res_data and stores
						// the parsed list under the two-letter kind; the seven kinds must differ
						// for Add to succeed.
						setList("FA", "face_cnt",	"faces",			jso );
						setList("DR", "dress_cnt",	"dresses",			jso );
						setList("HM", "hair_cnt",	"hairs",			jso );
						setList("MO", "belonging_cnt",	"belongings",	jso );
						setList("AC", "accessory_cnt",	"accessories",	jso );
						setList("MA", "man_cnt",	"mans",				jso );
						setList("SH", "shoses_cnt",	"shoses",			jso);
						
						int snapCnt = jsoUtil.jsoIntRead( jso, "res_data", "snap_cnt");
						int snapMax	= jsoUtil.jsoIntRead( jso, "res_data", "max_snap_cnt");
						
						int clothCnt = jsoUtil.jsoIntRead( jso, "res_data", "closet_cnt");
						int clothMax	= jsoUtil.jsoIntRead( jso, "res_data", "max_closet");
						
						if (evFinished != null)
						{
							evFinished(snapCnt, snapMax, clothCnt, clothMax);
						}
					}
					break;
                default:
                    break;
            }
        }
        
        return true;
    }
	/// <summary>
	/// Reads the count, then reads every field of each array entry as a string; isNew is true only
	/// when the new field is exactly "1". A count of 0 still stores an empty list, so getList finds
	/// the key.
	/// </summary>
	private void setList( string kind, string cnt, string item, JSONObject jso )
	{
		List<csListAvatarInfo> objs = new List<csListAvatarInfo>();
		string kind_ = kind;
		string cnt_	 = cnt;
		string item_ = item;
		int facesCnt = jsoUtil.jsoIntRead( jso, "res_data", cnt_);
		for( int i = 0 ; i < facesCnt ; ++i )
		{
			string idx			= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "idx"			);
			string itemId		= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "item_id"		);
			string ability		= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "ability"		);
			string group		= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "kind"			);
			string style		= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "style"			);
			string ski			= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "ski"			);
			string status		= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "status"		);
			string registdate	= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "registdate"	);
			bool isNew			= jsoUtil.jsoStringRead( jso, "res_data", item_, i, "new").Equals("1");
			objs.Add(new csListAvatarInfo(idx, itemId, ability, style, ski, group, status, registdate, isNew));
		}

		MyDebug.Log("kind : " + kind );
		MyDebug.Log("cnt : " + objs.Count);
		MyDebug.Log("item : " + item );
		_dic.Add(kind_, objs);
	}

	/// <summary>
	/// Keyed by the kind code passed to setList; it is filled only by ReceiveData and emptied only
	/// by reset.
	/// </summary>
	private Dictionary<string, List<csListAvatarInfo>>	_dic = new Dictionary<string, List<csListAvatarInfo>>();
}
