/*
 * Connects the store's category selector, fashion table and the avatar previews _avatarW and
 * _avatarM. A category change shows whichever avatar matches the table's kind, and a part change
 * in the table redraws that avatar and the full-shot panel. Saved worn parts live in AvatarParts,
 * and the table's ChangedAvater holds edits. OnReset compares the two and restores the saved set
 * only when they differ. InitView and ViewClear start and stop the table's updates together with
 * the panel's active state.
 */
using System.Collections.Generic;
using UnityEngine;

public class csStorePanel : csStoreContentBase
{
    [SerializeField]
    private csStoreAvatarFullshot _avatar;		// 애바타 패널
    public csStoreAvatarFullshot AvatarPanel
    {
        get
        {
            return this._avatar;
        }
    }

    [SerializeField]
    private csStoreCategory _category;          // 카테고리

    [SerializeField]
    private csStoreTable _fashion_table;        // 패션 컨텐츠

    /// <summary>
    /// Saved part set; CheckChanged matches its keys and ItemIds against the table's ChangedAvater.
    /// </summary>
    private Dictionary<string, csSetAvatarInfo> _avatarParts;			// 아바타의착용중인 부품리스트
    public Dictionary<string, csSetAvatarInfo> AvatarParts
    {
        get
        {
            return this._avatarParts;
        }
        set
        {
            // Clears the old dictionary before replacing it with a copy of value, so anyone still
            // holding the old reference, such as a caller of evGetParts, sees it emptied. A null
            // value makes the Dictionary copy constructor throw.
            if (this._avatarParts != null)
                this._avatarParts.Clear();

            this._avatarParts = new Dictionary<string, csSetAvatarInfo>(value);
        }
    }

    [SerializeField]
    private csAvatarW _avatarW = null;
    public csAvatarW Avatar
    {
        get
        {
            return this._avatarW;
        }
        set
        {
            this._avatarW = value;
        }
    }

    [SerializeField]
    private csAvatarM _avatarM = null;
    public csAvatarM AvatarM
    {
        get
        {
            return this._avatarM;
        }
        set
        {
            this._avatarM = value;
        }
    }

    /// <summary>
    /// Lets evChangeCategory load the saved parts onto _avatarM only the first time that avatar is
    /// shown.
    /// </summary>
    private bool isOnetimeInit = true;

    private void Awake()
    {
        // Zeroes the local x and y so the panel sits at its parent's origin; z is left as is.
        csAssistFunc.LocalTransformSetXAndY(this.gameObject.transform, 0f, 0f);

        // evt 연결    
        this._category.evChange += this.evChangeCategory;
        this._fashion_table.evChangePart += this.evSetAvatarPart;
        this._fashion_table.evGetParts += this.evGetParts;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // _avatarW is shown first; evChangeCategory swaps the two avatars when the table's kind
        // changes.
        this._avatarW.gameObject.SetActive(true);
        this._avatarM.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {

    }

    public override void InitView()
    {
        // The panel is activated before base.InitView and the table update start. ViewClear runs
        // in reverse order, stopping updates before deactivating.
        this.gameObject.SetActive(true);
        base.InitView();
        _fashion_table.StartUpdate();
    }

    public override void ViewClear()
    {
        base.ViewClear();
        _fashion_table.StopUpdate();
        this.gameObject.SetActive(false);
    }

    public void OnReset()
    {
        // Skips the reset when ChangedAvater already matches the saved parts. Only _avatarW is
        // restored, and only if it is active; the full-shot panel is always restored.
        if (!this.CheckChanged())
            return;

        // table reset
        this._fashion_table.resetSelectedItem();
        // 아바타 Restore
        if (this._avatarW.gameObject.activeSelf)
            this._avatarW.setAvatarImagesFromDic(this._avatarParts);

        this._avatar.setAvatarItems(this._avatarParts);
    }

    //저장하고 있던 사항이랑 변경 사항이 있는지 체크
    private bool CheckChanged()
    {
        // 개수 다르면 바로 변경됨
        if (this._fashion_table.ChangedAvater.Count != this._avatarParts.Count)
            return true;

        // key로 체크해서 하나라도 다르면 변경된 항목 있는걸로 판단
        foreach (string key in this._fashion_table.ChangedAvater.Keys)
        {
            MyDebug.Log("key : " + key);
            // Worked example: saved {hair: 10, top: 20} against changed {hair: 10, top: 21} passes
            // the count check, finds both keys, and returns true on top's ItemId.
            if (!this._avatarParts.ContainsKey(key))
                return true;

            // key가 있으면 itemId 비교해서 다르면 변경된 항목 있는걸로 판단
            if (this._fashion_table.ChangedAvater[key].ItemId != this._avatarParts[key].ItemId)
                return true;
        }

        // Equal counts, with every changed key present in the saved set and holding the same
        // ItemId, mean nothing changed.
        return false;
    }



    #region Public Functions

    public void setNormalMode()
    {
        // Clears the table selection and restores _avatarW from the saved parts, whichever avatar
        // is active, before switching the table back to normal mode.
        this._fashion_table.resetSelectedItem();
        this._avatarW.setAvatarImagesFromDic(this._avatarParts);

        this._fashion_table.setNormalMode();
    }

    public string getRemoveAvatar()
    {
        return this._fashion_table.getRemoveAvatarItem();
    }


    public void setAvatarPart(string kind, string itemid)
    {

        // Sends one part to the avatar matching the table's current kind; a null avatar is
        // skipped.
        if (this._fashion_table.checkKindMan())
        {
            if (this._avatarM != null)
                this._avatarM.setAvatarImage(kind, itemid);
        }
        else
        {
            if (this._avatarW != null)
                this._avatarW.setAvatarImage(kind, itemid);
        }
    }

    public void setAvatarParts(Dictionary<string, string> dic)
    {

        // Routes a whole set the same way, then also updates the full-shot panel, which
        // setAvatarPart alone does not.
        if (this._fashion_table.checkKindMan())
        {
            if (this._avatarM != null)
                this._avatarM.setAvatarImagesFromDic(dic);
        }
        else
        {
            if (this._avatarW != null)
                this._avatarW.setAvatarImagesFromDic(dic);
        }


        this._avatar.setAvatarItems(dic);
    }


    public Dictionary<string, csSetAvatarInfo> getChangedAvatarItems()
    {
        // Returns the table's own dictionary, not a copy.
        return _fashion_table.ChangedAvater;
    }
    #endregion

    #region SC Event

    private void evChangeCategory(string kind)
    {
        // 바뀌기 전에 여, 남 확인 
        bool kindMan = this._fashion_table.checkKindMan();

        // kindMan is captured before setKind so the code can tell whether the kind switched sides;
        // the save animation plays only on such a switch.
        this._fashion_table.setKind(kind);
        if (this._fashion_table.checkKindMan())
        {
            if (this._avatarM != null)
            {
                this._avatarM.gameObject.SetActive(true);
                // Only the first switch loads the saved parts onto _avatarM; later switches keep
                // whatever it already shows.
                if (this.isOnetimeInit)
                {
                    this._avatarM.setAvatarImagesFromDic(this._avatarParts);
                    this.isOnetimeInit = false;
                }
            }

            if (this._avatarW != null)
                this._avatarW.gameObject.SetActive(false);

            if (!kindMan)
                this.StartSaveAnimation();

        }
        else
        {
            if (this._avatarW != null)
                this._avatarW.gameObject.SetActive(true);

            if (this._avatarM != null)
                this._avatarM.gameObject.SetActive(false);

            if (kindMan)
                this.StartSaveAnimation();
        }
    }

    public void evSetAvatarPart(string kind, string itemid, Dictionary<string, csSetAvatarInfo> dic)
    {
        // Handler for the table's evChangePart; it redraws one part on the active avatar and
        // refreshes the full-shot panel from the table's dictionary.
        this.setAvatarPart(kind, itemid);
        this._avatar.setAvatarItems(dic);
    }

    public void evSetAvatarParts(Dictionary<string, string> dic)
    {
        this.setAvatarParts(dic);
    }

    public Dictionary<string, csSetAvatarInfo> evGetParts()
    {
        // Handler for evGetParts; it gives the table the live saved dictionary, not a copy.
        return this._avatarParts;
    }

    public void StartSaveAnimation()
    {
        // Animates whichever avatar matches the table's current kind.
        if (this._fashion_table.checkKindMan())
        {
            if (this._avatarM != null)
                this._avatarM.StartAnimation();
        }
        else
        {
            if (this._avatarW != null)
                this._avatarW.StartAnimation();
        }
    }
    #endregion
}
