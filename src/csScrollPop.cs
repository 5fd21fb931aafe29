/*
 * Creates a popup from a prefab and shows its message in a label when the popup starts.
 */
using UnityEngine;

public class csScrollPop : csPopupComponentBase
{
	[SerializeField] UILabel _labelStr;
	[SerializeField] UILabel _labelIndex;
	
	private static int _index = 0;
	
	private const int kPERPAGE = 10000;
	private const int kOFFSET = 3000;
	
	private string _message;
	
	public string Message
	{
		get
		{
			return _message;
		}
		
		set
		{
			_message = value;
		}
	}
	
	
	public static csScrollPop getObjectFromPrefab(GameObject parent, string message)
	{
		string strPath = "Prefabs/Test/ScrollPop";
		
		GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		
		csScrollPop popup = item.GetComponent<csScrollPop>();
		// Message is set right after instantiation, before Start runs, so Start can copy it into
		// _labelStr.
		popup.Message = message;
		
		if(item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		
		item.transform.parent = parent.transform;
		// The popup is placed at 0.1 scale and at local z -300 under the given parent.
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -300);
		
		return popup;
	}
	

	protected override void Start()
	{
		base.Start();
		
		_labelStr.text = Message;
	}
	
	
}
