/*
 * Table row for one steal image whose thumbnail is downloaded in Start into the single ObjList
 * entry. The download finishes in finishedDownloadImage, which sets or clears that texture.
 * OnClick is empty, so this class itself never raises evTouch.
 */
using UnityEngine;

public class csStealListItem : csTableItemBase 
{	
	/// <summary>
	/// TEXTURE is ordinal 0, so the thumbnail widget must be the first ObjList entry.
	/// </summary>
	enum kObjectType
	{
		TEXTURE,
	}
	
    public csAlbumStealInfo 			StealInfo   = null;
	
	public delegate void 		StealListItemTouch(int index);
	public event StealListItemTouch evTouch;
	
    protected override void Start() 
    {
        base.Start();
       	
		if(StealInfo != null)
		{
			var objTex = ObjList[((int)kObjectType.TEXTURE)];
			// Texture size comes from the widget's localScale truncated to int, and
			// finishedDownloadImage on this gameObject receives the result.
			_downloadManager.addDownloadTexture(StealInfo.Thumbnail, csAssistFunc.ConvertUrlImageToFilename(StealInfo.Thumbnail), (int)(objTex.transform.localScale.x), (int)(objTex.transform.localScale.y), gameObject, "finishedDownloadImage");
		}
    }
	
	protected override void Update () 
    {
		base.Update();
	}
	
	protected override void setChildNonActive() 
	{

	}
	protected override void setChildOnActive() 
	{

	}  
	
	void OnClick()
	{
	}
	
	/// <summary>
	/// Only even indexes return StealInfo; odd indexes, or a null StealInfo, get a new all-empty
	/// csAlbumStealInfo.
	/// </summary>
	public csAlbumStealInfo stealInfo(int index)
	{
		if(index % 2 == 0) 
	    {
	    	if (StealInfo != null) return StealInfo;
	    }
		
		return new csAlbumStealInfo(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// A null texture clears the widget rather than leaving a previous image in place.
	/// </summary>
	void finishedDownloadImage(csDownloadObject downloadObj)
	{
		if (downloadObj.texture == null)
		{
			ObjList[((int)kObjectType.TEXTURE)].GetComponent<UITexture>().mainTexture = null;
			return;
		}
		
		ObjList[((int)kObjectType.TEXTURE)].GetComponent<UITexture>().mainTexture = (Texture)downloadObj.texture;
	}
}
