/*
 * Mini-game pause popup. Resuming, by the button or by releasing the escape key, closes it through
 * OnBack and raises evContinue. The room button moves to the home scene without raising the event.
 */
using UnityEngine;

public class csPause
	: csPopupComponentBase
{
	public delegate void OnClickButton();
	public event OnClickButton evContinue;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "MiniGame/MiniGamePause";

		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if( ((Object)item) == null )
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
	
	// Use this for initialization
	protected override	void	Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected	override void Update()
	{
		base.Update();

		// Releasing escape takes the same path as the continue button.
		if( Input.GetKeyUp("escape") )
		{
			OnContinue();

			return;
		}
	}

	void OnContinue()
	{
		OnBack();

		if( evContinue != null )
		{
			evContinue();
		}
	}

	/// <summary>
	/// Leaves for the home scene; evContinue is not raised here.
	/// </summary>
	void OnMyRoom()
	{
		GM.MoveSceneHome();
	}
}
