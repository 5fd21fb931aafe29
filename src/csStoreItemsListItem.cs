/*
 * Store list row built on csTableItemBase: Start and Update defer to the base class, while the
 * activation and click overrides replace base behaviour with empty bodies.
 */
using UnityEngine;
using DefineNamespaceCommon;

public class csStoreItemsListItem : csTableItemBase
{
	private enum kObjectType
	{
		button_collectionSheet = 0,
		button_gacha,
		sprite_bg_btn,
		sprite_bg_frame,
		texture_storyImage,
	};

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

	}
	
	// Update is called once per frame
	protected override void Update () {	
		base.Update();
	}
	
	protected override void setChildNonActive()
	{

	}

	protected override void setChildOnActive()
	{

	}

	protected override void OnClick () {

	}
}
