/*
 * Popup confirming a package purchase. Init stores the item id and name before Start runs. Start
 * puts the name into the localized message and loads the package image, either straight from local
 * resources or through an asset-bundle loader added at run time.
 */
using UnityEngine;
using System;

public class csMyItemsRecommandBuyComplete : csPopupComponentBase
{
	[SerializeField] UILabel _labelItemName;
	[SerializeField] UITexture _texture;

	string _itemId;
	string _strName;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string resourceRoute = C.getPrefabPath() + "MyItems/MyItemsRecommandBuyComplete";
		GameObject _item = Instantiate(Resources.Load(resourceRoute), new Vector3 (0f,0f,0f), Quaternion.identity) as GameObject;
		
		if ((_item == null)) { Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		// The popup is parented under the given object at a tenth of its scale and at local z
		// -300.
		_item.transform.parent = parent.transform;
		_item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(_item.transform, -300);
		return _item;
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start ();

		if (_strName != null) {
			// "@s1" is replaced by the name; with a null name the label keeps its prefab text.
			_labelItemName.text = csGameManager.GetString("US000021").Replace("@s1", _strName);
		}

		if (C.IsLoadResource) {
			_texture.mainTexture = ResourcesLoadFromLocal.Load("Package/" + _itemId);
		} else {
			ResourcesLoadFromLocal ra = gameObject.AddComponent<ResourcesLoadFromLocal>();
			ra.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Package/"), _itemId, _texture);
		}
	}

	public void Init(string itemId, string name)
	{
		_itemId = itemId;
		_strName = name;
	}

	void OnDestroy()
	{
	}

}
