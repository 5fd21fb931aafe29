/*
 * Tab content for writing messages. It adds a comment input whose OnSubmit checks the length
 * before posting through the base's sendComment; the overrides only forward to the base.
 */
using UnityEngine;

public class csMessageboardMessage : csMessageBoardContentBase {

	[SerializeField] private UIInput _inputComment;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override void Start ()
	{
		base.Start();
	}
	
	public override void Init ()
	{
		base.Init ();
	}
	
	public override void ViewClear ()
	{
		base.ViewClear ();
	}
	
	#region Event
	
	private void OnSubmit()
	{
		string comment = _inputComment.text;
		
		// Accepts 1 to kMAX_COMMENT_LEN (50) characters. Empty or longer text shows a popup
		// instead.
		if(comment.Length <= 0 || comment.Length > kMAX_COMMENT_LEN)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK,string.Empty,csGameManager.GetString("A000004"));
		}
		else
		{
			sendComment(_inputComment.text);
		}
		// The input is emptied whether or not the comment was sent.
		_inputComment.text = string.Empty;
	}

	#endregion
}
