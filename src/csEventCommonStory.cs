using UnityEngine;

/// <summary>
/// Full-screen component that only runs the base setup.
/// </summary>
public class csEventCommonStory : csFullSCComponentBase
{
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}
}
