/*
 * Base behaviour for pop-up panels. Awake destroys a new pop-up if another object already has the
 * same name. Otherwise it finds the game manager by tag, starts the show scale animation and adds
 * a large box collider. OnBack plays the close scale animation and names "close" as its callback,
 * which destroys the object.
 */
using UnityEngine;
using System;

public class csPopupComponentBase : MonoBehaviour
{
	[HideInInspector] private csGameManager _gm;
	protected csGameManager GM	{
		get {return _gm;}
	}
	
	#region Prefab Load
	/// <summary>
	/// Works like the full-screen loader, but the pop-up starts at a scale of 0.1 on every axis.
	/// Returns null if the prefab lacks this component.
	/// </summary>
	public static csPopupComponentBase getComponentFromPrefab(string path, GameObject parent, float z)
	{
		GameObject ins = Instantiate( Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity ) as GameObject;
		if(null == ins) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		ins.transform.parent = parent.transform;
		ins.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		
		csAssistFunc.LocalTransformSetZ(ins.transform, z);
		
		return ins.GetComponent<csPopupComponentBase>();
	}
	#endregion
	
	#region LifeCycle
	virtual protected void Awake()
	{
		GameObject[] allObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in allObjects)
		{
			// Any other object in the scene with the same name counts as a duplicate. Destroy only
			// takes effect at the end of the frame, so the log below still runs. The return then
			// skips the rest of the setup.
			if( !gameObject.Equals( this.gameObject ) && this.gameObject.name.Equals(gameObject.name) )
			{
				// 팝업 중지,중첩 방지.
				Destroy(this.gameObject);
				MyDebug.Log("DESTROY BECAUSE SAME POPUP name is = " + this.gameObject.name);
				return;
			}
		}
		
		GameObject gm = GameObject.FindGameObjectWithTag( "GameManager" );
		if( null == gm )
		{
            csGameManager.MoveToGameManagerCreateScene();
		}
		else
		{
			_gm = gm.GetComponent<csGameManager>();
		}
		
		csAssistFunc.ScaleAnimationShow(gameObject);
		
		
		if( null == gameObject.GetComponent<BoxCollider>() )
		{
			BoxCollider targetCollider = gameObject.AddComponent<BoxCollider>();
			targetCollider.center = new Vector3(0, 0, 1);
			targetCollider.size = new Vector3(96000, 64000, 1);
		}
		
		
		if (C.IsShowComponentLifeCycleDebugLog) MyDebug.Log("== POPUP COMPONENT CREATE ==. Type is = " + GetType());
		
		
	}
	
	virtual protected void Start()
	{
		
	}
	
	virtual protected void OnApplicationPause(bool WaitAMoment)
	{

	}
	
	private void close()
	{
		if (C.IsShowComponentLifeCycleDebugLog) MyDebug.Log("== POPUP COMPONENT Destroy ==. Type is = " + GetType());
		
		if( null != gameObject )
			Destroy( gameObject );
	}
	
	virtual protected void Update()
	{
	}
	
	#endregion
	
	
	#region externalFunctionCall
	protected void OnBack()
	{
		csAssistFunc.ScaleAnimationClose(gameObject, "close");		
	}
	#endregion
}
