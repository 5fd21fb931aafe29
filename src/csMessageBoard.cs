/*
 * Shows a tabbed message board popup for one user's board. The static factory loads the prefab
 * under a parent. Init passes the board owner's id to the first tab's content. Each tab change
 * then gives the chosen tab's content a message type and the same id, so every tab reads the id
 * stored by Init.
 */
using UnityEngine;

public class csMessageBoard : csPopupComponentBase {
	
	[SerializeField] private csTabControllerA _tab;
	
	private string _user_id = string.Empty;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string preb_name = C.getPrefabPath() + "MyRoom/MessageBoard";
		GameObject converSceneItem = Instantiate(Resources.Load(preb_name), new Vector3( 0f, 0f, 0f ), Quaternion.identity) as GameObject;
	    if(converSceneItem == null)
	    {    
	        Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
	    }
		
	    converSceneItem.transform.parent = parent.transform;
	    // The popup is scaled to a tenth in x and y and pushed to local z -300, in front of the
	    // parent's other children.
	    converSceneItem.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
	    csAssistFunc.LocalTransformSetZ(converSceneItem.transform,-300f);
		
	    return converSceneItem;
	}
	
	protected override void Start () {
		base.Start();
		
		// The handler is attached in Start, so tab changes made before Start runs are not
		// forwarded to the contents.
		_tab.evTabChange += evTabChange;
	}
	
	/// <summary>
	/// Inits the component.
	/// </summary>
	/// <param name='user_id'>
	/// User identifier.
	/// </param>
	public void Init(string user_id)
	{
		_user_id = user_id;
		
		// Only tab 0 gets the id here. Other tabs receive it when evTabChange fires for them.
		_tab.getContents()[0].GetComponent<csMessageBoardContentBase>().setUserId(_user_id);
	}
	
	private void evTabChange(int index)
	{
		csMessageBoardContentBase content = 
			_tab.getContents()[index].GetComponent<csMessageBoardContentBase>();
		
		// Tab index maps to message type: tab 0 gives 1 (Visit), tab 1 gives 0 (User), and any
		// other index keeps 0.
		int type = 0;
		switch(index)
		{
		case 0: type = 1; break;
		case 1: type = 0; break;
		}
		
		content.setType((csMessageBoardContentBase.eMessageType)type);
		content.setUserId(_user_id);
	}
}
