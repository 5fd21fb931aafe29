/*
 * Bonus mini-game menu screen. Init stores the bonus info, and Start creates a csMiniGameBonusHelp
 * popup under MainPanel and hands it the ring, heart and bomb scores, so Init must run before
 * Start. OnStartGame raises evStartGame for any subscriber and then closes the menu with OnBack.
 */
using UnityEngine;

public class csMiniGameBonusMenu : csFullSCComponentBase
{
	public delegate void StartGame();

	private MiniGameBonusInfo		_info;
	
	public event StartGame evStartGame;
	
	/// <summary>
	/// Instantiates MiniGame/MiniGameBonusMenu under parent at unit scale and local z -100.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + @"MiniGame/MiniGameBonusMenu";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		item.transform.parent = parent.transform;
	     
		item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(item.transform, -100.0f);
		
		return item;
	}
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void Start ()
	{
		base.Start ();

		GameObject miniHelp = csMiniGameBonusHelp.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		csMiniGameBonusHelp miniMenu = miniHelp.GetComponent<csMiniGameBonusHelp>();

		miniMenu.Init(_info.ScoreRing, _info.ScoreHeart, _info.ScoreBomb);
	}


	public void Init(MiniGameBonusInfo info)
	{
		_info = info;
	}

	void OnDestroy()
	{

	}
	
	void OnStartGame()
	{
		if (evStartGame != null)
			evStartGame();

		OnBack();
	}

	private void evGoHome(string key)
	{
		GM.MoveSceneHome();
	}
}
