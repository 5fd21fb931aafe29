/*
 * A popup that displays one piece of text. The caller sets InfoStr after creating the popup from
 * the prefab, and Start copies it into the label.
 */
using UnityEngine;

public class csGachaScenarioInfo : csPopupComponentBase
{
	//	ObjectFile
	[SerializeField] private UILabel _labelInfo;

	private string _info;
	public string InfoStr{ 
		set{ _info = value;}
	}

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Gacha/GachaScenarioInfo";
		GameObject obj = Instantiate(Resources.Load(path),new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) 
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300);
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		// InfoStr must be set before Start runs, because this is the only place the label is
		// written. A null or empty value leaves the prefab's text in place.
		if(!string.IsNullOrEmpty(_info))
		{
			_labelInfo.text = _info;
		}
	}

	void OnDestroy()
	{
	}
}
