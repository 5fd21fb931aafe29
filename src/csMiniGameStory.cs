using UnityEngine;

/// <summary>
/// The MiniGameStory scene, which csLoadStory opens once the StoryDatas hold the mini game's
/// MiniStoryInfo: the opening (MiniGame2GetStartScene, hearts only) offers the game choice and
/// moves to the game chosen; a finished game's result (MiniGame2EndGame, with its game kind) is
/// shown, and its replay offers the choice again. Like the other scenes after LoadStory, it
/// removes the loader and the data objects when it ends.
/// </summary>
public class csMiniGameStory : csSceneBase
{
	private GameObject objStoryDatas;
	private GameObject objLoadStoryManager;

	private MiniGameStoryInfo _info;

	protected override void Start()
	{
		base.Start();

		objStoryDatas = GameObject.Find("StoryDatas");
		objLoadStoryManager = GameObject.Find("LoadStoryManager");
		_info = objStoryDatas.GetComponent<csStoryDatas>().MiniStoryInfo;

		// Only a result carries the game kind it was played as.
		if (string.IsNullOrEmpty(_info.GameKind))
		{
			SelectGame();
		}
		else
		{
			ShowResult();
		}
	}

	void OnDestroy()
	{
		Destroy(objLoadStoryManager);
		Destroy(objStoryDatas);
	}

	private void SelectGame()
	{
		csMiniGameSelectGame select = csMiniGameSelectGame.getObjectFromPrefab(MAINPANEL).GetComponent<csMiniGameSelectGame>();
		select.Init(_info);
		select.evSelectTeaTime += delegate
		{
			GM.MoveSceneNoStack(csGameManager.SceneState.MINI_GAME_TEA_TIME, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0));
		};
		select.evSelectQuiz += delegate
		{
			GM.MoveSceneNoStack(csGameManager.SceneState.MINI_GAME_QUIZ, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0));
		};
		select.evClose += delegate
		{
			GM.MoveSceneHome();
		};
	}

	private void ShowResult()
	{
		csMiniGameResultPop result = csMiniGameResultPop.getObjectFromPrefab(MAINPANEL).GetComponent<csMiniGameResultPop>();
		result.Init(_info);
		result.evRestart += SelectGame;
	}
}
