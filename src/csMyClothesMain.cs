/*
 * Passes Awake and Start on to csFullSCComponentBase; OnHelp opens help for the CLOSET menu type.
 */
using UnityEngine;

public class csMyClothesMain : csFullSCComponentBase 
{
	// Use this for initialization
	override protected void Awake () 
	{
		base.Awake();
	}
	
	override protected void Start () 
	{
		base.Start();
	}

	private void OnDestroy()
	{
	}

	private void OnHelp()
	{
		csHelp.showHelp( csHelp.MenuType.CLOSET );
	}

}
