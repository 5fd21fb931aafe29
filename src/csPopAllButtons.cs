/*
 * Menu popup that forwards a button's string parameter to the owner and closes itself only for
 * some parameters.
 */
using System;
using UnityEngine;

public class csPopAllButtons : csPopupComponentBase
{
	#region delegate 
	public delegate void OnClickAllMenuButton(string param);
	#endregion

	#region event
	/// <summary>
	/// Receives the button's parameter; OnClickButtons raises it without a null check, so it needs
	/// a subscriber.
	/// </summary>
	public event OnClickAllMenuButton evMenuClick = null;
	#endregion

	#region Constant, Readonly
	#endregion

	#region SerializedField (Inspector)
	#endregion

	#region Normal member, Property
	#endregion

	#region Static Method (Make Instance)

	/// <summary>
	/// Loads MyRoom/AllButtons from Resources, parents it under parent, scales it to 0.1 and sets
	/// local z to -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyRoom/AllButtons";	
		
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

	#endregion

	#region Private Method

	private void OnClickButtons(string param)
	{
		evMenuClick(param);
		// Every parameter reaches evMenuClick first. Only "Setting" and "Comment" then close the
		// popup; any other value leaves it open.
		if(param.Equals("Setting"))
		{
			OnBack();
		}
		else if(param.Equals("Comment"))
		{
			OnBack();
		}
	}
	#endregion

	#region Packet Send
	
	#endregion

	#region Callback Function
	#endregion

	#region Coroutine Method
	#endregion

	
}
