/*
 * Draws one ranking row. The owning list calls Init with the entry, its ListType and the own-rank
 * flag. Start then fills the row through SetList and queues the avatar download, and
 * setChildOnActive runs SetList again when the children are reactivated. SetList shows charm and
 * nice fields for Beauty and Nice, a score field for TeaTime and Quiz, and a medal sprite or a
 * rank label. Clicks either raise evVisit with the entry or move straight to the friend room.
 */
using UnityEngine;
using System;

public class csRankingListItem : csTableItemBase {
    #region delegate
    public delegate void OnClickButton(RankingInfo info);
    #endregion

    #region event
    public event OnClickButton evVisit;
    #endregion
    #region public method
    public RankingInfo Info {
		get { return _info; }
	}
    #endregion

    #region private variable
    //Components
    private enum kObjectType {
        /// <summary>
        /// Each member's integer value indexes ObjList, so the order here must match the order of
        /// objects in that list; inserting or moving a member shifts every lookup after it.
        /// </summary>
        label_rank,
        label_name,
        label_charm,
        label_nice,
        label_score,
        sprite_charm,
        sprite_nice,
        sprite_score,
        sprite_rank,
        texture_img,
        sprite_bg
    }
    /// <summary>
    /// Set only through the three-argument Init; when true, a plain numbered rank label is drawn
    /// white.
    /// </summary>
    bool isMyRank;

    private RankingInfo _info;
    
    private csRankingListBase.ListType _type;
    #endregion

    #region static
    /// <summary>
    /// Tints the first child UISprite white when valid or with C.INVALID_COLOR when not. It enables
    /// the BoxCollider only when valid. If no sprite is found, both color and collider stay as they
    /// were. Returns the object it was given.
    /// </summary>
    private static GameObject SetButtonValid(GameObject buttonObj, bool isValid) {
        UISprite spRes = buttonObj.GetComponentInChildren<UISprite>();
        
        if (spRes != null) {
            if (isValid) {
                spRes.color = new Color(1, 1, 1);
            } else {
                spRes.color = C.INVALID_COLOR;
            }
            
            buttonObj.GetComponent<BoxCollider>().enabled = isValid;
        }

        return buttonObj;
    }
    
    #endregion

    #region unity
    protected override void Start() {
        base.Start();
        SetList();
		// Both SetList and this download read _info, so Init has to run before Start. The avatar
		// URL also goes through ConvertUrlImageToFilename to build the file name argument.
		UITexture textureAvatar = ObjList[(int)kObjectType.texture_img].GetComponent<UITexture>();
		_downloadManager.addDownloadTexture(_info.UrlAvatar, csAssistFunc.ConvertUrlImageToFilename(_info.UrlAvatar), textureAvatar);
    }
    #endregion

	#region public method
	public void Init(RankingInfo info, csRankingListBase.ListType type) { 
		_info = info;
		_type = type;
	}
	
	public void Init(RankingInfo info, csRankingListBase.ListType type, bool my_rank) { 
		Init(info, type);
		
		isMyRank = my_rank;
	}

    protected override void Update() {
        base.Update();
    }
    #endregion

    #region private method
    private void SetList() {
        if(_info != null)
        {
            ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = _info.Nickname;
				
            switch(_type)
            {
            // Beauty and Nice rows look the same: charm and nice labels with their icons, the
            // score hidden, and each "@d" placeholder replaced by the entry's value.
            case csRankingListBase.ListType.Beauty :
                ObjList[(int)kObjectType.label_charm].SetActive(true);
                ObjList[(int)kObjectType.label_nice].SetActive(true);
                ObjList[(int)kObjectType.sprite_charm].SetActive(true);
                ObjList[(int)kObjectType.sprite_nice].SetActive(true);
                ObjList[(int)kObjectType.label_score].SetActive(false);
                ObjList[(int)kObjectType.label_charm].GetComponent<UILabel>().text = csGameManager.GetString("C000011").Replace("@d", _info.Charm);
                ObjList[(int)kObjectType.label_nice].GetComponent<UILabel>().text = csGameManager.GetString("ETC00006").Replace("@d", _info.NicePt);
                break;
            case csRankingListBase.ListType.Nice :
                ObjList[(int)kObjectType.label_charm].SetActive(true);
                ObjList[(int)kObjectType.label_nice].SetActive(true);
                ObjList[(int)kObjectType.sprite_charm].SetActive(true);
                ObjList[(int)kObjectType.sprite_nice].SetActive(true);
                ObjList[(int)kObjectType.label_score].SetActive(false);
                ObjList[(int)kObjectType.label_charm].GetComponent<UILabel>().text = csGameManager.GetString("C000011").Replace("@d", _info.Charm);
                ObjList[(int)kObjectType.label_nice].GetComponent<UILabel>().text = csGameManager.GetString("ETC00006").Replace("@d", _info.NicePt);
                break;
            // TeaTime and Quiz rows show only the score label, filled the same way.
            case csRankingListBase.ListType.TeaTime :
                ObjList[(int)kObjectType.label_charm].SetActive(false);
                ObjList[(int)kObjectType.label_nice].SetActive(false);
                ObjList[(int)kObjectType.sprite_charm].SetActive(false);
                ObjList[(int)kObjectType.sprite_nice].SetActive(false);
                ObjList[(int)kObjectType.label_score].SetActive(true);
                ObjList[(int)kObjectType.label_score].GetComponent<UILabel>().text = csGameManager.GetString("ETC00004").Replace("@d", _info.Score);
                break;
            case csRankingListBase.ListType.Quiz :
                ObjList[(int)kObjectType.label_charm].SetActive(false);
                ObjList[(int)kObjectType.label_nice].SetActive(false);
                ObjList[(int)kObjectType.sprite_charm].SetActive(false);
                ObjList[(int)kObjectType.sprite_nice].SetActive(false);
                ObjList[(int)kObjectType.label_score].SetActive(true);
                ObjList[(int)kObjectType.label_score].GetComponent<UILabel>().text = csGameManager.GetString("ETC00004").Replace("@d", _info.Score);
                break;
            }
				
			UISprite spriteRank = ObjList[(int)kObjectType.sprite_rank].GetComponent<UISprite>();
			// Ranks "1" to "3" are compared as strings and get medal sprites with the label
			// hidden. Any other rank switches to the sprite named "empty" and shows the label,
			// with "0" shown as "-". Example: rank "15" shows 15, and rank "0" shows -.
			ObjList[(int)kObjectType.label_rank].SetActive(false);
			if(_info.Rank.Equals("1"))
            {
                spriteRank.spriteName = "rank_icon_rank01";
            }
            else if(_info.Rank.Equals("2"))
            {
                spriteRank.spriteName = "rank_icon_rank02";
            }
            else if(_info.Rank.Equals("3"))
            {
                spriteRank.spriteName = "rank_icon_rank03";
            }
			else {
                ObjList[(int)kObjectType.label_rank].SetActive(true);
                spriteRank.spriteName = "empty";
				UILabel rank = ObjList[(int)kObjectType.label_rank].GetComponent<UILabel>();
				// Only the player's own row is recolored; other rows keep the label color from the
				// prefab.
				if (isMyRank) {
					rank.color = new Color(1, 1, 1);
				}
                
                rank.text = !_info.Rank.Equals("0") ? _info.Rank : "-"; 
            }
            
            // Resizes the sprite to the native size of whichever sprite was just chosen.
            spriteRank.MakePixelPerfect();
        }
    }

    protected override void setChildNonActive() {
        base.setChildNonActive();
    }
    
    /// <summary>
    /// Redraws the row after the base reactivates its children, so the fields match _info again.
    /// </summary>
    protected override void setChildOnActive() {
        base.setChildOnActive();
        SetList();
    }
    #endregion

    #region callback
    /// <summary>
    /// Moves straight to the friend room, skipping the confirmation popup that the list's evVisit
    /// handler shows.
    /// </summary>
    private void OnButtonAction() {
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        csSwapFriendUserData swap_data = new csSwapFriendUserData(csGameManager.SceneState.RANKING, (byte)2, (byte)(0), _info.UserId);
        GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, swap_data);
    }
    
    /// <summary>
    /// Sends the whole entry to subscribers; the list subscribes in Add.
    /// </summary>
    private void OnVisit() {
        if (evVisit != null) {
            evVisit(_info);
        }
    }
    #endregion
}
