/*
 * Shows the login bonus popup: a row of slots, each filled with an item icon, name, count and day
 * title, and a stamp prefab on every slot up to the login count. Init must run before Start, since
 * Start fills the slots from the stored list and then places the stamps. OnOK raises evComplete
 * and closes the popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class csLoginBonus : csPopupComponentBase
{
    // ==============================================
    // const.
    // ==============================================
    private const string TAG_GETBONUS = "TAG_GETBONUS";

    // ==============================================
    // button.
    // ==============================================
    // OK
    // none.

    // スロット
    [SerializeField]
    private GameObject[] _items;

    // アイテムリスト
    private List<LoginItemInfo> _item_lists;

    // ログインの日数
    private int nlogin_cnt;

    // 呼び出し元へこの情報を渡すためのイベント
    public event CompleteLoginBonus evComplete;

    public class LoginItemInfo
    {
        public LoginItemInfo() { }

        private string _item_id = String.Empty;

        public string ItemID
        {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        private Int32 _count;

        public Int32 Count
        {
            get { return this._count; }
            set { this._count = value; }
        }
    }

    /// <summary>
    /// ログインした回数を取得
    /// </summary>
    public Int32 LoginCnt
    {
        get
        {
            return this.nlogin_cnt;
        }
    }

    /// <summary>
    /// 指定オブジェクトにPrefabを読み込んで作成して、親オブジェクトにAdd、その参照を返します。
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        // Callers must still call Init on the returned object's csLoginBonus component before its
        // Start runs.
        String pathPrefab = C.getPrefabPath() + "TopPage/LoginBonus";

        GameObject item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(pathPrefab), new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as GameObject;
        if (item == null)
        {
            UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);
        return item;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Start()
    {
        base.Start();
        SetItems();

        this.UpdateGetBonusItems(this.nlogin_cnt);
    }

    public void Init(String login_bonus_login_cnt, List<LoginItemInfo> lists)
    {
        this._item_lists = lists;
        // A count that does not parse leaves nlogin_cnt at 0, which UpdateGetBonusItems later
        // raises to one stamp.
        Int32.TryParse(login_bonus_login_cnt, out this.nlogin_cnt);
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    private void OnOK()
    {
        // デリゲートの実行
        if (this.evComplete != null)
        {
            // Listeners run before OnBack closes the popup.
            this.evComplete();
        }
        this.OnBack();
    }

    private void SetItems()
    {
        // _items needs at least as many slots as the list has entries; slot i shows list entry i.
        for (int i = 0; i < this._item_lists.Count; i++)
        {
            if (C.IsLoadResource)
            {
                Texture t = ResourcesLoadFromLocal.Load("Item/" + this._item_lists[i].ItemID) as Texture;
                if (this._items[i] != null)
                {
                    this._items[i].GetComponentInChildren<UITexture>().mainTexture = t;
                }
            }
            else
            {
                // Without local resources, each item adds its own ResourcesLoadFromLocal
                // component, which loads the icon from the asset bundle into that slot's texture.
                ResourcesLoadFromLocal newClass = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                newClass.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), _item_lists[i].ItemID, _items[i].GetComponentInChildren<UITexture>());
            }

            UILabel[] labels = this._items[i].GetComponentsInChildren<UILabel>();
            foreach (UILabel lab in labels)
            {
                // Child labels are matched by object name; labels with other names are left
                // unchanged.
                switch (lab.name)
                {
                    case "Name":
                        csItemInfo info = csGameManager.GetItemInfo(this._item_lists[i].ItemID);
                        if (info != null)
                        {
                            lab.text = info.Name;
                        }
                        else
                        {
                            lab.text = String.Empty;
                        }
                        break;

                    // 数量
                    case "Count":
                        lab.text = csGameManager.GetString("E000040").Replace("@d", this._item_lists[i].Count.ToString());
                        break;

                    // タイトル
                    case "Title":
                        // Titles are numbered from 1, so the third slot (i = 2) gets 3 in place of
                        // @d.
                        lab.text = csGameManager.GetString("E000039").Replace("@d", (i + 1).ToString());
                        break;
                }
            }
        }
    }

    /// <summary>
    /// うさ耳を何個表示させるか
    /// </summary>
    private void UpdateGetBonusItems(Int32 cnt)
    {
        // The stamp count is clamped to the range 1 to 28, so a count of 30 stamps all 28 slots
        // and a count of 0 still stamps the first one. _items therefore needs 28 slots once the
        // count reaches that cap.
        if (cnt < 1)
        {
            cnt = 1;
        }
        if (28 < cnt)
        {
            cnt = 28;
        }

        for (int i = 0; i < cnt; i++)
        {
            // 判を生成
            GameObject slot = this._items[i];
            GameObject stamp = csGetStamp.getObjectFromPrefab(slot);

            // うさ耳判を放り投げる
            if (i == (cnt - 1))
            {
                stamp.GetComponent<csGetStamp>().StartAnimation(0.3f);
            }
        }
    }

    public delegate void CompleteLoginBonus();
}
