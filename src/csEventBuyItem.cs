/*
 * Shows a purchase popup for a sale with one set-item image, two avatar-item images and the sale's
 * description text. Init must run before Start, because Start builds its image paths from the
 * stored sale id and the first two avatar ids. Start also begins a blink loop on a label: two
 * methods schedule each other through Invoke. The Yes and No handlers close the popup through
 * OnBack first, then raise the matching event for the caller.
 */
using System;
using UnityEngine;

public class csEventBuyItem
	: csPopupComponentBase
{
	public delegate void OnBuyItem();
	public delegate void OnClick();
	public event OnClick evYes;
	public event OnClick evNo;

	[SerializeField] UITexture textureSetItem;
	[SerializeField] UITexture textureAvatar01;
	[SerializeField] UITexture textureAvatar02;
	[SerializeField] UILabel labelItemText;
	[SerializeField] UILabel labelNotUseHeart;

	string _clear_item_id = string.Empty;
	string[] item_ids;

	/// <summary>
	/// Loads the "Event/EventBuyItem" prefab under the prefab path and instantiates it at the
	/// origin. It then parents it under parent, sets scale 0.1 and sets local z to -300. When the
	/// instance is null, this method only logs.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "Event/EventBuyItem";

		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if( ((UnityEngine.Object)item) == null )
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -300f);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override	void	Start()
	{
		base.Start();

		string path = string.Empty;
		path = "Sale/" + _clear_item_id;
		// When C.IsLoadResource is true the texture is loaded at once with
		// ResourcesLoadFromLocal.Load. Otherwise a new ResourcesLoadFromLocal component is added
		// and loads the image from an asset-bundle file in the documents folder into the texture.
		// Each image in the else branch adds its own component, so up to three are added.
		if( C.IsLoadResource == true ) {
			textureSetItem.mainTexture = ResourcesLoadFromLocal.Load(path);	// sprite生成.
		} else {
			string filename = csAssistFunc.ConvertAssetBundleImageToFilename( path );
			string filepath = csAssistFunc.ConvertAssetBundleImageToPath( path );

			ResourcesLoadFromLocal m_AssetloadSprite = gameObject.AddComponent<ResourcesLoadFromLocal>();
			m_AssetloadSprite.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( filepath ), filename, textureSetItem );
		}

		// item_ids needs at least two entries, set by Init before Start.
		path = "AvatarItem/" + item_ids[0];
		if( C.IsLoadResource == true ) {
			textureAvatar01.mainTexture = ResourcesLoadFromLocal.Load(path);	// sprite生成.
		} else {
			string filename = csAssistFunc.ConvertAssetBundleImageToFilename( path );
			string filepath = csAssistFunc.ConvertAssetBundleImageToPath( path );
			ResourcesLoadFromLocal m_AssetloadSprite = gameObject.AddComponent<ResourcesLoadFromLocal>();
			m_AssetloadSprite.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( filepath ), filename, textureAvatar01 );
		}

		path = "AvatarItem/" + item_ids[1];
		if( C.IsLoadResource == true ) {
			textureAvatar02.mainTexture = ResourcesLoadFromLocal.Load(path);	// sprite生成.
		} else {
			string filename = csAssistFunc.ConvertAssetBundleImageToFilename( path );
			string filepath = csAssistFunc.ConvertAssetBundleImageToPath( path );
			ResourcesLoadFromLocal m_AssetloadSprite = gameObject.AddComponent<ResourcesLoadFromLocal>();
			m_AssetloadSprite.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( filepath ), filename, textureAvatar02 );
		}

		labelItemText.text = GM.StringManager.getSales(_clear_item_id).Contents;

		// The first colour change comes 0.5 s after Start.
		Invoke("ChangeColor01", 0.5f);
	}

	/// <summary>
	/// ChangeColor01 and ChangeColor02 each set a colour and schedule the other after 0.5 s. The
	/// label therefore alternates between RGB (232,67,106) and (82,28,24) every half second, with
	/// no end condition in these methods.
	/// </summary>
	void ChangeColor01()
	{
		labelNotUseHeart.color = new Color( 232f / 255f, 67f / 255f, 106f / 255f);
		Invoke("ChangeColor02", 0.5f);
	}

	void ChangeColor02()
	{
		labelNotUseHeart.color = new Color( 82f / 255f, 28f / 255f, 24f / 255f);
		Invoke("ChangeColor01", 0.5f);
	}

	public void Init(string clear_item_id, string[] avatar_items)
	{
		_clear_item_id = clear_item_id;
		item_ids = avatar_items;
	}

	/// <summary>
	/// The popup is closed before evYes is raised. The null check lets the popup be used with no
	/// subscriber.
	/// </summary>
	void OnYes()
	{
		OnBack();

		if( evYes != null )
		{
			evYes();
		}
	}
	
	void OnNo()
	{
		OnBack();

		if( evNo != null )
		{
			evNo();
		}
	}

	void OnClose()
	{
		OnBack();
	}
}
