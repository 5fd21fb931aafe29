/*
 * Notice popup that holds a list view and a body view and shows one at a time. _viewList is
 * indexed by csNoticeType, so the List child must sit at index 0 and Body at index 1. Start waits
 * 0.3 seconds and then opens the list. The list calls moveBodyView back to switch to a single
 * notice.
 */
using UnityEngine;
using kr.axe;
using System.Collections;
using System.Collections.Generic;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csNotice : csPopupComponentBase 
{
	public enum csNoticeType
	{
		List,
		Body
	};

	#region Extend Variable
	[SerializeField]
	private List<GameObject>		_viewList;

	#endregion



	#region Static Function
	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string strName = C.getPrefabPath() + "Notice/Notice";

		GameObject obj = Instantiate(Resources.Load(strName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

		obj.transform.parent			= parent.transform;
		obj.transform.localScale	= new Vector3(0.1f, 0.1f, 1) ;
		csAssistFunc.LocalTransformSetZ(obj.transform, -300);

		return obj;
	}

	#endregion


	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		StartCoroutine("testAdd");
	}

	IEnumerator testAdd()
	{
		yield return new WaitForSeconds(0.3f);
		moveInitView(csNoticeType.List);
	}

	void OnDestroy () 
	{
	
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(500, 10, 100, 100), "X"))
		{
			OnBack();
		}
	}



	/// <summary>
	/// Every active view is deactivated and cleared before the target is activated, so leaving a
	/// view always empties it. Init then rebuilds the target.
	/// </summary>
	public void moveInitView(csNoticeType nextType)
	{
		csTabContentBase viewTemp	= null;
		foreach(GameObject item in _viewList)
		{
			if(item.activeSelf == true)
			{	
				item.SetActive(false);
				viewTemp = item.GetComponent<csTabContentBase>();
				viewTemp.ViewClear();
			}
		}
		
		_viewList[(int)nextType].SetActive(true);
		_viewList[(int)nextType].GetComponent<csTabContentBase>().Init();
	}

	/// <summary>
	/// Works like moveInitView, but the body view gets InitView with the notice text instead of
	/// Init.
	/// </summary>
	public void moveBodyView(string title, string date, string body)
	{
		csTabContentBase viewTemp	= null;
		foreach(GameObject item in _viewList)
		{
			if(item.activeSelf == true)
			{	
				item.SetActive(false);
				viewTemp = item.GetComponent<csTabContentBase>();
				viewTemp.ViewClear();
			}
		}

		_viewList[(int)csNoticeType.Body].SetActive(true);
		_viewList[(int)csNoticeType.Body].GetComponent<csNoticeBody>().InitView(title, date, body);
	}
}
