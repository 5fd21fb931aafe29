/*
 * Full-screen mini-game start effect. When OnChangeSprite is called, it waits one second, swaps
 * the background sprite to the configured name and plays the sprite's "Down" tween. OnComplete
 * then closes the screen and raises evStartGame so the caller can begin play.
 */
using System;
using UnityEngine;

public class csStartGame
	: csFullSCComponentBase
{
	public delegate void OnStartGame();
	public event OnStartGame evStartGame;

	[SerializeField] UISprite _spriteBG;
	[SerializeField] string _strSpriteName = string.Empty;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "MiniGame/StartGame";

		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if( ((UnityEngine.Object)item) == null )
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
	}

	void OnChangeSprite()
	{
		Debug.Log("OnChangeSprite");
		// OnChange runs one second later.
		Invoke("OnChange", 1f);	// ただの遅延呼び出し
	}

	void OnChange()
	{
		// MakePixelPerfect resizes the sprite to the new image's native size before the tween
		// plays.
		_spriteBG.spriteName = _strSpriteName;
		_spriteBG.MakePixelPerfect();

		iTweenEvent.GetEvent(_spriteBG.gameObject, "Down").Play();	// ふっとこちらに飛んでこさせる
	}

	/// <summary>
	/// Closes first, then notifies evStartGame subscribers, if any.
	/// </summary>
	void OnComplete()
	{
		OnBack();

		if( evStartGame != null )
		{
			evStartGame();
		}
	}
}
