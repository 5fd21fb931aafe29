/*
 * Popup for choosing the closet sort order. The factory places it under a parent, and a caller
 * subscribes to evSelected. OnChange receives the chosen option as a string, closes the popup
 * through OnBack, converts the string to a csMyClothesTable.eSortType and raises evSelected with
 * it.
 */
using UnityEngine;

public class csClosetSort : csPopupComponentBase
{

	public delegate void ClosetSortSelected(csMyClothesTable.eSortType type);
	public event ClosetSortSelected evSelected = null;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyClothes/ClosetSort";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -300f);

		return item;
	}
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
	}
	
	private void OnChange(string arg)
	{
		OnBack();
		// arg must be an integer string matching an eSortType value; "2" casts to the member whose
		// value is 2, while non-numeric text makes int.Parse throw.
		int myCategory = int.Parse(arg);
		csMyClothesTable.eSortType type = (csMyClothesTable.eSortType)myCategory;
		evSelected(type);
	}
}
