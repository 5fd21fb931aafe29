/*
 * Full-screen time-over effect for a mini-game. It plays a sound when shown, and OnComplete waits
 * one second before closing and raising evGameOver.
 */
using UnityEngine;

public class csTimeOver
	: csFullSCComponentBase
{
	public delegate void OnGameOver();
	public event OnGameOver evGameOver;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "MiniGame/TimeOver";
		
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if( ((Object)item) == null )
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -100f);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override	void	Start()
	{
		base.Start();

		// The sound plays as soon as the screen starts.
		string strSoundFile = "Sound/se40";
		GM.SoundManager.play(strSoundFile);
	}

	/// <summary>
	/// Delays the close by one second, so the screen stays up after OnComplete.
	/// </summary>
	void OnComplete()
	{
		Invoke("OnClose", 1f);
	}

	/// <summary>
	/// Closes before evGameOver subscribers, if any, run.
	/// </summary>
	void OnClose()
	{
		OnBack();

		if( evGameOver != null )
		{
			evGameOver();
		}
	}
}
