/*
 * Shows a click-through sequence of text entries. getObjectFromPrefab spawns the prefab under a
 * parent at local Z -300. Init stores the entry list and shows entry 0. Each accepted click
 * advances index and redraws the label, character sprite and black overlay from that entry's
 * content, char and black keys. Clicks wait until the TypeEffect reports done, and a click on the
 * last entry destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class csTUMiniGame : csFullSCComponentBase
{

	#region enum

	public enum Type
	{
		None,
		TeaTime,
		Quiz,
	}

	#endregion

	#region SerializeField Fields

	[SerializeField]
	private UILabel _labelText;

	#endregion

	#region SerializeField Image Fields

	[SerializeField]
	private UISprite _spriteChar;

	[SerializeField]
	private UISprite _spriteBlack;

	#endregion

	#region GameObject Fields



	[SerializeField]
	private GameObject _objCircle;

	[SerializeField]
	private GameObject[] _objArrow;

	#endregion

	#region Fields

	private TypeEffect mTypeEffect;

	private int index;
	private Type type;

	private List<Dictionary<string, string>> arrayDic;
	private Dictionary<string, string> dic;

	#endregion

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Tutorial/TUMiniGame";

		GameObject item = Instantiate(Resources.Load(path),
									new Vector3(0, 0, 0),
									Quaternion.identity) as GameObject;

		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);

		// Sync Z
		csAssistFunc.LocalTransformSetZ(item.transform, -300);

		return item;
	}


	#region MonoBehaviour Callbacks

	void Start()
	{
		// Start reads dic through setText, so Init has to be called before Start runs, or dic is
		// still unset.
		mTypeEffect = gameObject.GetComponent<TypeEffect>();

		setText();
	}

	#endregion

	public void Init(Type type, List<Dictionary<string, string>> arrayDic)
	{
		this.type = type;
		this.arrayDic = arrayDic;
		setDatas();
		
	}

	private void setDatas()
	{
		setDic();
		setText();
		setImage();
	}

	private void setDic()
	{
		dic = arrayDic[index];
	}

	private void setText()
	{
		_labelText.text = dic["content"];
	}

	private void setImage()
	{
		_spriteChar.spriteName = dic["char"];
		// Only the exact string "1" shows the overlay; any other value hides it.
		_spriteBlack.gameObject.SetActive(dic["black"].Equals("1"));

		switch (type)
		{
			case Type.TeaTime:
				break;

			case Type.Quiz:
				break;
		}
	}

	/// <summary>
	/// Clicks are ignored until the typing effect reports done; a click after the last entry closes
	/// the intro.
	/// </summary>
	private void OnClick()
	{
		// 코루틴이 실행중이면 클릭 무시
		if (mTypeEffect.boolDon == false)
		{
			return;
		}

		// With three entries, index 2 gives 2 + 1 >= 3, so that click destroys the object instead
		// of advancing.
		if (index + 1 >= arrayDic.Count)
		{
			Destroy(gameObject);
			return;
		}

		// 다음 인덱스
		index++;
		setDatas();
	}
}
