/*
 * Tab content for visits that adds no behavior; each override only forwards to the base class.
 */
using UnityEngine;

public class csMessageboardVisit : csMessageBoardContentBase {
	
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
}
