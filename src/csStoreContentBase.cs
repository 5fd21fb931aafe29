/*
 * Base for store pages. Start looks up the tagged GameManager into GM, so subclasses that override
 * Start must call base.Start before they use GM. InitView and ViewClear do nothing here.
 */
using UnityEngine;

public class csStoreContentBase : MonoBehaviour {
	
	
    [SerializeField] protected csStore _store;
    [HideInInspector] private csGameManager _gm;

    public csGameManager GM
    {

        get
        {
            return _gm;
        }
    }

	protected virtual void Start ()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
        _gm = obj.GetComponent<csGameManager>();
	}
	
    void OnDestroy()
    {

    }
    
    public virtual void InitView()
    {
    }

    public virtual void ViewClear()
    {
    }
}
