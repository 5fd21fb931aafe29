/*
 * Coordinates the closet screen: a category picker, the item table and the avatar previews.
 * _avatarParts is the baseline the table copies through evGetParts. Changes in the table come back
 * through evSetAvatarPart and redraw either the woman or the man view, chosen by whether the
 * table's kind is "MA", plus the full-shot panel. OnReset returns the table to the baseline when
 * anything differs. OnSave stores a copy of the baseline in the user info and sends the table's
 * selected index list.
 */
using System.Collections.Generic;
using UnityEngine;

public class csMyClothesWomen : csMyClothesContentBase
{
	[SerializeField] private csMyClothesAvatarFullshot _avatar;
	[SerializeField] private csMyClothesCategory _category;
	[SerializeField] private csMyClothesTable _table;

	/// <summary>
	/// Baseline parts keyed by kind code; the table works on its own copy.
	/// </summary>
	private Dictionary<string, csSetAvatarInfo> _avatarParts;
	
	[SerializeField] private csAvatarW _avatarW;
	[SerializeField] private csAvatarM _avatarM;
    public csMyClothesAvatarFullshot AvatarPanel { get { return _avatar; } }
	public csAvatarW Avatar { get { return _avatarW; } set { _avatarW = value; } }
	public csAvatarM AvatarM { get { return _avatarM; } set { _avatarM = value; } }

    public Dictionary<string, csSetAvatarInfo> AvatarParts
    {
        get { return _avatarParts; }
        set 
        { 
            // The value is copied before the old dictionary is cleared. Anyone still holding the
            // old instance sees it emptied, while the new baseline keeps the given entries.
            Dictionary<string, csSetAvatarInfo> parts = new Dictionary<string, csSetAvatarInfo>(value);
            if(_avatarParts != null)
			{
                _avatarParts.Clear();
			}

            _avatarParts = parts;
        }
    }

    /// <summary>
    /// Ensures the man view loads the baseline parts only the first time the category switches to
    /// "MA".
    /// </summary>
    private bool isOnetimeInit = true;
    
	void Awake()
	{
		csAssistFunc.LocalTransformSetXAndY(gameObject.transform, 0, 0);
		// These subscriptions happen in Awake so the table has its parts provider when its Start
		// copies the baseline.
		_category.evChange += new csMyClothesCategory.MyClothesCategoryChange(evChangeCategory);
		_table.evChangePart += new csMyClothesTable.ChangeAvatarPart(evSetAvatarPart);
		_table.evGetParts += new csMyClothesTable.GetAvatarParts(evGetParts);
	}

	protected override void Start()
	{
		base.Start();

		// The woman view is shown first; evChangeCategory swaps the views later.
		_avatarW.gameObject.SetActive(true);
		_avatarM.gameObject.SetActive(false);
	}
    
	void OnDestroy()
	{
		
	}

    public override void InitView()
    {
        gameObject.SetActive(true);
        base.InitView();

        // The panel is activated before the table starts updating; ViewClear stops the table
        // before deactivating.
        _table.StartUpdate();
    }

    public override void ViewClear()
    {
        base.ViewClear();
        _table.StopUpdate();
        gameObject.SetActive(false);
    }

    public void OnReset()
	{
        // Nothing is reloaded when the table selection already equals the baseline.
        if (!CheckChanged())
        {
            return;
        }

		_table.resetSelectedItem();
        
		if (_avatarW.gameObject.activeSelf)
		{
			_avatarW.setAvatarImagesFromDic(_avatarParts);
		}
		if (_avatarM.gameObject.activeSelf)
		{
			_avatarM.setAvatarImagesFromDic(_avatarParts);
		}

		_avatar.setAvatarItems(_avatarParts);
	}

    private bool CheckChanged()
    {
        // Compares counts first, then each key's ItemId. Baseline {HM:a, DR:b} against table
        // {HM:a, DR:c} has equal counts but DR differs, so the result is true.
        if (_table.ChangedAvater.Count != _avatarParts.Count)
        {
            return true;
        }

        foreach (string key in _table.ChangedAvater.Keys)
        {
            MyDebug.Log("key : " + key);
            if (!_avatarParts.ContainsKey(key))
            {
                return true;
            }

            if (_table.ChangedAvater[key].ItemId != _avatarParts[key].ItemId)
            {
                return true;
            }
        }

        return false;
    }

	public void OnSave()
	{
		// 받아온 인벤 데이터를 갱신해준다.
		_clothes.GM.GameInfo.UserInfo.AvatarParts = new Dictionary<string, csSetAvatarInfo>(_avatarParts);

		// 변경사항을 서버에 반영해준다.
		string idxList = _table.getSelectedAvatarItem();
	    
        // Tutorial mode sends the same index list through a separate request.
        if (_clothes.IsTutorial)
        {
            _clothes.sendSetAvatarTutorial(idxList);
        }
        else
        {
            _clothes.sendUseAvatarItem(idxList);
        }
	}

	public void setRemoveMode()
	{
		// Reverting first means the rows switch modes with the baseline selection shown; only the
		// woman view is redrawn here.
		_table.resetSelectedItem();
        _avatarW.setAvatarImagesFromDic(_avatarParts);
        _table.setRemoveMode();
	}
	
	public void setNormalMode()
	{
		_table.resetSelectedItem();
        _avatarW.setAvatarImagesFromDic(_avatarParts);
        _table.setNormalMode();
	}
	
	public string getRemoveAvatar()
	{
		return _table.getRemoveAvatarItem();
	}

    public void setAvatarPart(string kind, string itemid)
	{
        // The view is chosen by the table's current kind, not by the part kind passed in.
        if (_table.checkKindMan())
        {
            if (_avatarM != null)
            {
                _avatarM.setAvatarImage(kind, itemid);
            }
        }
        else
        {
            if (_avatarW != null)
            {
                _avatarW.setAvatarImage(kind, itemid);
            }
        }
	}

	public void setAvatarParts(Dictionary<string, string> dic)
	{
        if (_table.checkKindMan())
        {
            if (_avatarM != null)
            {
                _avatarM.setAvatarImagesFromDic(dic);
            }
        }
        else
        {
            if (_avatarW != null)
            {
                _avatarW.setAvatarImagesFromDic(dic);
            }
        }
        _avatar.setAvatarItems(dic);
	}

	public Dictionary<string, csSetAvatarInfo> getChangedAvatarItems()
	{
		return _table.ChangedAvater;
	}
    
	//////////////////////////////////////////////////////////////////////////////////////////////
	// delegates
	//////////////////////////////////////////////////////////////////////////////////////////////
	private void evChangeCategory(string kind)
	{
		// 카테고리가 변경될때 테이블의 데이터도 변경해준다.
        bool tmp = _table.checkKindMan();
		// tmp holds whether the table was on "MA" before this call. Comparing it after setKind
		// detects a switch between the man and woman views, and only such a switch plays the
		// animation; for example, going from "HM" to "MA" animates the man view.
		_table.setKind(kind);
		
		// 아바타 뷰도 변경해준다.
        if (_table.checkKindMan())
		{
            if (_avatarM != null)
            {
                _avatarM.gameObject.SetActive(true);
                if (isOnetimeInit)
                {
                    _avatarM.setAvatarImagesFromDic(_avatarParts);
                    isOnetimeInit = false;
                }
            }

            if (_avatarW != null)
            {
                _avatarW.gameObject.SetActive(false);
            }

            if (!tmp)
            {
               StartSaveAnimation();
            }
		}
		else
		{
            if (_avatarW != null)
            {
                _avatarW.gameObject.SetActive(true);
            }
            if (_avatarM != null)
            {
                _avatarM.gameObject.SetActive(false);
            }
            if (tmp)
            {
                StartSaveAnimation();
            }
		}
	}

    public void evSetAvatarPart(string kind, string itemid, Dictionary<string, csSetAvatarInfo> dic)
    {
        // The avatar view gets the single changed part, while the full-shot panel gets the whole
        // map.
        setAvatarPart(kind, itemid);
        _avatar.setAvatarItems(dic);
    }
    public void evSetAvatarParts(Dictionary<string, string> dic)
    {
        setAvatarParts(dic);
    }
    public Dictionary<string, csSetAvatarInfo> evGetParts()
    {
        // Returns the live baseline; the table copies it before editing.
        return _avatarParts;
    }

    public void StartSaveAnimation()
    {
        // The view that animates is chosen the same way as in setAvatarPart.
        if (_table.checkKindMan())
        {
            if (_avatarM != null)
            {
                _avatarM.StartAnimation();
            }
        }
        else
        {
            if (_avatarW != null)
            {
                _avatarW.StartAnimation();
            }
        }
    }
}
