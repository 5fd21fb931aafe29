/*
 * Holds an inspector-assigned csTableItemManager reference for a mailbox table; none of its
 * methods contain any statements.
 */
using UnityEngine;

public class csMailBoxTable : MonoBehaviour
{
	[SerializeField]
	protected csTableItemManager	_tableManager;
	// Use this for initialization
	void Start ()
	{
		
	}

	void OnDestroy()
	{
		
	}

	void addTableItem(csAvatarItemInfo itemInfo)
	{

	}

	void addTableItem(csItemInfo itemInfo)
	{
		
	}

	void setSelectItem(int index)
	{
		
	}

	void setDeselectItem(int index)
	{
		
	}
	
	void evTouch(int index)
	{
		
	}
}
