/*
 * Manages one slot in a snapshot list. Init stores the slot data, and Start derives the slot type
 * from two facts: whether any data field is set, and whether the slot belongs to someone else.
 * setViewByType then shows or hides the children in ObjList for that type. For filled slots it
 * starts a picture download into the picture texture. When the row is deactivated, the download is
 * stopped and the texture released; reactivation redraws the view. The action button forwards to
 * _evAction.
 */
using System;
using UnityEngine;

public class csSnapListItem : csTableItemBase
{
    public delegate void ItemAction(csSnapListItem item);
    /// <summary>
    /// Raised by OnButtonAction with this row as the argument.
    /// </summary>
    public event ItemAction _evAction;

    public enum SlotType
    {
        None,
        Regist,
        Change,
        Nice
    }

    /// <summary>
    /// Values are indexes into ObjList, so ObjList must hold the children in this order, from
    /// btn_action at 0 to label_cnt at 6.
    /// </summary>
    private enum kObjectType
    {
        btn_action = 0,
        sprite_btn,
        sprite_BG,
        texture_frame,
        texture_pic,
        sprite_heart,
        label_cnt,
    }

    private string _snapId;
    private string _snapImg;
    private string _recomCnt;
    private string _registDate;
    private bool _isOtherSlot;
    private bool _isEnableNice;
    private SlotType _type;

    public bool IsOtherSlot { get { return _isOtherSlot; } }
    public string RecomCnt { get { return _recomCnt; } }
    public string RegistDate { get { return _registDate; } }
    public string SnapId { get { return _snapId; } }
    public string SnapImg { get { return _snapImg; } }
    public SlotType Type { get { return _type; } }
    public bool IsEnableNice { get { return _isEnableNice; } }

    protected override void Start ()
	{
        base.Start();
        // Any one non-null field counts as filled. Empty slots become None for others and Regist
        // for the owner; filled slots become Nice for others and Change for the owner.
        if (_snapId == null && _snapImg == null && _recomCnt == null && _registDate == null)
        {
            if (_isOtherSlot)
            {
                _type = SlotType.None;
            }
            else
            {
                _type = SlotType.Regist;
            }
        }
        else
        {
            if (_isOtherSlot)
            {
                _type = SlotType.Nice;
            }
            else
            {
                _type = SlotType.Change;
            }
        }

        setViewByType();
	}
	
    /// <summary>
    /// The slot type is computed only in Start, so Init must run before Start; a later Init changes
    /// the fields but not the type.
    /// </summary>
    public void Init(string snapId, string snapImg, string recomCnt, string registDate, bool isOtherSlot, bool isEnableNice)
    {
        _snapId = snapId;
        _snapImg = snapImg;
        _recomCnt = recomCnt;
        _registDate = registDate;
        _isOtherSlot = isOtherSlot;
        _isEnableNice = isEnableNice;
    }

    protected override void Update()
    {
        base.Update();
    }

    private void setViewByType()
    {
        switch (_type)
        {
            case SlotType.Regist:
                setRegistView();
                break;
            case SlotType.Change:
                setChangeView();
                break;
            case SlotType.Nice:
                setNiceView();
                break;
            default:
                setNoneView();
                break;
        }
    }

    private void setNoneView()
    {
        // An empty slot belonging to someone else shows only the background.
        ObjList[(int)kObjectType.btn_action].SetActive(false);
        ObjList[(int)kObjectType.sprite_BG].SetActive(true);
        ObjList[(int)kObjectType.sprite_heart].SetActive(false);
        ObjList[(int)kObjectType.label_cnt].SetActive(false);
        ObjList[(int)kObjectType.texture_frame].SetActive(false);
        ObjList[(int)kObjectType.texture_pic].SetActive(false);
    }

    private void setRegistView()
    {
        string btn_save = string.Empty;
        // The sprite name depends on the build; the Change and Nice views choose theirs the same
        // way.
        if (C.IsKorVer)
        {
            btn_save = "reform_btn_snap_save";
        }
        else
        {
            btn_save = "btn_10";
        }

        ObjList[(int)kObjectType.btn_action].SetActive(true);
        ObjList[(int)kObjectType.sprite_btn].GetComponent<UISprite>().spriteName = btn_save;
        ObjList[(int)kObjectType.sprite_BG].SetActive(true);
        ObjList[(int)kObjectType.sprite_heart].SetActive(false);
        ObjList[(int)kObjectType.label_cnt].SetActive(false);
        ObjList[(int)kObjectType.texture_frame].SetActive(false);
        ObjList[(int)kObjectType.texture_pic].SetActive(false);
    }

    private void setChangeView()
    {
        string btn_change = string.Empty;
        if (C.IsKorVer)
        {
            btn_change = "reform_btn_snap_revise";
        }
        else
        {
            btn_change = "btn_09";
        }

        ObjList[(int)kObjectType.btn_action].SetActive(true);
        ObjList[(int)kObjectType.sprite_btn].GetComponent<UISprite>().spriteName = btn_change;
        ObjList[(int)kObjectType.sprite_BG].SetActive(true);
        ObjList[(int)kObjectType.sprite_heart].SetActive(true);
        ObjList[(int)kObjectType.label_cnt].SetActive(true);
        // The recommendation count is shown exactly as the string passed to Init.
        ObjList[(int)kObjectType.label_cnt].GetComponent<UILabel>().text = _recomCnt;
        ObjList[(int)kObjectType.texture_frame].SetActive(true);
        ObjList[(int)kObjectType.texture_pic].SetActive(true);
        // The file name converted from the URL is the same one setChildNonActive uses to stop this
        // download.
        if (!string.IsNullOrEmpty(_snapImg))
        {
            UITexture tex = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>();
            _downloadManager.addDownloadTexture(_snapImg, csAssistFunc.ConvertUrlImageToFilename(_snapImg), tex);
        }
    }

    private void setNiceView()
    {
        string sprite_nice = string.Empty;
        if (C.IsKorVer)
        {
            sprite_nice = "reform_btn_snap_cute_02";
        }
        else
        {
            sprite_nice = "btn_11";
        }

        ObjList[(int)kObjectType.btn_action].SetActive(true);
        ObjList[(int)kObjectType.sprite_btn].GetComponent<UISprite>().spriteName = sprite_nice;
        ObjList[(int)kObjectType.sprite_BG].SetActive(true);
        ObjList[(int)kObjectType.sprite_heart].SetActive(true);
        ObjList[(int)kObjectType.label_cnt].SetActive(true);
        ObjList[(int)kObjectType.label_cnt].GetComponent<UILabel>().text = _recomCnt;
        ObjList[(int)kObjectType.texture_frame].SetActive(true);
        ObjList[(int)kObjectType.texture_pic].SetActive(true);
        if (!string.IsNullOrEmpty(_snapImg))
        {
            UITexture tex = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>();
            _downloadManager.addDownloadTexture(_snapImg, csAssistFunc.ConvertUrlImageToFilename(_snapImg), tex);
        }
    }

    protected override void setChildNonActive()
    {
        // Runs as the base class's deactivation hook; clearing mainTexture detaches the picture
        // from the row.
        _downloadManager.stopDownloadTexture(csAssistFunc.ConvertUrlImageToFilename(_snapImg));
        ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>().mainTexture = null;
    }
    
    protected override void setChildOnActive()
    {
        // Redrawing also starts the picture download again for Change and Nice slots.
        setViewByType();
    }

    private void OnButtonAction()
    {
        // Nothing happens when no listener is subscribed.
        if (_evAction != null)
        {
            _evAction(this);
        }
    }
}
