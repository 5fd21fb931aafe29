/*
 * Comment table row that holds three labels and raises evTouch with its row Index when clicked.
 */
using UnityEngine;

public class csCommentListItem : csTableItemBase 
{
	public delegate void CommentListItemTouch(int index);
	
	public event CommentListItemTouch evTouch;
	
	public UILabel labelComment = null;
	public UILabel labelName = null;
	public UILabel labelDate = null;
	
	void OnClicked()
	{
		evTouch(Index);
	}
}
