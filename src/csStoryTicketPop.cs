/*
 * Ticket notice popup with a single OK button. OnOk closes it through OnBack and then raises evOk,
 * which needs a subscriber. Start caches the scene's csStory component.
 */
using UnityEngine;

public class csStoryTicketPop : csPopupComponentBase
{
    public delegate void OnClick();
    public event OnClick evOk;

    private csStory story;

    /// <summary>
    /// Loads and parents the prefab, scales it to 0.1 and sets local z to -300.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Story/StoryTicketPop";

		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(prefab == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		prefab.transform.parent = parent.transform;
		prefab.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(prefab.transform, -300);

		return prefab;
	}

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        story = GameObject.Find("Story").GetComponent<csStory>();
    }

    void OnOk()
    {
        OnBack();
        evOk();
    }
	
}
