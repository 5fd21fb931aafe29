/*
 * Shows a detail popup for one clothing item. The static factory instantiates the prefab under a
 * given parent. The caller then assigns either AvatarItemInfo or ItemInfo, and Start fills the
 * labels and item image from whichever is set, preferring AvatarItemInfo. The image is either
 * loaded at once or requested from an asset bundle through a loader component added to this
 * object, whose callback evFinishedLoad sets the texture. Because Start reads the info fields,
 * callers assign them right after the factory returns, before Start runs.
 */
using UnityEngine;

public class csAvatarItemDetail : csPopupComponentBase {

	[SerializeField]
	private UILabel _labelName;
	[SerializeField]
	private UILabel _labelBeuty;
	[SerializeField]
	private UILabel _labelStyle;
	[SerializeField]
	private UILabel _labelNumber;
	[SerializeField]
	private UITexture _textureItem;

	/// <summary>
	/// Assigned by the caller before Start; when non-null it wins over ItemInfo and also fills the
	/// ability, style and count labels.
	/// </summary>
	public csAvatarItemInfo AvatarItemInfo;
	public csItemInfo ItemInfo;

	public delegate void AvatarItemDetailSet();
	/// <summary>
	/// csClothesListItem.OnInfo subscribes its own evItemSet handler to this event after creating
	/// the popup.
	/// </summary>
	public event AvatarItemDetailSet evItemSet = null;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyClothes/AvatarItemDetail";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		// Reparents under the given object, shrinks x and y to 0.1 and sets local z to -300;
		// csClosetSort places its popup the same way.
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -300f);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}


	
	protected override void Start()
	{
		base.Start();

		if (AvatarItemInfo != null)
		{
			_labelName.text = AvatarItemInfo.Name;
			// Each stat label is a localized caption, then " : ", then the value; an Ability of
			// "12" gives "<caption> : 12".
			_labelBeuty.text = csGameManager.GetString("S000063") + " : " + AvatarItemInfo.Ability;
			_labelStyle.text = csGameManager.GetString("S000090") + " : " + AvatarItemInfo.Style;
			_labelNumber.text = csGameManager.GetString("S000091") + " : " + AvatarItemInfo.Cnt;

			// One branch assigns a texture loaded at once; the other adds a ResourcesLoadFromLocal
			// component and gets the texture later through evFinishedLoad.
			if (C.IsLoadResource)
			{
				Texture tex = ResourcesLoadFromLocal.Load("AvatarItem/" + AvatarItemInfo.ItemID);
				_textureItem.mainTexture = tex;
			}
			else
			{
				ResourcesLoadFromLocal rloadl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rloadl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), AvatarItemInfo.ItemID, evFinishedLoad);
			}
		}
		else
		{
			// The plain item path sets only the name and image, so the beauty, style and number
			// labels keep whatever text the prefab has.
			if (ItemInfo != null)
			{
				_labelName.text = ItemInfo.Name;
				if (C.IsLoadResource)
				{
					Texture tex = ResourcesLoadFromLocal.Load("Item/" + ItemInfo.ItemId);
					_textureItem.mainTexture = tex;
				}
				else
				{
					ResourcesLoadFromLocal rloadl = gameObject.AddComponent<ResourcesLoadFromLocal>();
					rloadl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), ItemInfo.ItemId, evFinishedLoad);
				}

			}
		}
	}

	private void OnDestroy()
	{
	}

	private void close()
	{
		// Destroys the whole popup object, not just this component.
		Destroy (gameObject);
	}


	
	private void OnGUI()
	{
	}

	private void evFinishedLoad (Texture2D tex)
	{
		_textureItem.mainTexture = tex;
	}


	private void evPopUseOk(string key) 
	{
		// The key argument is ignored; any call closes the popup through the base OnBack.
		OnBack();
	}
}
