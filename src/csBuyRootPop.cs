/*
 * Shows a popup with a single yes action: getObjectFromPrefab loads and places it at 0.1 scale and
 * z -300, and OnYes raises evYes for whoever subscribed.
 */
using UnityEngine;

public class csBuyRootPop : csPopupComponentBase
{
	public delegate void OnClick();
	public event OnClick evYes;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string PATH = C.getPrefabPath() + "ChangeRoot/BuyRootPop";
		
		GameObject obj = Instantiate(Resources.Load(PATH), new Vector3( 0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (obj == null){
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent        = parent.transform;
		// 원하는 스케일 값
		obj.transform.localScale    = new Vector3( 0.1f, 0.1f, 1f );
		csAssistFunc.LocalTransformSetZ( obj.transform, -300f );
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// OnYes does not close the popup itself.
	/// </summary>
	private void OnYes()
	{
		evYes();
	}
}
