/*
 * Table row that shows up to three fashion entries side by side, each with a comment count, a date
 * and a downloaded thumbnail. Start fills the widgets for each assigned info and queues a
 * thumbnail download that calls back into one of three finishedDownloadImage methods. For the
 * second and third slots, an empty slot has its widgets destroyed. Child clicks arrive at
 * OnClicked with a slot position and are raised as a flattened index, Index * 3 + slot, which
 * fashionInfo maps back to a slot.
 */
using UnityEngine;

public class csFashionListItem : csTableItemBase 
{
	/// <summary>
	/// Ordinals index ObjList. Entries come in groups of three, so an entry for slot n sits at
	/// (group start + n), and the destroy loops in Start depend on this layout.
	/// </summary>
	enum kObjectType
	{
		LABEL_COUNT_01,
		LABEL_COUNT_02,
		LABEL_COUNT_03,
		LABEL_DATE_01,
		LABEL_DATE_02,
		LABEL_DATE_03,
		SPRITE_BG_01,
		SPRITE_BG_02,
		SPRITE_BG_03,
		SPRITE_ICON_01,
		SPRITE_ICON_02,
		SPRITE_ICON_03,	
		SPRITE_COUNT_BG_01,	
		SPRITE_COUNT_BG_02,	
		SPRITE_COUNT_BG_03,
		TEXTURE_01,	
		TEXTURE_02,
		TEXTURE_03,
	}
	
    public csFashionInfo 		FashoinInfo01   = null;
	public csFashionInfo 		FashoinInfo02   = null;
	public csFashionInfo 		FashoinInfo03   = null;
	
	public delegate void 		FashionListItemTouch(int index);
	
	public event FashionListItemTouch evTouch;
	
    protected override void Start() 
    {
        base.Start();
       
		Debug.Log("csFashionListItem start");
		
		if(FashoinInfo01 != null)
		{
			Debug.Log("FashoinInfo01 : " + FashoinInfo01.CommentCnt);
			Debug.Log("FashoinInfo01 : " + FashoinInfo01.RegistDate);
			ObjList[((int)kObjectType.LABEL_COUNT_01)].GetComponent<UILabel>().text 	= FashoinInfo01.CommentCnt;
			// Keeps the first ten characters of RegistDate; Substring throws if the string is
			// shorter than that.
			ObjList[((int)kObjectType.LABEL_DATE_01)].GetComponent<UILabel>().text 		= FashoinInfo01.RegistDate.Substring(0,10);
		
			var objTex = ObjList[((int)kObjectType.TEXTURE_01)];
			// Queues a download of the thumbnail URL to a local file name, sized by the texture
			// object's localScale truncated to int. When it finishes, the named method is called
			// on this gameObject.
			_downloadManager.addDownloadTexture(FashoinInfo01.Thumbnail, csAssistFunc.ConvertUrlImageToFilename(FashoinInfo01.Thumbnail), (int)(objTex.transform.localScale.x), (int)(objTex.transform.localScale.y), gameObject, "finishedDownloadImage01");
		}
		else
		{
			Debug.Log("FashoinInfo01 null");	
		}
		
		if(FashoinInfo02 != null)
		{
			ObjList[((int)kObjectType.LABEL_COUNT_02)].GetComponent<UILabel>().text 	= FashoinInfo02.CommentCnt;
			ObjList[((int)kObjectType.LABEL_DATE_02)].GetComponent<UILabel>().text 		= FashoinInfo02.RegistDate.Substring(0,10);
			
			var objTex = ObjList[((int)kObjectType.TEXTURE_02)];
			_downloadManager.addDownloadTexture(FashoinInfo02.Thumbnail, csAssistFunc.ConvertUrlImageToFilename(FashoinInfo02.Thumbnail), (int)(objTex.transform.localScale.x), (int)(objTex.transform.localScale.y), gameObject, "finishedDownloadImage02");
		}
		else		
		{
			// Starting at LABEL_COUNT_02 (1) and stepping by 3 visits 1, 4, 7, 10, 13 and 16,
			// which are exactly the _02 entries, so the whole second slot is removed.
			for(int j=((int)kObjectType.LABEL_COUNT_02); j<ObjList.Count; j+=3)
			{
				Destroy(ObjList[j]);
			}	
		}
		
		if(FashoinInfo03 != null)
		{
			ObjList[((int)kObjectType.LABEL_COUNT_03)].GetComponent<UILabel>().text 	= FashoinInfo03.CommentCnt;
			ObjList[((int)kObjectType.LABEL_DATE_03)].GetComponent<UILabel>().text 		= FashoinInfo03.RegistDate.Substring(0,10);
			
			var objTex = ObjList[((int)kObjectType.TEXTURE_03)];
			_downloadManager.addDownloadTexture(FashoinInfo03.Thumbnail, csAssistFunc.ConvertUrlImageToFilename(FashoinInfo03.Thumbnail), (int)(objTex.transform.localScale.x), (int)(objTex.transform.localScale.y), gameObject, "finishedDownloadImage03");
		}
		else
		{
			// Same walk for the third slot: 2, 5, 8, 11, 14 and 17.
			for(int j=((int)kObjectType.LABEL_COUNT_03); j<ObjList.Count; j+=3)
			{
				Destroy(ObjList[j]);
			}	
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
	
	/// <summary>
	/// The position string selects the slot, and the flattened index is raised only if that slot's
	/// info has a non-empty UserId. For example, Index 4 with position "2" raises 14.
	/// </summary>
	void OnClicked(string position)
	{
		if(evTouch != null)
		{
			switch(position)
			{
				case "0":
					if(FashoinInfo01 != null && !FashoinInfo01.UserId.Equals(string.Empty))
					{
	        			evTouch (Index * 3 + 0);
					}
				break;
			
				case "1":
					if(FashoinInfo02 != null && !FashoinInfo02.UserId.Equals(string.Empty))
					{
						evTouch (Index * 3 + 1);	
					}
				break;
			
				case "2":
					if(FashoinInfo03 != null && !FashoinInfo03.UserId.Equals(string.Empty))
					{
	        			evTouch (Index * 3 + 2);	
					}
				break;
			}
		}
	}		
	
	protected override void OnClick()
	{
		// child에서 처리중 (OnClicked)
	}
	
	/// <summary>
	/// Reverses the flattening through index % 3; for example, 14 % 3 = 2 selects FashoinInfo03. An
	/// empty slot, or a negative index whose remainder matches no branch, yields a new all-empty
	/// csFashionInfo.
	/// </summary>
	public csFashionInfo fashionInfo(int index)
	{
		if(index % 3 == 0) 
	    {
	    	if (FashoinInfo01 != null) return FashoinInfo01;
	    }
	    else if(index % 3 == 1) 
	    {
			if (FashoinInfo02 != null) return FashoinInfo02;
	    }
	    else if(index % 3 == 2) 
		{
	    	if (FashoinInfo03 != null) return FashoinInfo03;
		}
 
		return new csFashionInfo(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// Download callback for slot 1; a null texture clears the widget instead of keeping an old
	/// image.
	/// </summary>
	void finishedDownloadImage01(csDownloadObject downloadObj)
	{
		if (downloadObj.texture == null)
		{
			ObjList[((int)kObjectType.TEXTURE_01)].GetComponent<UITexture>().mainTexture = null;
			return;
		}
		
		ObjList[((int)kObjectType.TEXTURE_01)].GetComponent<UITexture>().mainTexture = (Texture)downloadObj.texture;
	}
	
	void finishedDownloadImage02(csDownloadObject downloadObj)
	{
		if (downloadObj.texture == null)
		{
			ObjList[((int)kObjectType.TEXTURE_02)].GetComponent<UITexture>().mainTexture = null;
			return;
		}
		
		ObjList[((int)kObjectType.TEXTURE_02)].GetComponent<UITexture>().mainTexture = (Texture)downloadObj.texture;
	}
	
	void finishedDownloadImage03(csDownloadObject downloadObj)
	{
		if (downloadObj.texture == null)
		{
			ObjList[((int)kObjectType.TEXTURE_03)].GetComponent<UITexture>().mainTexture = null;
			return;
		}
		
		ObjList[((int)kObjectType.TEXTURE_03)].GetComponent<UITexture>().mainTexture = (Texture)downloadObj.texture;
	}
}
