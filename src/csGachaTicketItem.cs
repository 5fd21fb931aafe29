/*
 * A selectable gacha ticket cell. When Info is set before Start, Start writes the price label and
 * loads the item image from local resources or an asset bundle, then applies the current
 * selection. setSelect keeps the flag and the highlight sprite in step, and a click only reports
 * the cell to evTouch subscribers, leaving selection to them.
 */
using UnityEngine;
using System;

public class csGachaTicketItem : MonoBehaviour
{
    public delegate void TouchItem(csGachaTicketItem item);
    public event TouchItem evTouch;

    [SerializeField]
    UILabel _labelPrice;
    [SerializeField]
    UITexture _texture;
    [SerializeField]
    UISprite _spriteHighlight;

    bool _isSelected = false;
    public bool IsSelected
    {
        get { return _isSelected; }
    }

    csSalesInfo _info;
    public csSalesInfo Info
    {
        get { return _info; }
        set { _info = value; }
    }


    void Start()
    {
        if (_info != null)
        {
            // Shows both prices joined by a marker when the coin and sale coin strings differ;
            // otherwise just the coin.
            _labelPrice.text = !_info.Coin.Equals(_info.SaleCoin) ? _info.Coin + "≠>" + _info.SaleCoin : _info.Coin;
            if (C.IsLoadResource)
            {
                Texture resTex = ResourcesLoadFromLocal.Load("Item/" + _info.ItemId);
                _texture.mainTexture = resTex;
            }
            else
            {
                string assetBundlePath = "Item/";
                ResourcesLoadFromLocal loadCs = gameObject.AddComponent(typeof(ResourcesLoadFromLocal)) as ResourcesLoadFromLocal;
                string path = ResourcesLoadFromLocal.pathForDocumentsFile(assetBundlePath);
                loadCs.LoadFromAssetbundleSingleImage(path, _info.ItemId, _texture);
            }
        }
        setSelect(_isSelected);
    }

    public void setSelect(bool flag)
    {
        _isSelected = flag;
        _spriteHighlight.gameObject.SetActive(_isSelected);
    }

    void OnClick()
    {
        if (evTouch != null)
            evTouch(this);
    }
}
