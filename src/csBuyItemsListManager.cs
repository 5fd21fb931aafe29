/*
 * Turns a colon-separated id string into avatar item infos and shows them in one of the layouts
 * held in itemObjs. Counts of one, two and three fill fixed slots; four or more fill a table of
 * list items. InitItemsIds picks the layout, Start activates it and fills the table, and
 * getAllNeedsCoin sums the prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class csBuyItemsListManager : MonoBehaviour
{
	[SerializeField]
	private csStoreAvatarListItem num1item = null;
	[SerializeField]
	private csStoreAvatarListItem[] num2items = new csStoreAvatarListItem[2];
	[SerializeField]
	private csStoreAvatarListItem[] num3items = new csStoreAvatarListItem[3];
	[SerializeField]
	private GameObject[] itemObjs = new GameObject[4];
	[SerializeField]
	private csTableItemManager _tableManager = null;	
	
	private List<csListAvatarInfo>	_list;
	
	/// <summary>
	/// -1 means no layout has been chosen yet, so Start activates nothing.
	/// </summary>
	private int _onActiveIndex = -1;
	
	// Use this for initialization
	void Start () {
		
		if(_onActiveIndex >= 0){
			itemObjs[_onActiveIndex].SetActive(true);
		}
		
		

		
		if(_onActiveIndex == 3){
			
			
			_tableManager.StartUpdate();
			
			foreach (var obj in _list)
			{
				GameObject obj2 = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Store" +"/"+ "ClothesShopListItem");
				if(obj2 != null){
					
					csStoreAvatarListItem tItem = null;
					tItem = obj2.GetComponent< csStoreAvatarListItem >();
					tItem.Info = obj;
				}
			}
			
		}
	}
	
	
	
	public void InitItemsIds(string ids)
	{
		string[] dataIds = ids.Split(new Char [] {':'});
		_list = new List<csListAvatarInfo>();
		foreach (string id in dataIds)
		{
			_list.Add(SingletonMonoBehaviour <csGameManager>.ShareInstance <csGameManager>().StringManager.Tavataritem.getListAvatarItemInfo(id)) ;
		}
		
		if( _list != null)
		{
			// The count is capped at the itemObjs length, then reduced by one: 1 id gives 0, 3
			// give 2, and 7 give 3.
			_onActiveIndex = _list.Count;
			if(_onActiveIndex > itemObjs.Length) _onActiveIndex = itemObjs.Length;
			_onActiveIndex--;
			
			switch(_onActiveIndex){
			case 0:
				num1item.Info = _list[0];
				break;
			case 1:
				for(int i = 0 ; i < _list.Count ; i++)
				{
					num2items[i].Info = _list[i];
				}
				break;
			case 2:
				for(int i = 0 ; i < _list.Count ; i++)
				{
					num3items[i].Info = _list[i];
				}
				break;
			case 3:
				break;
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Reruns Start so that a list set after startup is shown.
	/// </summary>
	public void ViewItem(){
		Start();
		num1item.setDisableSale();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDestroy(){
		_tableManager.removeAllItem();
	}
	
	
	public int getAllNeedsCoin(){
		int all_cost = 0;
		if( _list != null)
		{
			foreach( csListAvatarInfo list in _list){
				// SaleCoin is read with int.Parse, so a non-numeric price throws; "100" and "250"
				// sum to 350.
				all_cost = all_cost + int.Parse(list.SaleCoin);
			}
		}
		
		
		return all_cost;
	}
}
