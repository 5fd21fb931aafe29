/*
 * One row in the result table. The parent sets ItemId to a PremiumItemInfo, and Start loads that
 * item's image into the row texture from local resources or an asset bundle. When debug logging is
 * on, it also records a line in the game manager's DebugLogs.
 */
using UnityEngine;

public class csGachaGetListItem : csTableItemBase 
{
	private enum kObjectType
	{
		texture_item = 0,
	}
	
	private PremiumItemInfo _itemId;
	public PremiumItemInfo ItemId
	{
		set{ _itemId = value; }
	}

	protected override void Start()
	{
		base.Start();
		
		if(_itemId == null)
		{
			Debug.Log("_itemId is null");
		}
		else
		{
			// The image is named by the numeric item id and loaded from the "AvatarItem/" folder.
			if(!string.IsNullOrEmpty(_itemId.ItemId.ToString()))
			{
				if (C.IsLoadResource)
				{
					Texture image = ResourcesLoadFromLocal.Load("AvatarItem/" + _itemId.ItemId.ToString());
					ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = image;
				}
				else
				{
					ResourcesLoadFromLocal loader = gameObject.AddComponent<ResourcesLoadFromLocal>();
					loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), _itemId.ItemId.ToString(), (ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>()));
				}
			}

			if( C.IsShowDebugLogsLog )
			{
				string log = "ItemId = [" + _itemId.ItemId.ToString() + "] | Title= [" + _itemId.GetAvatarInfo().Name + "]";
				Debug.Log( log );
				csGameManager gm = csGameManager.ShareInstance<csGameManager>();
				// The entry is keyed by class name, so each row overwrites the previous row's
				// line.
				gm.DebugLogs["GachaGetListItem"] = log;
			}
		}
	}

	protected override void setChildNonActive()
	{

	}
	
	protected override void setChildOnActive()
	{

	}

	protected override void OnClick()
	{

	}
}
