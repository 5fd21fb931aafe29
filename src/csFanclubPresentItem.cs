/*
 * Popup that shows a reward item's id and image. The caller creates it with getObjectFromPrefab
 * and calls Init, because Start reads _info for both.
 */
using UnityEngine;

public class csFanclubPresentItem : csPopupComponentBase
{
    [SerializeField]
    UILabel _labelHelp;

    [SerializeField]
    UITexture _textureItem;

    csFanclubInfo _info;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "FanClub/FanclubPresentItem";

        GameObject obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (obj == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        obj.transform.parent = parent.transform;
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
        if (_info != null)
        {
            // The label shows the raw RewardItemId.
            _labelHelp.text = _info.RewardItemId;
        }

        // The image code reads _info without a null check, so Init is required. C.IsLoadResource
        // chooses a direct ResourcesLoadFromLocal.Load; otherwise a ResourcesLoadFromLocal
        // component is added to load the image from an asset bundle in the documents path.
        if (C.IsLoadResource)
        {
            _textureItem.mainTexture = ResourcesLoadFromLocal.Load("AvatarItem/" + _info.RewardItemId);
        }
        else
        {
            ResourcesLoadFromLocal script = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
            script.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/" + _info.RewardItemId), _info.RewardItemId, _textureItem);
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
