using UnityEngine;

/// <summary>
/// What a scene is given when it is entered: the scene to go back to, how to start this scene
/// (SceneInitType) and how to start the previous scene again on the way back (ScenePrevInitType).
/// The game manager keeps these on its scene stack; scenes with more to pass derive from it.
/// </summary>
public class csSceneSwapData
{
	private csGameManager.SceneState _prevScene = csGameManager.SceneState.NONE;
	private byte _sceneInitType;
	private byte _scenePrevInitType;
	private csSceneSwapData _prevInitSwapData;

	public csSceneSwapData()
	{
	}

	public csSceneSwapData(csGameManager.SceneState prev)
	{
		_prevScene = prev;
	}

	public csSceneSwapData(csGameManager.SceneState prev, byte initType)
	{
		_prevScene = prev;
		_sceneInitType = initType;
	}

	public csSceneSwapData(csGameManager.SceneState prev, byte initType, byte prevInitType)
	{
		_prevScene = prev;
		_sceneInitType = initType;
		_scenePrevInitType = prevInitType;
	}

	public csGameManager.SceneState PrevScene
	{
		get { return _prevScene; }
		set { _prevScene = value; }
	}

	public byte SceneInitType
	{
		get { return _sceneInitType; }
		set { _sceneInitType = value; }
	}

	public byte ScenePrevInitType
	{
		get { return _scenePrevInitType; }
		set { _scenePrevInitType = value; }
	}

	/// <summary>
	/// When set, going back enters the previous scene with this data instead (its PrevScene is
	/// replaced by this entry's).
	/// </summary>
	public csSceneSwapData PrevInitSwapData
	{
		get { return _prevInitSwapData; }
		set { _prevInitSwapData = value; }
	}

	/// <summary>
	/// Used on the way back: the previous scene is started with the init type it was left with.
	/// </summary>
	public void OverWriteInitTypeFromPrevInitType()
	{
		_sceneInitType = _scenePrevInitType;
	}
}
