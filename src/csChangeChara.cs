/*
 * Opens the character selection prefab under MainPanel in change mode and sets MYROOM as the
 * previous state. With story-load swap data, the character from its CahrNo is preselected, but
 * that instance is not kept in _selectChar; without it, the new instance is stored there.
 */
using UnityEngine;

public class csChangeChara : csSceneBase
{
    private csLoginSelectChar _selectChar;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 何かデータが初期化されるまで処理を停止
    /// </summary>
    protected override void Start()
    {
        base.Start();

        if (GM.CheckSwapData<csLoadStorySwapData>() != null)
        {
            csLoadStorySwapData swapdata = GM.CheckSwapData<csLoadStorySwapData>();

            GameObject item = csLoginSelectChar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csLoginSelectChar selectChar = item.GetComponent<csLoginSelectChar>();
            selectChar.IsChangeMode = true;
            selectChar.SetChar(swapdata.CahrNo);
        }
        else
        {
            this._selectChar = csLoginSelectChar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csLoginSelectChar>();
            this._selectChar.IsChangeMode = true;
        }

        this.PrevState = csGameManager.SceneState.MYROOM;
    }

    void OnGUI()
    {
    }
}
