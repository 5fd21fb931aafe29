/*
 * Album tab content that passes Awake, Start, Init and ViewClear straight to csTabContentBase.
 */
using UnityEngine;

public class csAlbumContentBase : csTabContentBase 
{
	protected override void Awake() 
	{
		base.Awake();
	}

	protected override void Start() 
	{
		base.Start();
	}
	
	public override void Init() 
	{
		base.Init();
	}
	
	public override void ViewClear() 
	{
		base.ViewClear();
	}
}
