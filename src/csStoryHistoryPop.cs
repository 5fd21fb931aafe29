/*
 * Shows a scrollable backlog of past story lines in a popup. One of three ShowHistory overloads
 * sends a request whose parameters select prologue, event or scenario history up to max_idx, with
 * ReceiveData as the callback. ReceiveData parses the response's res_data.scenarios entries into
 * arrayDatas, replacing the earlier list. SetText then rebuilds the label from that list, and
 * MoveToBottom scrolls the panel to its end. The csStory reference is looked up once and reused by
 * later requests, and OnDestroy removes the label component that SetText adds.
 */
using UnityEngine;
using System.Collections.Generic;

public class csStoryHistoryPop : csPopupComponentBase
{
    /// <summary>
    /// One parsed history entry whose fields mirror the keys read from each scenarios element;
    /// SetText uses only Kind, Name, Content and SpeakUser.
    /// </summary>
    private class HistoryData
    {
        int _idx;
        string _kind;
        byte _stage_no;
        byte _scene_no;
        byte _route;
        byte _work;
        string _name;
        string _content;
        byte _speak_user;

        public int Idx
        {
            get { return _idx; }
            set { _idx = value; }
        }
        public string Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }
        public byte Stage_no
        {
            get { return _stage_no; }
            set { _stage_no = value; }
        }
        public byte Scene_no
        {
            get { return _scene_no; }
            set { _scene_no = value; }
        }
        public byte Route
        {
            get { return _route; }
            set { _route = value; }
        }
        public byte Work
        {
            get { return _work; }
            set { _work = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        public byte SpeakUser
        {
            get { return _speak_user; }
            set { _speak_user = value; }
        }
    }
	[SerializeField] private UILabel labelText;

    public delegate void OnClick();
    /// <summary>
    /// Raised by OnClose after OnBack, and only when a handler is subscribed.
    /// </summary>
    public event OnClick evClose;

    /// <summary>
    /// Found by the first ShowHistory call through a GameObject named "Story" and kept for later
    /// requests.
    /// </summary>
    private csStory story;

    /// <summary>
    /// Cleared and refilled on each history response, so it holds only the latest response's
    /// entries.
    /// </summary>
    private List<HistoryData> arrayDatas = new List<HistoryData>();
	/// <summary>
	/// Loads the popup prefab from Resources, places it at the origin under parent, scales x and y
	/// to 0.1 and sets local z to -450.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Story/StoryHistoryPop";

		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(prefab == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		prefab.transform.parent = parent.transform;
		prefab.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(prefab.transform, -450);

		return prefab;
	}

    protected override void Start()
    {
        base.Start();
    }

    void OnClose()
	{
        OnBack();

        if (evClose != null)
        {
            evClose();
        }
	}

    /// <summary>
    /// Requests prologue history with only the stage and the highest index to include.
    /// </summary>
    public void ShowHistory(byte stage, int idx)
    {
        string[] param = {
            "stage_no", stage.ToString(),
            "max_idx", idx.ToString()
        };

        if(story == null)
        {
            story = GameObject.Find("Story").GetComponent<csStory>();
        }

        // Nothing is shown here; the text appears only when ReceiveData gets the response.
        story.GM.NetManager.SendPacket(param, csNetManager.Url_Type.ScenarioGetPrologueHistory, gameObject, ReceiveData);
    }

    /// <summary>
    /// Requests event history; the event and scene ids are passed through as given.
    /// </summary>
    public void ShowHistory(string evt_id, string sce_id, byte stage, byte scene, int idx)
    {
        string[] param = {
            "evt_id", evt_id,
            "sce_id", sce_id,
            "stage_no", stage.ToString(),
            "scene_no", scene.ToString(),
            "max_idx", idx.ToString()
        };

        if(story == null)
        {
            story = GameObject.Find("Story").GetComponent<csStory>();
        }

        story.GM.NetManager.SendPacket(param, csNetManager.Url_Type.EventGetHistory, gameObject, ReceiveData);
    }

    /// <summary>
    /// Requests scenario history keyed by character, stage, scene, route and work.
    /// </summary>
    public void ShowHistory(byte char_no, byte stage, byte scene, byte route, byte work, int idx)
    {
        string[] param = {
            "char_no", char_no.ToString(),
            "stage_no", stage.ToString(),
            "scene_no", scene.ToString(),
            "route", route.ToString(),
            "work", work.ToString(),
            "max_idx", idx.ToString()
        };

        if(story == null)
        {
            story = GameObject.Find("Story").GetComponent<csStory>();
        }

        story.GM.NetManager.SendPacket(param, csNetManager.Url_Type.ScenarioGetHistory, gameObject, ReceiveData);
    }

    void SetText()
    {
        // Assigning rather than appending drops any earlier text, so a second response replaces
        // the backlog instead of adding to it.
        labelText.text = "\n";

        foreach(HistoryData data in arrayDatas)
        {
            // Kind "S" entries are printed as bracketed content with no name line; every other
            // kind prints an optional name line and then the content.
            if(data.Kind.Equals("S"))
            {
                labelText.text += "[" + data.Content + "]\n\n";
            }
            else
            {
                if(!string.IsNullOrEmpty(data.Name))
                {
                    // SpeakUser 1, 2 and 0 each get their own NGUI color tag closed by [-]; any
                    // other value skips the name line but still prints the content.
                    if(data.SpeakUser == 1)
                    {
                        labelText.text += "[FDA1E3]" + data.Name + "[-]\n";
                    }
                    else if(data.SpeakUser == 2)
                    {
                        labelText.text += "[B0ECF9]" + data.Name + "[-]\n";
                    }
                    else if(data.SpeakUser == 0)
                    {
                        labelText.text += "[FED56D]" + data.Name + "[-]\n";
                    }
                }
                labelText.text += data.Content + "\n\n";
            }
        }
        // Added once the text is final; OnDestroy removes it again.
        labelText.gameObject.AddComponent<csFixLabelHeight>();

        MoveToBottom();
    }

    public void MoveToBottom()
    {
        UIDraggablePanel d = gameObject.GetComponentInChildren<UIDraggablePanel>();
        // With (0, 1), ResetPosition keeps x at the start and puts y at the far end of the
        // content.
        d.relativePositionOnReset = new Vector2(0, 1);
        d.ResetPosition();
    }

    /// <summary>
    /// Returns false only for a null or empty reply; Error and unknown types return true and leave
    /// the display unchanged.
    /// </summary>
    bool ReceiveData (csNetManager.Url_Type type, string jsonStr)
    {
        if(jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        switch(type)
        {
        case csNetManager.Url_Type.Error:
            break;

        case csNetManager.Url_Type.ScenarioGetHistory:
        case csNetManager.Url_Type.ScenarioGetPrologueHistory:
        case csNetManager.Url_Type.EventGetHistory:
            JSONObject jso = new JSONObject(jsonStr);

            // The count field, not the array length, decides how many entries are read; for
            // example cnt 3 reads scenarios[0] through scenarios[2].
            int cnt = jsoUtil.jsoIntRead(jso, "res_data", "scenario_cnt");
            Debug.Log("cnt" + cnt);

            // Cleared only after a non-empty reply of a history type, so an Error reply keeps the
            // previous list.
            arrayDatas.Clear();

            for (int i = 0; i < cnt; i++)
            {
                HistoryData data = new HistoryData();

                data.Idx = jsoUtil.jsoIntRead(jso, "res_data", "scenarios", i, "idx");
                data.Kind = jsoUtil.jsoStringRead(jso, "res_data", "scenarios", i, "kind");
                data.Stage_no = jsoUtil.jsoByteRead(jso, "res_data", "scenarios", i, "stage_no");
                data.Scene_no = jsoUtil.jsoByteRead(jso, "res_data", "scenarios", i, "scene_no");
                data.Route = jsoUtil.jsoByteRead(jso, "res_data", "scenarios", i, "route");
                data.Work = jsoUtil.jsoByteRead(jso, "res_data", "scenarios", i, "work");
                data.Name = jsoUtil.jsoStringRead(jso, "res_data", "scenarios", i, "name");
                data.Content = jsoUtil.jsoStringRead(jso, "res_data", "scenarios", i, "content");
                data.SpeakUser = jsoUtil.jsoByteRead(jso, "res_data", "scenarios", i, "speak_user");

                arrayDatas.Add(data);
            }
            SetText();
            break;

        default:
            break;
        }
		
		return true;
    }

    void OnDestroy()
    {
        Destroy(labelText.gameObject.GetComponent<csFixLabelHeight>());
    }
}
