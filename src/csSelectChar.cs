/*
 * Shows a full-screen character picker. Home returns to the previous scene, and picking a
 * character opens the login character info view under MainPanel with the chosen number, marked as
 * new.
 */
using UnityEngine;

public class csSelectChar : csFullSCComponentBase
{
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}


/* 	
*	button event
*/
	private void OnHome()
	{
		GM.MovePrevScene();
	}

	private void OnChar(string charNo)
	{
		GameObject characterInfo = csLoginCharInfo.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csLoginCharInfo loginCharInfo = characterInfo.GetComponent<csLoginCharInfo>();		
		loginCharInfo.setCharNo(charNo);		
		loginCharInfo.IsNew = true;
	}
}
