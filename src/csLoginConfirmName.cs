/*
 * Confirmation popup for a first and last name. InitWithName stores the two names, and Start shows
 * them last name first under a help text. OnCreate closes the popup and raises evNameSendAction
 * with the names. evPopOk reacts to a popup key "L" by closing the popup and loading the prologue
 * story scene without pushing it on the scene stack.
 */
using System;
using UnityEngine;

public class csLoginConfirmName : csPopupComponentBase
{
	public delegate void NameSendAction(string firstname, string lastname);

	private const byte kMAXFIRSTNAME = 4;

	private const byte kMAXLASTNAME = 4;

	private const string POPKEY_LOGINCOMP = "L";

	[SerializeField]
	private UILabel _labelFullName;

	[SerializeField]
	private UILabel _labelHelp;

	/// <summary>
	/// Null until a handler is added; handlers are combined and removed through evNameSendAction.
	/// </summary>
	private csLoginConfirmName.NameSendAction NameSendEvent;

	private string _firstName = string.Empty;

	private string _lastName = string.Empty;

	public event csLoginConfirmName.NameSendAction evNameSendAction
	{
		add
		{
			this.NameSendEvent = (csLoginConfirmName.NameSendAction)Delegate.Combine(this.NameSendEvent, value);
		}
		remove
		{
			this.NameSendEvent = (csLoginConfirmName.NameSendAction)Delegate.Remove(this.NameSendEvent, value);
		}
	}

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string text = C.getPrefabPath() + "Login/LoginConfirmName";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(text), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (gameObject == null)
		{
			UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		gameObject.transform.parent = parent.transform;
		// Unlike the other login popups here, this one keeps a scale of 1 on every axis.
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(gameObject.transform, -300f);
		return gameObject;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		this._labelHelp.text = csGameManager.GetString("@korede yorosiidesuka");
		// With first name "A" and last name "B", the label reads "B A".
		this._labelFullName.text = this._lastName + " " + this._firstName;
	}

	public void InitWithName(string firstName, string lastName)
	{
		this._firstName = firstName;
		this._lastName = lastName;
	}

	private void OnDestroy()
	{
	}

	private void close()
	{
		// Destroys the object directly instead of going through OnBack.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnGUI()
	{
	}

	private void OnCreate()
	{
		this.OnBack();
		if (this.NameSendEvent != null)
		{
			// Arguments go first name first, matching the delegate, even though the label shows
			// the last name first.
			this.NameSendEvent(this._firstName, this._lastName);
		}
	}

	private void evPopOk(string key)
	{
		if (key.Equals("L"))
		{
			this.OnBack();
			// The story load starts from scene state NONE with both init types set to zero, and
			// MoveSceneNoStack leaves no stack entry to return to.
			csLoadStorySwapData csLoadStorySwapData = new csLoadStorySwapData(csGameManager.SceneState.NONE, StoryType.PROLOG);
			csLoadStorySwapData.SceneInitType = 0;
			csLoadStorySwapData.ScenePrevInitType = 0;
			this.GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, csLoadStorySwapData);
		}
	}
}
