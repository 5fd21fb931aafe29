/*
 * Popup announcing an item received as a login bonus. Init stores the item id and must run before
 * Start. Start then loads the item's texture, directly or through an asset bundle, and fills the
 * message with the item's name. OnOK raises evComplete, reusing csLoginBonus's delegate type, and
 * closes the popup.
 */
using System;

using UnityEngine;

/// <summary>ログインボーナスによるアイテム取得ポップアップ
///
/// </summary>
public class csLoginBonusGetItem : csPopupComponentBase
{
    [SerializeField]
    private UITexture _textureItem;

    [SerializeField]
    private UILabel _labelMessage;

    private string _item_id;

    /// <summary>
    /// アイテムID
    /// </summary>
    public string ItemId
    {
        get { return this._item_id; }
    }

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        // Unlike csLoginBonus, the path is fixed under Prefabs rather than built from
        // C.getPrefabPath().
        String pathPrefab = "Prefabs/TopPage/LoginBonusGetItem";

        GameObject item = UnityEngine.Object.Instantiate(Resources.Load(pathPrefab), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);

        return item;
    }

    protected void Start()
    {
        base.Start();
        // 紹介絵の設定
        if (this._textureItem != null && !String.IsNullOrEmpty(this._item_id))
        {
            String objPath = "Item/" + this._item_id;

            if (C.IsLoadResource)
            {
                this._textureItem.mainTexture = ResourcesLoadFromLocal.Load(objPath);
            }
            else
            {
                // The path Item/<id> is split by csAssistFunc into a filename and a directory path
                // before the asset bundle image is loaded into _textureItem.
                String elementName = csAssistFunc.ConvertAssetBundleImageToFilename(objPath);
                String elementPath = csAssistFunc.ConvertAssetBundleImageToPath(objPath);

                ResourcesLoadFromLocal newClass = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                newClass.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(elementPath), elementName, this._textureItem);
            }
        }

        // 紹介テキスト対応
        if (this._labelMessage != null && !String.IsNullOrEmpty(this._item_id))
        {
            csItemInfo info = GM.StringManager.getItem(this._item_id);
            UnityEngine.Debug.Log("item = " + info.Name);

            // @s1 in the localized template is replaced with the item's name from the string
            // manager.
            this._labelMessage.text = csGameManager.GetString("ETC000024").Replace("@s1", info.Name);
        }
    }

    /// <summary>初期化
    /// </summary>
    public void Init(string item_id)
    {
        this._item_id = item_id;
    }

    public event csLoginBonus.CompleteLoginBonus evComplete;

    /// <summary>OKボタン
    ///
    /// </summary>
    public void OnOK()
    {
        if (this.evComplete != null)
        {
            this.evComplete();
        }

        this.OnBack();
    }
}
