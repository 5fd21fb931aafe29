using UnityEngine;

public class csTableviewTest : MonoBehaviour {
	
	public csTableItemManager _tableManager;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
			
	void OnGUI()
	{
		
	}
	
	void OnAddTest()
	{
		// -1 is passed as the position argument to addItemFromPrefab.
		_tableManager.addItemFromPrefab("table/SampleItem02", -1f);
	}
	
	void OnRemoveTest()
	{
		// Removes the item at index 3; the table needs at least four items.
		_tableManager.removeItemToIndex(3);
	}
	
}
