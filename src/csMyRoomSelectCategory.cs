/*
 * Popup offering a closet or interior view. Each button handler raises its event if there is a
 * subscriber, then closes the popup through OnBack.
 */
using System;
using UnityEngine;

public class csMyRoomSelectCategory : csPopupComponentBase
{
	#region delegate 
	public delegate void MyRoomShowInteria();
	#endregion

	#region event
	/// <summary>
	/// Raised by OnInteria, while evShowCloset is raised by OnFashion.
	/// </summary>
	public event MyRoomShowInteria evShowInteria = null;
	public event MyRoomShowInteria evShowCloset = null;
	#endregion

	#region Constant, Readonly
	#endregion

	#region SerializedField (Inspector)
	#endregion

	#region Normal member, Property
	#endregion

	#region Static Method (Make Instance)

	/// <summary>
	/// Loads MyRoom/MyRoomSelectCategory from Resources and places it under parent at 0.1 scale and
	/// local z -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyRoom/MyRoomSelectCategory";	
		
		GameObject obj = Resources.Load(path) as GameObject;
		GameObject item = UnityEngine.Object.Instantiate(obj,new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if( item == null )
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");	
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f,0.1f,1f);
		
		csAssistFunc.LocalTransformSetZ(item.transform, -300);
		return item;	
	}
	#endregion

	#region MonoBehaviour Method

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
	{}

	#endregion

	#region Private Method

	private void OnFashion()
	{
		// The event fires before OnBack, so a subscriber runs while this popup is still open.
		if(evShowCloset != null)
		{
			evShowCloset();
		}
		OnBack();
	}
	
	private void OnInteria()
	{
		if(evShowInteria != null)
		{
			evShowInteria();
		}
		OnBack ();
	}
	#endregion

	#region Packet Send
	#endregion

	#region Callback Function
	#endregion

	#region Coroutine Method
	#endregion
}
