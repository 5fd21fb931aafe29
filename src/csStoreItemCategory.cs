/*
 * Lets the user pick a store item kind from a list of buttons. Start subscribes to each button's
 * touch and highlights the first button. A touch on a different kind moves the highlight and
 * raises evChange with the new kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class csStoreItemCategory : MonoBehaviour
{
    public delegate void ChangeCategory(string kind);

    [SerializeField] List<csClothesKindListItem> _items;
    //---------------------------------------------

    public event ChangeCategory evChange;
    string _kind = string.Empty;

    void Start()
    {
        foreach (csClothesKindListItem item in _items)
        {
            item.evTouch += evListItemTouch;
        }

        // Requires a non-empty _items list, because the first entry is read directly.
        setSpriteStatus(_items[0]);
        _kind = _items[0].Kind;
    }

    void OnDestroy()
    {
    }

    public string getKindString()
    {
        foreach (csClothesKindListItem item in _items)
        {
            if (item.IsSelected)
            {
                return item.Kind;
            }
        }
        return string.Empty;
    }

    private void setSpriteStatus(csClothesKindListItem item)
    {
        foreach (csClothesKindListItem obj in _items)
        {
            obj.SetSpriteOnImage(false);
        }
        item.SetSpriteOnImage(true);
    }

    private void evListItemTouch(csClothesKindListItem item, string kind)
    {
        // A repeated touch on the current kind is ignored, so evChange fires only when the kind
        // actually changes.
        if( _kind.Equals( kind ) ) {
			return;
		}
        
		_kind = kind;
        setSpriteStatus(item);
        if (evChange != null)
        {
            evChange(kind);
        }
    }
}
