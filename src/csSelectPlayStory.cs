/*
 * Popup with two choices, restart or story, each forwarded to the owner through a delegate.
 */
using System;
using UnityEngine;

public class csSelectPlayStory : csPopupComponentBase
{
	#region delegate 
	public delegate void OnSelect();
	#endregion

	#region event
	/// <summary>
	/// These are public delegate fields rather than events, so assigning one replaces any earlier
	/// handler and outside code can invoke them.
	/// </summary>
	public OnSelect evRestart = null;
	public OnSelect evStory = null;
	#endregion

	#region Constant, Readonly
	#endregion

	#region SerializedField (Inspector)
	#endregion

	#region Normal member, Property
	#endregion
	
	#region Static Method (Make Instance)

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyRoom/SelectPlayStory";	
		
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
	
	/// <summary>
	/// Raises the handler if one is set; unlike the other popups here, it does not close itself.
	/// </summary>
	private void OnRestart()
	{
		if(evRestart != null)
		{
			evRestart();
		}
	}
	
	private void OnStory()
	{
		if(evStory != null)
		{
			evStory();
		}
	}
	
	#endregion

	#region Private Method
	
	
	#endregion

	#region Packet Send
	#endregion

	#region Callback Function
	#endregion

	#region Coroutine Method
	#endregion	
}
