/*
 * Shows a popup with an OK button. Pressing OK closes the popup through OnBack and then invokes
 * every handler subscribed to evOk.
 */
using UnityEngine;

/// <summary>
/// 이벤트 외전에서 에피를 이미 클리어했을때 미션 처리후 표현했을 때 보여줄 팝업
/// </summary>
public class csEventSubStoryEpisodeClear : csPopupComponentBase
{
	public delegate void OnClickButton();
	OnClickButton _onClickOk;
	public event OnClickButton evOk
	{
		add
		{
			_onClickOk += value;
		}
		remove
		{
			_onClickOk -= value;
		}
	}

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = C.getPrefabPath() + "Event/EventSubStoryEpisodeClear";
		GameObject obj = Instantiate(Resources.Load(prefabPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) { Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null"); }
		obj.transform.parent		= parent.transform;
		// Starts at scale 0.1 and local Z -300, unlike the event screen prefab.
		obj.transform.localScale	= new Vector3(0.1f, 0.1f, 0.1f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// 확인 버튼 클릭시 이벤트
	/// </summary>
	private void OnOk()
	{
		OnBack();
		// Without any subscribers, OK only closes the popup.
		if(_onClickOk != null)
		{
			_onClickOk();
		}
	}
}
