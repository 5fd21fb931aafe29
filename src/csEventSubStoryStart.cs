/*
 * Shows a popup that confirms starting a story scene in one of three modes, which Init sets
 * together with a character number and a scene number. Start maps the character number to an image
 * name and a character name. It then loads that image from local resources or an asset bundle,
 * fills the labels and button texts for the mode, and shows the heart count. Button 1 closes the
 * popup and raises evChangeChar, evStory or evMission, depending on the mode. Button 2 closes it
 * and raises evSetType only in CharChange mode.
 */
using UnityEngine;

public class csEventSubStoryStart : csPopupComponentBase 
{
	public enum Type {
		CharChange,
		SubStoryMain,
		Mission,
	}
	#region Delegate
	public delegate void OnClickButton();
	#endregion

	#region Inspector Field
	[SerializeField] private csLoveTicket	loveTicket;
	[SerializeField] private UILabel		labelScene;
	[SerializeField] private UILabel		labelText;
	[SerializeField] private UILabel		labelButton01;
	[SerializeField] private UILabel		labelButton02;
	[SerializeField] private UITexture		textureChar;
	[SerializeField] private	UITexture	textureBanner;
	#endregion


	/// <summary>
	/// Only values 1 to 3 pick an image and a name in Start; any other value leaves both as empty
	/// strings.
	/// </summary>
	private byte _char_no;
	private byte _scene;
	private Type _type;

	#region Event Handler
	/// <summary>
	/// tf, tg, th and ti are the backing delegates for evChangeChar, evStory, evMission and
	/// evSetType, in that order.
	/// </summary>
	private	OnClickButton	tf;
	public event OnClickButton evChangeChar
	{
		add {
			tf += value;
		}
		remove {
			tf -= value;
		}
	}

	private OnClickButton tg;
	public event OnClickButton evStory
	{
		add {
			tg += value;
		}
		remove {
			tg -= value;
		}
	}

	private	OnClickButton	th;
	public event OnClickButton evMission
	{
		add {
			th += value;
		}
		remove {
			th -= value;
		}
	}

	private	OnClickButton	ti;
	public event OnClickButton evSetType
	{
		add {
			ti += value;
		}
		remove {
			ti -= value;
		}
	}
	#endregion

	#region public Static Member Function
	/*
	 * item 툴을 실행하면 item을 생성하고 초기 설정을 한다.
	 */
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath		= C.getPrefabPath() + "Event/EventSubStoryStart";

		GameObject _item		= Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if (_item == null)
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

		_item.transform.parent	   = parent.transform;
		_item.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		csAssistFunc.LocalTransformSetZ(_item.transform, -300f);

		return _item;
	}
	#endregion

	#region Unity Event Handler
	protected override void Awake()
	{
		base.Awake ();

	}

	protected override void Start()
	{
		#region ═══ Base Class Start ═══
		base.Start();
		#endregion

		string imgName			= string.Empty;
		string charName			= string.Empty;

		// For example, a _char_no of 2 gives the image name "etc_18" and the character name from
		// string key "CM00034".
		switch ((byte)_char_no) 
		{
		case 1:
			imgName	=  "etc_16";
			charName =  csGameManager.GetString("CM00033");
			break;
			
		case 2:
			imgName	=  "etc_18";
			charName =  csGameManager.GetString("CM00034");
			break;
			
		case 3:
			imgName	=  "etc_14";
			charName =  csGameManager.GetString("CM00035");
			break;
		}	


		if(C.IsLoadResource == true)
		{
			Texture texture = ResourcesLoadFromLocal.Load("Story/"+ imgName);

			textureChar.mainTexture = texture;
		}
		else
		{
			ResourcesLoadFromLocal flt = gameObject.AddComponent <ResourcesLoadFromLocal>();
			flt.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Story/"), imgName, textureChar);

			flt.evFinishedLoad += (tex) => {
				textureChar.mainTexture = tex;
				textureChar.MakePixelPerfect();
			};
		}

		// This is the default scene text: "@d" becomes the scene number (scene 5 gives "5") and
		// "@s" is removed. CharChange mode overwrites this text below.
		labelScene.text		= csGameManager.GetString("E000014").Replace("@d", _scene.ToString()).Replace("@s", string.Empty); // SubStoryMain mode, Mission mode
		labelText.text		= csGameManager.GetString("E000015");
		
		switch(_type) 
		{
		// CharChange hides the love ticket, puts the character name into the scene text, and lets
		// the body text wrap to three lines without shrinking. The other two modes keep one line
		// and shrink it to fit.
		case Type.CharChange:
			// Command Message : Start message in CharChange
			loveTicket.gameObject.SetActive(false);
			labelButton01.text	= csGameManager.GetString("E000011");
			labelButton02.text	= csGameManager.GetString("CM00010");
			labelScene.text		= csGameManager.GetString("E000010").Replace("@s", charName);
			labelText.text		= csGameManager.GetString("E000028");
			labelText.maxLineCount = 3;
			labelText.shrinkToFit = false;
			break;
			
		case Type.SubStoryMain:
			labelButton01.text	= csGameManager.GetString("E000006");
			labelButton02.text	= csGameManager.GetString("E000012");
			labelText.maxLineCount = 1;
			labelText.shrinkToFit = true;
			break;
			
		case Type.Mission:
			labelButton01.text	= csGameManager.GetString("E000013");
			labelButton02.text	= csGameManager.GetString("E000012");
			labelText.maxLineCount = 1;
			labelText.shrinkToFit = true;
			break;
		}
		// Heart is held as a string; a null or empty value is written back as "0" before it is
		// parsed to an int.
		if (string.IsNullOrEmpty(GM.GameInfo.UserInfo.Heart))
			GM.GameInfo.UserInfo.Heart = "0";
		loveTicket.SetLoveTicket(int.Parse (GM.GameInfo.UserInfo.Heart));
	}
	#endregion
	/*
	 * item을 사용할 때 초기화해야 하는 내용들의 선언.
	*/
	public void Init (Type type, byte char_no, byte scene) {
		// Must be called before Start, because Start reads all three values.
		_type 		= type;
		_char_no 	= char_no;
		_scene		= scene;
	}

	private void OnDestroy() {
	}

	#region Button Touch Event Handler 
	private void OnButton01()
	{
		// The popup closes before the mode's event is raised.
		OnBack();
		
		switch(_type) 
		{
		case Type.CharChange:			
			tf();
			break;			
		case Type.SubStoryMain:			
			tg();			
			break;			
		case Type.Mission:			
			th();			
			break;
		}
	}
	
	private void OnButton02()
	{
		switch(_type) 
		{
		// Only CharChange raises a second event; the other modes just close the popup.
		case Type.CharChange:
			OnBack();
			ti();
			break;
		case Type.SubStoryMain:
		case Type.Mission:
			OnBack();
			break;
		}
	}
	#endregion
}
