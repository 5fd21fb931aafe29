/*
 * Shows one paged list of store items for a chosen kind. A category control's change event reaches
 * setKind, which empties the table, restarts it and raises evRequestPage for page 1 of the new
 * kind. StartUpdate raises the same request for the kind already held. Subscribers to
 * evRequestPage fetch that page and add its rows through addItemFromPrefab.
 */
using UnityEngine;

public class csNormalItemCetegoryAndList : MonoBehaviour {
	
	
    [HideInInspector] private csGameManager _gm;
    /// <summary>
    /// Page currently shown; it stays -1 until StartUpdate or setKind sets it to 1.
    /// </summary>
    [HideInInspector] private int currentPage = -1;
    [SerializeField] csTableItemManager _tableManager;
    [SerializeField] csStoreItemCategory _category;

    public delegate void SendRequestPage(string kind, int page);
    public event SendRequestPage evRequestPage;
    
    private string _kind = string.Empty;
    /// <summary>
    /// Upper page bound, written only through MaxPage; page requests above it are not sent.
    /// </summary>
    private int mMaxPage;
    private int selectedIndex = -1;

    public csGameManager GM
    {
        get
        {
            return _gm;
        }
    }

    public int MaxPage
    {
        set
        {
            mMaxPage = value;
        }
    }

	void Awake()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
		// Without an object tagged GameManager the scene moves to the manager-creating scene and
		// _gm stays null, so GM returns null.
		if (obj == null)
		{
            csGameManager.MoveToGameManagerCreateScene();
            return;
		}
		_gm = obj.GetComponent<csGameManager>();
	}

    // Use this for initialization
	void Start () {
        // Each category switch ends in setKind, which resets the table and asks for page 1 of the
        // new kind.
        _category.evChange += new csStoreItemCategory.ChangeCategory(evChangeCategory);
	}

    //테이블 리셋! 
    void OnDestroy()
    {
        _tableManager.removeAllItem();
    }
    
	public void StartUpdate () {

        _tableManager.StartUpdate();

        // Before any setKind call _kind is still the empty string, so this first request carries
        // an empty kind.
        currentPage = 1;
        if (evRequestPage != null)
        {
            evRequestPage(_kind, currentPage);
        }
    }

    public void ViewClear()
    {
        _tableManager.removeAllItem();
    }

    private void evChangeCategory( string kind )
    {
        setKind(kind);
    }

    private void evAddAction( int page )
    {
        if( page <= 0 || currentPage == page || page > mMaxPage )
        {
            return;
        }

        if (GM.NetManager.isConnect) return;

        currentPage = page;
        if (evRequestPage != null)
        {
            evRequestPage(_kind, currentPage);
        }
    }

    public GameObject addItemFromPrefab(string prefab)
    {
        return _tableManager.addItemFromPrefab(prefab, -1f);
    }

    public void setKind(string kind)
    {
        // Rows of the previous kind are dropped before the table restarts, so page 1 of the new
        // kind starts from an empty table.
        _tableManager.removeAllItem();
        _tableManager.StartUpdate();

        _kind = kind;
        currentPage = 1;
        selectedIndex = -1;

        if (evRequestPage != null)
        {
            evRequestPage(_kind, currentPage);
        }
    }
}
