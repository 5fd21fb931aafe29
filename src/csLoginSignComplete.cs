/*
 * Shows the full-screen sign-up completion page, placed at local z -300 under its parent. Each of
 * its two actions first closes this page with OnBack and then opens the next screen under the
 * object tagged MainPanel. One action opens the email form, the other the initial avatar
 * selection.
 */
using System;
using UnityEngine;

public class csLoginSignComplete : csFullSCComponentBase
{
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = C.getPrefabPath();
		prefabPath += "Login/LoginSignComplete";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (gameObject == null)
		{
			UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(gameObject.transform, -300f);
		return gameObject;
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

	private void OnCreateEmail()
	{
		this.OnBack();
		GameObject mainPanel = GameObject.FindGameObjectWithTag("MainPanel");
		csLoginSignEMail.getObjectFromPrefab(mainPanel);
	}

	private void OnSelectAvatar()
	{
		this.OnBack();
		GameObject mainPanel = GameObject.FindGameObjectWithTag("MainPanel");
		csLoginInitialAvatar.getObjectFromPrefab(mainPanel);
	}
}
