/*
 * Shows the help manual as a full-screen list with the same flow as csHelpFAQ, but it reads
 * getHelpDicList. Awake hides the help and coin buttons and sends the top bar's back press to
 * csHelpTop. Start starts the table, delayStart then adds one row per entry, and OnDestroy clears
 * all rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csHelpManual : csFullSCComponentBase  
{
	[SerializeField]
	private csTableItemManager	_tableManager;

	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Help/HelpManual";
		
		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if (prefab == null)
		{	//assert!!
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		prefab.transform.parent = parent.transform;
		prefab.transform.localScale = new Vector3(1, 1, 1);
		
		csAssistFunc.LocalTransformSetZ(prefab.transform, -200);
		return prefab;
	}

	protected override void Awake()
	{
		base.Awake();

		setEnableHelpBtn(false);
		setRemoveCoinBtn();

		TOPBAR.evBack += evBack;
	}

	protected override void Start()
	{
		base.Start();
		_tableManager.StartUpdate();
		StartCoroutine(delayStart());
	}
	/// <summary>
	/// Waits 0.15 seconds after StartUpdate before adding rows. Each help entry adds one list item
	/// row, which is given the entry's title, detail title and content.
	/// </summary>
	IEnumerator delayStart()
	{
		yield return new WaitForSeconds(0.15f);

		List<Dictionary<string, string>> list = GM.StringManager.getHelpDicList();
		foreach(Dictionary<string, string> dic in list)
		{
			addItem(dic);
		}
	}

	void OnDestroy()
	{
		_tableManager.removeAllItem();
	}


	/// <summary>
	/// Closes this screen first, then opens the help top on the main panel.
	/// </summary>
	void evBack()
	{
		OnBack();
		csHelpTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));

	}

	/// <summary>
	/// Every key is logged, then the three fields are read by indexer, so each entry needs title,
	/// detail_title and content. Rows are built from the HelpManualListItem prefab under
	/// C.getPrefabPath().
	/// </summary>
	private void addItem(Dictionary<string, string> dic)
	{
		foreach(string value in dic.Keys)
		{
			Debug.Log (value);
		}

		GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Help/HelpManualListItem", -1);

		if(obj != null)
		{
			obj.GetComponent<csWebViewPop>().Init(dic["title"], dic["detail_title"], dic["content"]);
		}
	}
}
