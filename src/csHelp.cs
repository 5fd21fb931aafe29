/*
 * Opens help panels under the object tagged MainPanel: showHelp with no argument and the scene's
 * Start create the top help panel, while showHelp with a MenuType opens a detail panel filled from
 * the help row whose index_id equals that type's integer value.
 */
using UnityEngine;
using System.Collections.Generic;

public class csHelp : csSceneBase {

	/// <summary>
	/// Values follow declaration order from None at 0, so Save is 2 and matches the help row whose
	/// index_id is 2; inserting or reordering members changes which rows match.
	/// </summary>
	public enum MenuType
	{
		None,
		Story_Composition,
		Save,
		Story_Save,
		LoveScope,
		Fashion_Type,
		Mission,
		Dokimeki_Event,
		FasionCheck,
		LoveTicket_Recovery,
        Beauty,
        Nice,

        Dia,
        Dokimeki,
        Gacha_Point,
        Talk_Point,
        HP,
        CLOSET,
        REMAKE,
        SNAP,
        INTERIA,
        MAILBOX,
        ITEM,
        FASHION_SHOP,
        GACHA,
        ALBUM,
        FRIEND,
        FANCLUB,
        MINIGAME,
        EVENT,
        BOARD,
        MESSAGE_BOARD,
        RANKING,
        INVITE_FRIEND,
        SECOND_STORY
	}

    public static void showHelp() {
        GameObject tempGameObject = csHelpTop.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"));
        csHelpTop script = tempGameObject.GetComponent<csHelpTop>();
        script.setPrevActionClose();
    }

    // 상세 메뉴얼을 보여줌. 
    public static void showHelp(csHelp.MenuType type) {
		csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        List<Dictionary<string, string>> helpLists = GM.StringManager.getHelpDicList();

        foreach (Dictionary<string, string> dic in helpLists) {
            // int.Parse throws on a non-numeric index_id; only the first matching row is shown,
            // and with no match no panel opens.
            int index_id = int.Parse(dic["index_id"]);
            if (index_id == (int)type) {
                GameObject 	tempGameObject   		  = csHelpManualDetail.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"));
                csHelpManualDetail script = tempGameObject.GetComponent<csHelpManualDetail>();
                script.Init(dic["detail_title"], dic["content"]);
                break;
            }
        }
    }


	// Use this for initialization
	protected override void Start ()
	{
		base.Start();

		csHelpTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}

	void OnGUI ()
	{

	}
}
