/*
 * Drives a row of kind buttons for the store. Each button's touch goes to evListItemTouch, which
 * drops touches that arrive within _touchDelay seconds of the last accepted one. An accepted touch
 * highlights its button, switches the swap panel by kind and raises evChange. Touching the kind
 * already selected only shows its panel again, and the ITEM kind never raises evChange.
 */
using UnityEngine;
using System.Collections.Generic;

public class csStoreCategory : MonoBehaviour
{
    public delegate void StoreCategoryChange( string kind);

    [SerializeField] List<csClothesKindListItem> _items;
    [SerializeField] csSwapPanelManager _swapPanelManager;

    private float _touchTime;
    [SerializeField] private float _touchDelay = 0.5f;
    private string _kind = string.Empty;
    public event StoreCategoryChange evChange;
    //--------------------------------------------------

    void Start()
    {
        foreach ( csClothesKindListItem item in _items)
        {
            item.evTouch += new csClothesKindListItem.KindListItemTouch(evListItemTouch);
        }

        // Needs at least one item; the first item is highlighted and taken as the current kind.
        setSpriteStatus( _items[0] );
        _kind = _items[0].Kind;
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Reads the buttons' own IsSelected flags rather than _kind.
    /// </summary>
    public string getKindString()
    {
        foreach ( csClothesKindListItem item in _items )
        {
            if ( item.IsSelected )
            {
                return item.Kind;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Turns every highlight off before lighting the given item, so only one item stays lit.
    /// </summary>
    private void setSpriteStatus( csClothesKindListItem item )
    {
        foreach ( csClothesKindListItem obj in _items )
        {
            obj.SetSpriteOnImage( false );
        }
        item.SetSpriteOnImage( true );
    }

    private void evListItemTouch( csClothesKindListItem item, string kind )
    {
        // Zero means no touch has been accepted yet. With a delay of 0.5, a touch at 3.2 after one
        // accepted at 3.0 is dropped, and the stored time stays 3.0.
        if (_touchTime != 0f)
        {
            if (Time.time - _touchTime < _touchDelay)
            {
                return;
            }
            else
            {
                _touchTime = 0f;
                _touchTime = Time.time;
            }
        }
        else
        {
            _touchTime = Time.time;
        }

		string faceString = "ITEM";
		string shortSet = "SET";
		
        // SET shows panel 2, ITEM shows panel 1, and any other kind shows panel 0.
        if (_kind.Equals(kind)) {
            if (_swapPanelManager != null) {
                if (kind.Equals(shortSet)) {
					_swapPanelManager.ShowPanel("2");
                }
                else if (kind.Equals(faceString))
                {
					_swapPanelManager.ShowPanel("1");
                }
                else
			    {
					_swapPanelManager.ShowPanel("0");
                }
			}
			return;
		}


		_kind = kind;
        setSpriteStatus( item );
        if (_swapPanelManager != null)
        {
                if (kind.Equals(shortSet))
                {
                    _swapPanelManager.ShowPanel("2");
                }
                else if (kind.Equals(faceString))
                {
                    _swapPanelManager.ShowPanel("1");
                }
                else
                {
                    _swapPanelManager.ShowPanel("0");
                }
        }

        if( evChange != null && !kind.Equals( faceString ) )
        {
            evChange( kind );
        }
    }
}
