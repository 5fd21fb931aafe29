/*
 * Tab content base that adds a serialized csFriend reference for friend tabs. Each override only
 * forwards to csTabContentBase.
 */
using UnityEngine;
using System.Collections.Generic;

public class csFriendContentBase : csTabContentBase {
	[SerializeField] protected csFriend _friend ;

	protected override void Awake() {
		base.Awake ();
	}
	
	protected override void Start () {
		base.Start ();
	}
	
	public override void Init()
	{
		base.Init ();
	}
	
	public override void Add()
	{
		base.Add ();
	}
	
	public override void Add<T>(List<T> items)
	{
		base.Add<T> (items);
	}
	
	public override void ViewClear()
	{
		base.ViewClear ();
	}	
}
