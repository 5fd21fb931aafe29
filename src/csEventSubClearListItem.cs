/*
 * Shows one event's poster image as a table row. Init stores the EventData, and Start then loads
 * the image from `_eventData.ImgPoster` into the UITexture at `ObjList` slot 0. Init has to be
 * called before Unity runs Start: if `_eventData` is still null then, no image is loaded.
 */
using UnityEngine;




public class csEventSubClearListItem : csTableItemBase
{
    /// <summary>
    /// Values index into `ObjList`, so `texture_storyImage` (0) selects the first entry.
    /// </summary>
    enum kObjectType
    {
        texture_storyImage,
    }


	private EventData _eventData;
	
	public csEventSubClearListItem()
	{
	}
	
	protected override void Start()
	{
        base.Start();
		
		if(_eventData != null)
		{
			// `C.IsLoadResource` chooses between loading the texture directly and assigning it
			// here, or loading it from an asset bundle.
			if (C.IsLoadResource)
	        {
		        Texture texture = ResourcesLoadFromLocal.Load(_eventData.ImgPoster);
		        ObjList[(int)kObjectType.texture_storyImage].GetComponent<UITexture>().mainTexture = texture;
	        }
	        else
	        {
		        string strImgPath = csAssistFunc.ConvertAssetBundleImageToFilename(_eventData.ImgPoster);
		        string strImgPathDir = csAssistFunc.ConvertAssetBundleImageToPath(_eventData.ImgPoster);
		        // The added component does the asset bundle load from the documents path and is
		        // given the target UITexture, so it sets the texture itself rather than returning
		        // it here.
		        ResourcesLoadFromLocal cs = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
		        cs.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(strImgPathDir), strImgPath, ObjList[(int)kObjectType.texture_storyImage].GetComponent<UITexture>());
	        }
        }
    }

	public void Init(EventData data)
    {
		_eventData = data;
	}
	
	#region update

	protected override void Update()
    {
        base.Update();
		
    }

    #endregion
	#region override

	protected override void setChildNonActive()
	{
	
	}
	
	protected override void setChildOnActive()
	{
	
	}

    #endregion

	#region event

    protected override void OnClick()
    {
    }

	private void OnProlog()
	{
		Debug.Log ("OnProlog");
	}
	
	private void OnStory()
	{
		Debug.Log ("OnStory");
	}

    #endregion
	
	#region function
    #endregion
}
