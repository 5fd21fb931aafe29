/*
 * One selectable ending entry. It remembers its list position, shows a selection frame and loads
 * an image named after the sale ID for its ending kind and the current character. The list manager
 * sets the game manager and position first, then the item type. A click reports the position back
 * through evSelect.
 */
using UnityEngine;

public class csStoryEndingListItem : MonoBehaviour {

    public delegate void evClick(int position);

    public event evClick evSelect;

    [SerializeField]
    private UnityEngine.GameObject objSelectImage;

    [SerializeField]
    private UITexture textureItem;

    private csGameManager _gm;

    private csChangeWork.Work_Type _type;

    private bool isSelected         = false;

    /// <summary>
    /// -1 means no position has been assigned yet, and clicks are ignored until SetPosition runs.
    /// </summary>
    int _position                   = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (_position < 0) {
            return;
        }

        evSelect(_position);
    }

    public void SetGameManager(csGameManager gm)
    {
        _gm = gm;
    }

    /// <summary>
    /// In resource mode the texture is loaded directly. Otherwise the path is split into an asset
    /// bundle file name and folder, and a new loader component added to this object loads the image
    /// into textureItem.
    /// </summary>
    private void SetItemImage(string imagePath) {
		if( C.IsLoadResource ) {
			textureItem.mainTexture	= ResourcesLoadFromLocal.Load( imagePath );
		}
		else {
			string filename			= csAssistFunc.ConvertAssetBundleImageToFilename( imagePath );
			string folder           = csAssistFunc.ConvertAssetBundleImageToPath( imagePath );
			
			ResourcesLoadFromLocal loadCs	= gameObject.AddComponent< ResourcesLoadFromLocal >();
			loadCs.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( folder ) , filename ,  textureItem );
		}
    }

    public void SetPosition(int position)
    {
        _position = position;
    }

    /// <summary>
    /// Only toggles the selection frame; the list manager keeps the single selected index.
    /// </summary>
    public void SetSelect(bool b)
    {
        isSelected = b;
        objSelectImage.SetActive(b);
    }

    /// <summary>
    /// Needs SetGameManager first, because the character number is read from it. The image path is
    /// Sale/ plus the sale ID: a Honey item for character 3 loads Sale/ followed by the
    /// character-03 honeymoon sale ID. An unknown kind or character leaves just Sale/.
    /// </summary>
    public void SetItemType(csChangeWork.Work_Type type)
    {
        _type = type;

        string imagePath = "Sale/";

        switch (_type)
        {
            case csChangeWork.Work_Type.Honey:
                switch (_gm.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        imagePath += C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        imagePath += C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        imagePath += C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
                break;
            case csChangeWork.Work_Type.Wedding:
                switch (_gm.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        imagePath += C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        imagePath += C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        imagePath += C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
                break;
            case csChangeWork.Work_Type.Propose:
                switch (_gm.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        imagePath += C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        imagePath +=  C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        imagePath +=  C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
                break;
            default:

                break;
        }

        SetItemImage(imagePath);
    }

    /// <summary>
    /// Returns the kind as a byte; OnBuy compares it with the enum values cast to int.
    /// </summary>
    public byte GetItemType() {
        return (byte)_type;
    }
}
