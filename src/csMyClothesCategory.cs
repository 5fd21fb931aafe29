/*
 * Tab bar for clothing kinds. It listens to each kind item, highlights the touched one, switches
 * the swap panel, and raises evChange when a new kind other than "ITEM" is chosen. Start needs at
 * least one item and selects the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMyClothesCategory : MonoBehaviour
{
	[SerializeField]
	private List<csClothesKindListItem> 	_items;			//상의,하의,코스툼
	[SerializeField]
	private csSwapPanelManager 				_swapPanelManager;	//상의,하의,코스툼 리스트랑 아이템 패널 스왑매니저
	[SerializeField]
	private float 							_touchDelay = 0.5f;	//터치딜레이
	
	private string 							_kind = string.Empty;
	private float 							_touchTime;
	
	public delegate void MyClothesCategoryChange(string kind);
	public event MyClothesCategoryChange evChange;
	
	void Start () {
		foreach (csClothesKindListItem item in _items) {
			item.evTouch += evListItemTouch;
		}

		setSpriteStatus(_items[0]);
		_kind = _items[0].Kind;
	}
	
	void OnDestroy(){
	}
	
	public string getKindString() {
		foreach (csClothesKindListItem item in _items) {
			if (item.IsSelected) {
				return item.Kind;
			}	
		}
		return string.Empty;
	}
	
	void setSpriteStatus(csClothesKindListItem item){
		foreach (csClothesKindListItem it in _items) {
			it.SetSpriteOnImage(false);
		}
		
		item.SetSpriteOnImage(true);
	}
	
	void evListItemTouch (csClothesKindListItem item , string kind)
	{
		// Touches within _touchDelay seconds of the last accepted touch are dropped. With 0.5,
		// touches at 2.0, 2.3 and 2.6 keep the first and third, because dropped touches don't
		// reset the timer. A zero _touchTime means no touch has happened yet.
		if(_touchTime != 0.0f) {
			if(Time.time - _touchTime < _touchDelay)
			{
				return ;	
			}
			_touchTime = 0.0f;
			_touchTime = Time.time;	
		} else {
			_touchTime = Time.time;	
		}
		
		string _kindString = "ITEM";
		
		// Touching the current kind only shows its panel again: "1" for ITEM, "0" otherwise.
		if(_kind.Equals(kind)) {
			if(_swapPanelManager != null)
			{
				if(kind.Equals(_kindString))
				{
					_swapPanelManager.ShowPanel("1");	
				} else {
					_swapPanelManager.ShowPanel("0");
				}
			}
			return ;
		}
		
		_kind = kind;
		
		setSpriteStatus(item);
		
		if(_swapPanelManager != null)
		{
			if(kind.Equals(_kindString))
			{
				_swapPanelManager.ShowPanel("1");	
			} else {
				_swapPanelManager.ShowPanel("0");
			}
		}
		
		// ITEM never raises evChange.
		if(evChange != null && !kind.Equals(_kindString))
		{
			evChange(kind);	
		}
	}
}
