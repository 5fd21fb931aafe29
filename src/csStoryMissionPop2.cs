/*
 * Two-button mission popup. Init sets the talk or dia type, and Start uses it to pick the first
 * button's text. The second button's text is fixed. Each button closes the popup through OnBack
 * before raising its own event.
 */
using UnityEngine;

public class csStoryMissionPop2
	: csPopupComponentBase
{
	public delegate void OnClick();
	public event OnClick evButton01;
	public event OnClick evButton02;
	[SerializeField]
	UILabel labelButton01;
	[SerializeField]
	UILabel labelButton02;

	public enum StoryMissionType2
	{
		TALK,
		DIA,
	}
	StoryMissionType2 _type;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "Mission/StoryMissionPop2";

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

	/// <summary>
	/// The first label depends on _type, which Init must set before Start; the second label is the
	/// same for both types.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// ボタンテキスト読み込み
		if( _type == StoryMissionType2.TALK )
		{
			labelButton01.text = csGameManager.GetString("SC00048");
		}
		else if( _type == StoryMissionType2.DIA )
		{
			labelButton01.text = csGameManager.GetString("SC00050");
		}
		labelButton02.text = csGameManager.GetString("SC00049");
	}

	public void Init(StoryMissionType2 type)
	{
		_type = type;
	}

	void OnClose()
	{
		OnBack();
	}

	/// <summary>
	/// Closes first, then raises evButton01 directly.
	/// </summary>
	void OnButton01()
	{
		OnBack();

		evButton01();
	}

	/// <summary>
	/// Closes first, then raises evButton02 directly.
	/// </summary>
	void OnButton02()
	{
		OnBack();
	
		evButton02();
	}
}
