/*
 * Shows one collection slot. Init loads the item's image into the texture and shows objSprite only
 * when the item is owned. The image is loaded directly when C.IsLoadResource is set, and otherwise
 * from an asset bundle through an added ResourcesLoadFromLocal component.
 */
using UnityEngine;

public class csCollectionItem : MonoBehaviour {

	[SerializeField]
	private UITexture texture;

	[SerializeField]
	private GameObject objSprite;

	private bool _isHave;
	
	/// <summary>
	/// Until Init runs, _isHave is false, so the sprite starts hidden.
	/// </summary>
	public void Start()
	{
		objSprite.SetActive(_isHave);
	}
	
	public void Init(string Item_id, bool isHave)
	{
		Debug.Log("HaveHaveHaveHaveHaveHaveHave Item_id = " + Item_id + ", isHave = " + (isHave==false?"F":"T"));
		
		if(C.IsLoadResource)
		{
			texture.mainTexture = ResourcesLoadFromLocal.Load("AvatarItem/" + Item_id);
		}
		else
		{
			ResourcesLoadFromLocal loadLocalRes = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
			loadLocalRes.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"),Item_id,texture);
		}
		
		_isHave = isHave;
		objSprite.SetActive(_isHave);
	}
}
