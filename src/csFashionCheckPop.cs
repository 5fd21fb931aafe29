/*
 * Shows the result of a fashion check. It gives the item names for the dress, shoes and bag slots,
 * a state sprite chosen by the fashion type, and an avatar built from the same parts dictionary.
 * One of the Init overloads must run before Start, because Start reads _avatarParts. The first
 * time, a tutorial is shown on top. Button handlers forward to events owned by the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class csFashionCheckPop : csFullSCComponentBase
{
    [SerializeField]
    private UILabel _labelBag;
    [SerializeField]
    private UILabel _labelDress;
    [SerializeField]
    private UILabel _labelShoes;
    [SerializeField]
    private UISprite spriteState;
    [SerializeField]
    private UISprite SpriteAvatarBG;
    /// <summary>
    /// Maps a part key to an avatar item ID; the labels use the keys "DR", "SH" and "MO". The
    /// two-argument Init shares the caller's dictionary, and the other overloads copy it.
    /// </summary>
    private Dictionary<string, string> _avatarParts;
    private string _stage = string.Empty;
    private csAlbumFashionRecord.FashionType _type;
    /// <summary>
    /// Created on the first setAvatarParts call, then reused.
    /// </summary>
    private GameObject _objAvatarW;
    
    public GameObject ObjAvatarW
    {
        get
        {
            return _objAvatarW;
        }
    }
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPrefabName = C.getPrefabPath() + "FashionCheck/FashionCheckPop";
        GameObject item = Instantiate(Resources.Load(strPrefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        
        if(item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
        csAssistFunc.LocalTransformSetZ(item.transform, 0);
        
        return item;
    }

    /// <summary>
    /// The tens digit gives the grade (none, plain, very) and the units digit gives the style (1
    /// beauty, 2 cute, 3 carrier): "12" yields CUTE and "21" yields VERY_BEAUTY. Any other text,
    /// including "4" or "", yields NONE. str must not be null.
    /// </summary>
    public static csAlbumFashionRecord.FashionType ConvertFashionTypeFromString(string str)
    {
        csAlbumFashionRecord.FashionType type = csAlbumFashionRecord.FashionType.NONE;

        if (str.Equals("1"))
        {
            type = csAlbumFashionRecord.FashionType.LITTLE_BEAUTY;
        }
        else if (str.Equals("2"))
        {
            type = csAlbumFashionRecord.FashionType.LITTLE_CUTE;
        }
        else if (str.Equals("3"))
        {
            type = csAlbumFashionRecord.FashionType.LITTLE_CARRIER;
        }
        else if (str.Equals("11"))
        {
            type = csAlbumFashionRecord.FashionType.BEAUTY;
        }
        else if (str.Equals("12"))
        {
            type = csAlbumFashionRecord.FashionType.CUTE;
        }
        else if (str.Equals("13"))
        {
            type = csAlbumFashionRecord.FashionType.CARRIER;
        }
        else if (str.Equals("21"))
        {
            type = csAlbumFashionRecord.FashionType.VERY_BEAUTY;
        }
        else if (str.Equals("22"))
        {
            type = csAlbumFashionRecord.FashionType.VERY_CUTE;
        }
        else if (str.Equals("23"))
        {
            type = csAlbumFashionRecord.FashionType.VERY_CARRIER;

        }
        return type;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        // The "MO" part fills the bag label.
        SetLabelFromItem( "DR", _labelDress );
        SetLabelFromItem( "SH", _labelShoes );
        SetLabelFromItem( "MO", _labelBag );

        if (spriteState != null)
        {
            // Beauty types map to the "elegant" sprites and carrier types to the "neat" sprites.
            // The suffix rises from 01 for LITTLE to 03 for VERY.
            switch (_type)
            {
                case csAlbumFashionRecord.FashionType.NONE:
                    spriteState.spriteName = "fashion_check_btn_normal";
                    break;
                case csAlbumFashionRecord.FashionType.VERY_BEAUTY:
                    spriteState.spriteName = "fashion_check_btn_elegant_03";
                    break;
                case csAlbumFashionRecord.FashionType.BEAUTY:
                    spriteState.spriteName = "fashion_check_btn_elegant_02";
                    break;
                case csAlbumFashionRecord.FashionType.LITTLE_BEAUTY:
                    spriteState.spriteName = "fashion_check_btn_elegant_01";
                    break;
                case csAlbumFashionRecord.FashionType.VERY_CUTE:
                    spriteState.spriteName = "fashion_check_btn_cute_03";
                    break;
                case csAlbumFashionRecord.FashionType.CUTE:
                    spriteState.spriteName = "fashion_check_btn_cute_02";
                    break;
                case csAlbumFashionRecord.FashionType.LITTLE_CUTE:
                    spriteState.spriteName = "fashion_check_btn_cute_01";
                    break;
                case csAlbumFashionRecord.FashionType.VERY_CARRIER:
                    spriteState.spriteName = "fashion_check_btn_neat_03";
                    break;
                case csAlbumFashionRecord.FashionType.CARRIER:
                    spriteState.spriteName = "fashion_check_btn_neat_02";
                    break;
                case csAlbumFashionRecord.FashionType.LITTLE_CARRIER:
                    spriteState.spriteName = "fashion_check_btn_neat_01";
                    break;
            }
        }

        if (SpriteAvatarBG != null)
        {
            SpriteAvatarBG.gameObject.SetActive(true);
        }
        spriteState.MakePixelPerfect();
        setAvatarParts();

        // A count of zero or less shows the tutorial under MAINPANEL at z -500, and closing it
        // calls SetTutorial for FashionCheck.
        if (GM.CheckTutorial(csGameManager.eTutorialType.FashionCheck) <= 0)
        {
            csTutorial tuto = (getComponentFromPrefab(C.getPrefabPath() + "Tutorial/TutorialFashionCheck", MAINPANEL, -500)).GetComponent<csTutorial>();
            tuto.evClosed += delegate ()
                             {
                                 GM.SetTutorial(csGameManager.eTutorialType.FashionCheck);
                             };

        }
    }

    /// <summary>
    /// A missing part leaves the label active but empty; a present one shows the name looked up for
    /// its item ID.
    /// </summary>
    private void SetLabelFromItem( string partsKey, UILabel lbl )
    {
        if ( !_avatarParts.ContainsKey( partsKey ) )
        {
            lbl.gameObject.SetActive( true );
            lbl.text = string.Empty;
            return;
        }

        csAvatarItemInfo info = csGameManager.GetAvatarInfo( _avatarParts[partsKey] );
        string labelString = info.Name;
        lbl.text = labelString;
    }

    /// <summary>
    /// The avatar is parented to the scene object named "AvatarW", placed at local 0, 0, and
    /// redrawn from _avatarParts on every call.
    /// </summary>
    private void setAvatarParts()
    {
        GameObject objBase = GameObject.Find("AvatarW");

        if (_objAvatarW == null)
        {
            _objAvatarW = csAvatarW.getObjectFromPrefab(objBase);
            csAssistFunc.LocalTransformSetXAndY(_objAvatarW.transform, 0, 0);
        }
        _objAvatarW.GetComponent<csAvatarW>().setAvatarImagesFromDic(_avatarParts);
    }

    public void Init(Dictionary<string, string> avatarParts, string stage, csAlbumFashionRecord.FashionType type )
    {
        _avatarParts = new Dictionary<string, string>( avatarParts );
        _stage = stage;

        _type = type;
    }

    public void Init(Dictionary<string, string> avatarParts, csAlbumFashionRecord.FashionType type)
    {
        _avatarParts = avatarParts;
        _type = type;
    }

    /// <summary>
    /// Copies parts, stage and type from an album entry and logs each part key and item ID.
    /// </summary>
    public void Init(csAlbumFashionInfo info)
    {
        _avatarParts = new Dictionary<string, string>( info.AvatarParts );
        _stage = info.StageNo;
        _type = info.Type;
        Debug.Log("@@@");
        Debug.Log(_avatarParts.Count);
        foreach (string key in _avatarParts.Keys)
        {
            Debug.Log(key + ":" + _avatarParts[key]);
        }

    }

    
    public delegate void OnClickBack();
    public event OnClickBack evMoveBack;
    void OnMoveBack()
    {

        if (evMoveBack != null)
        {
            evMoveBack();
        }
    }


    public delegate void PopupActionYes();
    public event PopupActionYes evActionYes;
    /// <summary>
    /// Yes, No and Change invoke their events without a null check, so a subscriber must be
    /// attached before these buttons can be pressed.
    /// </summary>
    void OnYes()
    {
        evActionYes();
    }

    public delegate void PopupActionNo();
    public event PopupActionNo evActionNo;
    void OnNo()
    {
        evActionNo();
    }

    public delegate void PopupActionChange();
    public event PopupActionNo evActionChange;
    void OnChange()
    {
        evActionChange();
    }

    /// <summary>
    /// Opens the help page for the fashion check menu.
    /// </summary>
    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.FasionCheck);
    }
}
