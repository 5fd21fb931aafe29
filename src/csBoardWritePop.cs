/*
 * Runs a popup for writing a new board post or for editing or deleting an existing one. A caller
 * creates it with getObjectFromPrefab and then calls one of the Init overloads before Unity runs
 * Start, because Start reads the stored board type, write mode and post to lay out the buttons,
 * title sprite and text. OnWrite and OnDel send requests through the network manager. receiveData
 * handles each reply: it closes the popup and raises evCompleteWrite, evCompleteDel or
 * evCompleteEdit with the post built or updated from the response's res_data fields.
 */
using UnityEngine;

public class csBoardWritePop : csPopupComponentBase
{
	[SerializeField]
	private UIInput inputTitle;
	[SerializeField]
	private csInput inputContent;
	[SerializeField]
	private UILabel labelContent;
	[SerializeField]
	private UILabel labelType;
	[SerializeField]
	private UISprite spriteTitle;
	[SerializeField]
	private GameObject objBtnWrite;
	[SerializeField]
	private GameObject objBtnDel;

	private int _type;
	/// <summary>
	/// Compared against the private Type enum cast to byte, so 0 means a new post and 1 an edit;
	/// any other value leaves the buttons and title as the prefab laid them out.
	/// </summary>
	private int _write_type;
	/// <summary>
	/// Set only by the three-argument Init. Edit and delete read its Idx, and an edit reply writes
	/// fields back into this same object before passing it to evCompleteEdit.
	/// </summary>
	private csBoardInfo _info;

	private enum Type
	{
		New,
		Edit
	}

	public delegate void OnComplete( csBoardInfo info );
	public event OnComplete evCompleteWrite;
	public delegate void OnCompleteDel();
	public event OnCompleteDel evCompleteDel;
	public event OnComplete evCompleteEdit;

	/// <summary>
	/// Loads the prefab from Resources under the game's prefab path and parents it to the given
	/// object. It scales it to 0.1 on x and y and sets local z to -300.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string PATH = C.getPrefabPath() + "Board/BoardWritePop";
		
		GameObject obj = Instantiate(Resources.Load(PATH), new Vector3( 0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (obj == null){
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent        = parent.transform;
		// 원하는 스케일 값
		obj.transform.localScale    = new Vector3( 0.1f, 0.1f, 1f );
		csAssistFunc.LocalTransformSetZ( obj.transform, -300f );
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		string strTypeKey = string.Empty;
		// When _type matches no listed case, strTypeKey stays empty and that empty key is still
		// passed to GetString at the end.
		switch ( (csBoardInfo.ListType)_type )
		{
			case csBoardInfo.ListType.RecruitFriend: strTypeKey = "B000023"; break;
			case csBoardInfo.ListType.RecruitMember: strTypeKey = "B000024"; break;
			case csBoardInfo.ListType.Information: strTypeKey = "B000025"; break;
			case csBoardInfo.ListType.Free: strTypeKey = "B000026"; break;
		}

		// A new post centres the write button alone and gives the inputs placeholder text. An edit
		// shifts the write button 150 left beside the delete button and fills the inputs from
		// _info.
		if ( _write_type == (byte)Type.New )
		{
			objBtnWrite.transform.localPosition = new Vector3( 0, -200f, 0 );
			objBtnDel.SetActive( false );
			spriteTitle.spriteName = "txt_07";
			inputTitle.defaultText = csGameManager.GetString("B000009");
			inputContent.defaultText = csGameManager.GetString("B000010");
		}
		else if ( _write_type == (byte)Type.Edit )
		{
			objBtnWrite.transform.localPosition = new Vector3( -150, -200f, 0 );
			objBtnDel.SetActive( true );
			inputTitle.text = _info.Title;
			inputContent.text = _info.Contents;
			spriteTitle.spriteName = "txt_11";
		}

		spriteTitle.MakePixelPerfect();
		labelType.text = csGameManager.GetString( strTypeKey );
	}

	public void Init( int type, int write_type )
	{
		_type = type;
		_write_type = write_type;
	}

	public void Init( int type, int write_type, csBoardInfo info )
	{
		_type = type;
		_write_type = write_type;
		_info = info;
	}
	
	/// <summary>
	/// Stops on the first empty field with an OK popup. Otherwise it sends a write request carrying
	/// the board type, or an edit request carrying the post's index.
	/// </summary>
	private void OnWrite()
	{
		if ( string.IsNullOrEmpty( inputTitle.text ) )
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("B000027") );
			return;
		}
		
		if ( string.IsNullOrEmpty( inputContent.text ) )
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("B000028") );
			return;
		}

		// 새로 쓰기
		if ( _write_type == (byte)Type.New )
		{
			string[] param =
			{
				"b_type", _type.ToString(),
				"title", inputTitle.text,
				"contents", inputContent.text
			};
			GM.NetManager.SendPacket( param, csNetManager.Url_Type.BoardWriteBoard, gameObject, receiveData );
		}
		else if ( _write_type == (byte)Type.Edit )
		{
			string[] param =
			{
				"b_idx", _info.Idx,
				"title", inputTitle.text,
				"contents", inputContent.text
			};
			GM.NetManager.SendPacket( param, csNetManager.Url_Type.BoardEditBoard, gameObject, receiveData );
		}

	}

	private void OnDel()
	{
		string[] param =
		{
			"b_idx", _info.Idx
		};
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.BoardDelBoard, gameObject, receiveData );
	}

	private void OnSubmitTitle()
	{
	}

	private void OnSubmitContent()
	{
		labelContent.gameObject.AddComponent<csFixLabelHeight>();
	}


	/// <summary>
	/// Returns false only for a null or empty reply. Any other reply returns true even when
	/// jsoResultCheck fails, and in that case no event is raised and the popup stays open.
	/// </summary>
	private bool receiveData( csNetManager.Url_Type type, string jsonStr )
	{
		if ( jsonStr == null || jsonStr.Equals( string.Empty ) )
		{
			return false;
		}
		
		JSONObject jsonObj = new JSONObject( jsonStr );
		
		if ( jsoUtil.jsoResultCheck( jsonObj ) )
		{
			switch ( type )
			{
			case csNetManager.Url_Type.BoardWriteBoard:
			{
				csBoardInfo info = new csBoardInfo();
				info.Idx = jsoUtil.jsoStringRead( jsonObj, "res_data", "b_idx");
				info.Type = jsoUtil.jsoByteRead(jsonObj, "res_data", "b_type" );
				info.UserId = jsoUtil.jsoIntRead( jsonObj, "res_data", "user_id");
				info.Nickname = jsoUtil.jsoStringRead( jsonObj, "res_data", "nickname");
				info.AvatarB = jsoUtil.jsoStringRead( jsonObj, "res_data", "avatar_b");
				info.Avatar = jsoUtil.jsoStringRead( jsonObj, "res_data", "avatar");
				info.Title = jsoUtil.jsoStringRead( jsonObj, "res_data", "title");
				info.Contents = jsoUtil.jsoStringRead( jsonObj, "res_data", "contents");
				info.ReadCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "read_cnt");
				info.BookmarkCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "bookmark_cnt");
				info.CommentCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "comment_cnt");
				info.Registdate = jsoUtil.jsoStringRead( jsonObj, "res_data", "registdate");

				// The popup is closed before the event is raised, so listeners run after OnBack.
				OnBack();
				evCompleteWrite( info );
			}
			break;

			case csNetManager.Url_Type.BoardDelBoard:
				{
					// 삭제
					evCompleteDel();
					OnBack();
				}
				break;

			case csNetManager.Url_Type.BoardEditBoard:
				{
					string b_idx = jsoUtil.jsoStringRead( jsonObj, "res_data", "b_idx");
					// Fields are copied only when the reply's b_idx matches the post being edited.
					// On a mismatch an error is logged, but the popup still closes and
					// evCompleteEdit still receives the unchanged _info.
					if ( _info.Idx.Equals( b_idx ) )
					{
						_info.Type = jsoUtil.jsoByteRead(jsonObj, "res_data", "b_type" );
						_info.UserId = jsoUtil.jsoIntRead( jsonObj, "res_data", "user_id");
						_info.Nickname = jsoUtil.jsoStringRead( jsonObj, "res_data", "nickname");
						_info.AvatarB = jsoUtil.jsoStringRead( jsonObj, "res_data", "avatar_b");
						_info.Avatar = jsoUtil.jsoStringRead( jsonObj, "res_data", "avatar");
						_info.Title = jsoUtil.jsoStringRead( jsonObj, "res_data", "title");
						_info.Contents = jsoUtil.jsoStringRead( jsonObj, "res_data", "contents");
						_info.ReadCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "read_cnt");
						_info.BookmarkCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "bookmark_cnt");
						_info.CommentCnt = jsoUtil.jsoIntRead( jsonObj, "res_data", "comment_cnt");
						_info.Registdate = jsoUtil.jsoStringRead( jsonObj, "res_data", "registdate");
					}
					else
					{
						Debug.LogError("error write");
					}

					OnBack();
					evCompleteEdit( _info );
				}
				break;
			}
		}
		
		return true;
	}
}
