/*
 * Draws one row of the purchase list from whichever data field is filled first, checked in order:
 * a csSalesInfo, a coin product dictionary or a set item. Depending on which one it is, the row
 * shows a coin price, a store price or an item count, and loads the item image from local
 * resources or an asset bundle. Start does the full setup, and setChildOnActive repeats only the
 * price part. Both end by matching the selection frame to _selected, which setSelect changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDB;

public class csBuySaleListItem : csTableItemBase 
{
	#region 멤버 변수
	/// <summary>
	/// Picks the image folder and key: SubStory_Mission loads item_id from AvatarItem, and every
	/// other type loads the SaleId from Sale.
	/// </summary>
	public csBuySaleItems.Type type = csBuySaleItems.Type.None;
	public string item_id = string.Empty;
	private enum kObjectType
	{
		/// <summary>
		/// Each name is cast to int and used as an index into ObjList, so the order here must match
		/// the order of ObjList's entries.
		/// </summary>
		obj_normal
		, label_nowNormalPrice
		
		, obj_sale
		, label_nowSalePrice
		
		, label_price
		
		, sprite_frameOn
		, texture_item
		, sprite_coin
		, label_cnt
	}
	
	public csSetItemInfo.iteminfo _set_info;
	public csSalesInfo _sale_info = null;
	/// <summary>
	/// Read through the price, usd and coin_id keys.
	/// </summary>
	public Dictionary<string , string> _coinItem = null;
	
	protected bool _selected = false;
	#endregion

	#region Property
	public csSetItemInfo.iteminfo SetInfo
	{
		get{ return _set_info;}
		set{ _set_info = value;}
	}
	public csSalesInfo Info
	{
		get{ return _sale_info;}
		set{ _sale_info = value;}
	}
	public bool IsSelected
	{
		get{ return _selected;}
	}
	#endregion

	#region MonoBehaviour 멤버
	protected override void Start() 
	{
		base.Start();
		if( Info != null )
		{
			// The prices are compared as strings: equal values show one price on the normal panel,
			// and different values show the sale panel, e.g. Coin "100" and SaleCoin "80" give
			// "100[A8154D] > 80".
			if( Info.SaleCoin == Info.Coin )
			{
				ObjList[(int)kObjectType.obj_normal].SetActive( true );
				ObjList[(int)kObjectType.obj_sale].SetActive( false );
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = Info.SaleCoin;
			}
			else 
			{
				ObjList[(int)kObjectType.obj_normal].SetActive( false );
				ObjList[(int)kObjectType.obj_sale].SetActive( true );
				ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = Info.Coin + "[A8154D] > " + Info.SaleCoin;
			}

			string path = string.Empty;
			if( type == csBuySaleItems.Type.SubStory_Mission )
			{
				path = "AvatarItem" + "/";
			}
			else 
			{
				path = "Sale" + "/";
			}

			// With C.IsLoadResource the texture is loaded at once; otherwise a new
			// ResourcesLoadFromLocal component is added each time and loads the image from the
			// asset bundle into the UITexture.
			if ( C.IsLoadResource )
			{			
				if( type == csBuySaleItems.Type.SubStory_Mission )
				{
					ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = 
						ResourcesLoadFromLocal.Load( path + item_id );
				}
				else 
				{
					ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = 
						ResourcesLoadFromLocal.Load( path + Info.SaleId );
				}
			}		
			else
			{		
				if( type == csBuySaleItems.Type.SubStory_Mission )
				{
					ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
					rfl.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( path ), item_id , ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>() );
				}
				else 
				{
					ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
					rfl.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( path ), Info.SaleId , ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>() );
				}
			}	
		}
		else if( _coinItem != null )
		{
			ObjList[(int)kObjectType.obj_normal].SetActive( true );
			ObjList[(int)kObjectType.obj_sale].SetActive( false );

			// iPhone rows show the usd value; Android and every other platform show price.
			if( Application.platform == RuntimePlatform.Android )
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["price"];
			}
			else if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["usd"];
			}
			else 
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["price"];
			}

			// Coin product rows hide the coin icon.
			ObjList[(int)kObjectType.sprite_coin].SetActive( false );

			string path = "Sale" + "/";

			if ( C.IsLoadResource )
			{						
				ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = 
					ResourcesLoadFromLocal.Load( path + _coinItem["coin_id"] );
			}		
			else
			{					
				ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rfl.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( path ), _coinItem["coin_id"] , ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>() );
			}	
		}		
		else if( _set_info != null )
		{
			ObjList[(int)kObjectType.obj_normal].SetActive( false );
			ObjList[(int)kObjectType.obj_sale].SetActive( false );
			ObjList[(int)kObjectType.label_nowNormalPrice].SetActive( false );
			// The count label appears only for counts above one, e.g. cnt 3 shows "x3".
			if( _set_info.cnt > 1 )
			{
				ObjList[(int)kObjectType.label_cnt].SetActive( true );
				ObjList[(int)kObjectType.label_cnt].GetComponent<UILabel>().text = "x" + _set_info.cnt.ToString();
			}
			
			string path = string.Empty;
			// Item type "A" uses AvatarItem and "U" uses Item; any other type leaves the path
			// empty, so the bare item_id is loaded.
			if( _set_info.item_type.Equals( "A" ) )
				path = "AvatarItem" + "/";
			else if( _set_info.item_type.Equals( "U" ) )
				path = "Item" + "/";
			
			
			if ( C.IsLoadResource )
			{			
				ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = 
					ResourcesLoadFromLocal.Load( path + _set_info.item_id );
			}		
			else
			{		
				ResourcesLoadFromLocal rfl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rfl.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( path ), _set_info.item_id , ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>() );
			}	
		}
		setChildOnActive();
	}
	
	protected override void Update() 
	{	
		base.Update();
	}
	#endregion

	#region Other Operation
	protected override void setChildNonActive()
	{
	}
	/// <summary>
	/// Repeats Start's price display without loading images, and always ends by matching the frame
	/// to _selected.
	/// </summary>
	protected override void setChildOnActive()
	{
		if( Info != null )
		{
			if( Info.SaleCoin == Info.Coin )
			{
				ObjList[(int)kObjectType.obj_normal].SetActive( true );
				ObjList[(int)kObjectType.obj_sale].SetActive( false );
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = Info.SaleCoin;
			}
			else 
			{
				ObjList[(int)kObjectType.obj_normal].SetActive( false );
				ObjList[(int)kObjectType.obj_sale].SetActive( true );
				ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = Info.Coin + "[A8154D] > " + Info.SaleCoin;
			}
		}
		else if( _coinItem != null )
		{
			ObjList[(int)kObjectType.obj_normal].SetActive( true );
			ObjList[(int)kObjectType.obj_sale].SetActive( false );

			if( Application.platform == RuntimePlatform.Android )
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["price"];
			}
			else if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["usd"];
			}
			else 
			{
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _coinItem["price"];
			}
		}
		else if( _set_info != null )
		{
			ObjList[(int)kObjectType.obj_normal].SetActive( false );
			ObjList[(int)kObjectType.obj_sale].SetActive( false );
			ObjList[(int)kObjectType.label_nowNormalPrice].SetActive( false );
		}
		
		setSelectImage();
	}
	protected override void OnClick()
	{
		base.OnClick();
	}
	public void setSelect( bool flag )
	{
		// An unchanged value returns early, so the frame is redrawn only on a real change.
		if( _selected == flag )
			return;
		
		_selected = flag;
		
		setSelectImage();
	}
	public void setSelectImage()
	{
		ObjList[(int)kObjectType.sprite_frameOn].SetActive( _selected );
	}
	void evItemSet()
	{
		// Clicks only an unselected row, so triggering an already selected row does nothing.
		if( !_selected )
			OnClick();
	}
	#endregion
} // end of cLASS
