/*
 * Fills an info row for one avatar item with a chibi sprite and a text label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class csStoreItemInfo : MonoBehaviour
{
    [SerializeField] UISprite _spriteChibi;
    [SerializeField] UILabel _labelInfo;

    [SerializeField] string[] _chibiName = { string.Empty, string.Empty };
    //---------------------------------------------

    void Start()
    {
    }

    void Update()
    {
    }

    public void setAvatarInfo(csListAvatarInfo info )
    {
        // Random.Range with int bounds excludes the maximum, so index 0 or 1 is picked.
        _spriteChibi.spriteName = _chibiName[Random.Range(0, 2)];

        Dictionary<string, string> dic = csGameManager.GetAvatarInfoDic( info.ItemId );
        // The label shows the item's name from its info dictionary, followed by a localized string
        // whose @d1 is replaced with the ability value.
        _labelInfo.text = dic["name"] + csGameManager.GetString("F000008").Replace("@d1", info.Ability.ToString());
    }
}
