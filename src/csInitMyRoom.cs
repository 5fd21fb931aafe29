/*
 * Picks one of two room prefabs in Awake and instantiates it as MyRoom under the MainPanel object,
 * or, with no game manager singleton yet, moves to the manager-creation scene instead.
 */
using UnityEngine;
//csInitMyRoom.cs
public class csInitMyRoom : MonoBehaviour 
{ 
	[HideInInspector]
	private csGameManager _gm;
    public csGameManager GM
    {
        get { return _gm; }
    }

	void Awake()
	{
		_gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();

        if(_gm == null)
        {
            csGameManager.MoveToGameManagerCreateScene();
            return;
        }

        // Type에 따라 다른 오브젝트 프리팹 사용할수 있도록 처리
        string prefabPath = "";
        // Choice order matters: SceneInitType 1 selects the Love prefab, an empty StartMyRoom
        // tutorial result plus a non-empty PremiumGacha one also selects it, and the tutorial
        // check below overrides both.
        if (GM.SwapData.SceneInitType == 1)
            prefabPath = C.getPrefabPath() + "MyRoom/MyRoomLove";
        else
            prefabPath = C.getPrefabPath() + "MyRoom/MyRoom";

        string haveTutorial = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.StartMyRoom);
        if (!string.IsNullOrEmpty(haveTutorial))
        {
        }
        else
        {
            haveTutorial = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.PremiumGacha);
            if (!string.IsNullOrEmpty(haveTutorial))
                prefabPath = C.getPrefabPath() + "MyRoom/MyRoomLove";
        }

        // Example: SceneInitType 1 with a MoveDate tutorial value of 1 still loads the plain
        // MyRoom prefab.
        if (GM.CheckTutorial(csGameManager.eTutorialType.MoveDate) < 2 || GM.CheckTutorial(csGameManager.eTutorialType.MoveStory) < 2)
        {
            prefabPath = C.getPrefabPath() + "MyRoom/MyRoom";     
        }

        GameObject     item_t  = Instantiate(Resources.Load(prefabPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        item_t.name = "MyRoom";
        
        if(item_t == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        
        item_t.transform.parent     = GameObject.FindGameObjectWithTag("MainPanel").transform;
        // Assigning transform.parent keeps world scale by changing local scale, so this resets it
        // to match the panel.
        item_t.transform.localScale = new Vector3(1, 1, 1);
    }
    

	void Start () 
	{
	}
    

	void Update () 
	{

	}
}
