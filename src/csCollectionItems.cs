/*
 * Builds the collection sheet and fills its slots. The static getObjectFromPrefab picks the 9- or
 * 12-slot panel prefab by ItemMaxType, parents it at unit scale and z -30, and stores the given
 * status list in a static field that OnDestroy clears. addItemAtIndex finds a slot object by name
 * and passes whether its count is positive to that slot's csCollectionItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class csCollectionItems : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every sheet; destroying any sheet clears it.
	/// </summary>
	static List<ItemStatus> _arrayItemStatus = new List<ItemStatus>();
	private ItemMaxType _maxType;

	string itmeName = "CollectionItem";

	public enum ItemMaxType
	{
		MAX_9 = 0,
		MAX_12
	}
	
	void Start () {
	
	}
	
	
	static public GameObject getObjectFromPrefab(GameObject parent, ItemMaxType type, List<ItemStatus> arrayItemStatus)
	{
		_arrayItemStatus = arrayItemStatus;
		
		string path = C.getPrefabPath() + "Gacha/";
		
		if(type==(ItemMaxType.MAX_9))
		{
			path = path + "PanelCollectionItems_9";
		}
		else if(type==(ItemMaxType.MAX_12))
		{
			path = path + "PanelCollectionItems_12";
		}
		else
		{
			Debug.Log("ERROR!!! ItemMaxType");
			return null;
		}
		
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(item.transform, -30f);
		
		return item;
	}

	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnDestroy()
	{
		if(_arrayItemStatus != null)
		{
			_arrayItemStatus.Clear();
			_arrayItemStatus = null;
		}
	}

	public class ItemStatus
	{
		private string _itemID;
		private bool _isHave;

		public ItemStatus(string itemid, bool isHave)
		{
			_itemID = itemid;
			_isHave = isHave;
		}
		
		public string ItemID
		{
			get { return _itemID; }
		}

		public bool IsHave
		{
			get { return _isHave; }
		}
	}

	public void addItemAtIndex(int index, string itemId, int count)
	{
		// Zero-based index becomes a two-digit one-based suffix: index 0 finds CollectionItem01,
		// index 11 finds CollectionItem12. GameObject.Find only returns active objects, so an
		// unmatched or inactive slot is skipped without error.
		GameObject colItem = GameObject.Find (itmeName + (index + 1).ToString("00"));

		if(colItem != null)
		{
			csCollectionItem item = colItem.GetComponent<csCollectionItem>();
			if(item != null)
			{
				item.Init(itemId, count <= 0 ? false : true);
			}
		}
	}
	
}
