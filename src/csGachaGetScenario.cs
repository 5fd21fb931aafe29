/*
 * A popup for a scenario item won from a gacha. Init must be called before Start with the title
 * and item id. Start loads the item's image from "AvatarItem/", either directly or through an
 * asset bundle loader, and logs both values when debug logging is on. The mail box button raises
 * evMoveToMail if it has a subscriber, and otherwise clears the scene stack and returns home.
 * Closing notifies evClosePop and then closes the popup.
 */
using UnityEngine;

public class csGachaGetScenario : csPopupComponentBase 
{
	[SerializeField] private UITexture _textureScenarioItemImage;


	private string _itemTitle;
	public string ItemTitle{ 
		get{return _itemTitle; }
	}
	private string _gachaItemId;
	public string GachaItemId{  
		get{return _gachaItemId; }
	}
	
	public delegate void CloseGetItemPop();
	public event CloseGetItemPop evClosePop;

	public delegate void MoveToMailbox();
	public event MoveToMailbox evMoveToMail;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Gacha/GachaGetScenario";
		GameObject obj = Instantiate(Resources.Load(path),new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) 
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300);
		
		return obj;
	}

	public void Init(string itemTitle, string gachaItemId)
	{
		_itemTitle = itemTitle;
		_gachaItemId = gachaItemId;
	}

	protected override void Start()
	{
		base.Start();

		if (C.IsLoadResource)
		{
			Texture image = ResourcesLoadFromLocal.Load("AvatarItem/" + _gachaItemId);
			_textureScenarioItemImage.mainTexture = image;
		}
		else
		{
			ResourcesLoadFromLocal loader = gameObject.AddComponent<ResourcesLoadFromLocal>();
			// In the asset bundle path, the file name is the item id itself.
			loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), _gachaItemId, _textureScenarioItemImage); 
		}

		if( C.IsShowDebugLogsLog )
		{
			string log = "ItemId = [" + _gachaItemId + "] | Title= [" + _itemTitle + "]";
			Debug.Log( log );
			csGameManager gm = csGameManager.ShareInstance<csGameManager>();
			gm.DebugLogs["GachaGetScenario"] = log;
		}
	}

	private void OnMoveMailBox()
	{
		if(evMoveToMail != null)
		{
			evMoveToMail();
		}
		else
		{
			// With no subscriber, the whole scene stack is dropped before going home.
			GM.ClearSceneStack();
			GM.MoveSceneHome();
		}
	}

	private void OnClosePop()
	{
		if(evClosePop != null)
		{
			evClosePop();
		}
		// The close listener runs before the popup closes itself.
		OnBack();
	}
}
