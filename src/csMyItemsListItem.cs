/*
 * Table row with an object-slot enum. Its overrides are empty or only call the base class, so it
 * adds no behaviour of its own.
 */
using UnityEngine;

public class csMyItemsListItem : csTableItemBase
{
	enum kObjectType {
		button_collectionSheet,
		button_gacha,
		sprite_bg_btn,
		sprite_bg_frame,
		texture_storyImage
	};

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void setChildNonActive()
	{
	}

	protected override void setChildOnActive()
	{
	}

	protected override void OnClick()
	{
	}
}
