/*
 * A popup that offers two ways to read a scenario: buying a set item or using a love ticket.
 * getObjectFromPrefab instantiates it under a parent, and one of the Init overloads stores the
 * scenario identifiers. OnSet and OnTicket first call OnBack and then raise the matching events
 * with the stored values, so subscribers must be attached before either handler runs.
 */
using UnityEngine;

public class csEventSubReadType : csPopupComponentBase {

	#region event

	public delegate void BuySetItem(ScenarioType type, byte char_no, int position);
    public event BuySetItem evBuySetItem;

	/// <summary>
	/// Only `position` separates this from UseLoveTicket2. OnTicket raises both events whenever
	/// each has subscribers.
	/// </summary>
	public delegate void UseLoveTicket(byte char_no, int sce_id, int event_id, byte stage, byte scene, int position);
	public event UseLoveTicket evUseLoveTicket;

	public delegate void UseLoveTicket2(byte char_no, int sce_id, int event_id, byte stage, byte scene);
	public event UseLoveTicket2 evUseLoveTicket2;

    public delegate void UseLoveTicketInStory();
    #endregion

	#region function

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
        // The prefab is found under `C.getPrefabPath()` with the fixed suffix
        // "Event/EventSubReadType".
        string prefabPath = C.getPrefabPath() + "Event/EventSubReadType";
        GameObject item = GameObject.Instantiate(Resources.Load(prefabPath), 
                                                 new Vector3(0, 0, 0), 
                                                 Quaternion.identity) as GameObject;
        if (item == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

        item.transform.parent = parent.transform;

		// Scale and z are set after parenting, so they are relative to the parent: scale becomes
		// 0.1 and local z becomes -300.
		item.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
	}

	public void Init(ScenarioType type, EventEpisodeInfo info, byte char_no, string event_id)
	{
		_type = type;
		_char_no = char_no;
		// `int.Parse` throws a FormatException if `info.SceId` is not a decimal integer.
		_sce_id = int.Parse(info.SceId);
		_event_id = event_id;
		_stage = info.StageNo;
		// Stage comes from the episode info, but the scene always starts at 1.
		_scene = 1;
	}

	public void Init(ScenarioType type, EventCharInfo info, string event_id)
	{
		_type = type;
		_char_no = info.CharNo;
		_sce_id = info.SceId;
		_event_id = event_id;
		// With only character info given, both stage and scene start at 1.
		_stage = 1;
		_scene = 1;
	}

	public void Init(ScenarioType type, EventData event_data)
	{
		_type = type;
		_char_no = event_data.CharNo;
		_sce_id = event_data.SceId;
		_event_id = event_data.Id;
		_stage = event_data.StageNo;
		_scene = event_data.SceneNo;
	}

	public void Init(ScenarioType type, byte char_no, int sce_id, string event_id, byte stage, byte scene)
	{
		_type = type;
		_char_no = char_no;
		_sce_id = sce_id;
		_event_id = event_id;
		_stage = stage;
		_scene = scene;
	}

	/// <summary>
	/// Only this overload sets `_position`. The others leave its current value, which is 0 on a
	/// fresh component, and that value is passed to evBuySetItem and evUseLoveTicket.
	/// </summary>
	public void Init(ScenarioType type, byte char_no, int sce_id, string event_id, byte stage, byte scene, int position)
    {
		Init(type, char_no, sce_id, event_id, stage, scene);
        _position = position;
    }

	#endregion

	//-------------------------------------------------------------
	#region variable

	private byte _char_no;
	private byte _stage;
	private byte _scene;
	private int _sce_id;
	private string _event_id;
	private int _position;
	ScenarioType _type;

	#endregion

	//-------------------------------------------------------------
	#region event
	
	private void OnDestroy()
	{
	}

	private void OnSet()
	{
		OnBack();

		if(evBuySetItem != null)
            evBuySetItem(_type, _char_no, _position);
	}
	
	private void OnTicket()
	{
		OnBack();
		
		// `_event_id` is parsed on each raise. A non-numeric id throws here, after OnBack has
		// already run.
		if(evUseLoveTicket != null)
			evUseLoveTicket(_char_no, _sce_id, int.Parse(_event_id), _stage, _scene, _position);
		
		if(evUseLoveTicket2 != null)
			evUseLoveTicket2(_char_no, _sce_id, int.Parse(_event_id), _stage, _scene);
		
	}
	#endregion
}
