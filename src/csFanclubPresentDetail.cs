/*
 * Popup that shows the club's EventDetail text. The caller creates it with getObjectFromPrefab and
 * must call Init before Start runs.
 */
using UnityEngine;

public class csFanclubPresentDetail : csPopupComponentBase
{
    [SerializeField]
    UILabel _labelHelp;

    csFanclubInfo _info;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "FanClub/FanclubPresentDetail";

        GameObject obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (obj == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        obj.transform.parent = parent.transform;
        // Opens at scale 0.1 with local z -300.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);

        return obj;
    }
    #region
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Without Init the label keeps its prefab text.
        if (_info != null)
        {
            _labelHelp.text = _info.EventDetail;
        }
    }

    public void Init(csFanclubInfo info)
    {
        _info = info;
    }

    void OnDestroy()
    {

    }
    #endregion
}
