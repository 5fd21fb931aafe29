using UnityEngine;

/// <summary>
/// Scene root for the board; all behaviour comes from csSceneBase.
/// </summary>
public class csBoard : csSceneBase {

	protected override void Awake () {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
}
