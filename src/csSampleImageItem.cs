/*
 * A table row item that shows a label and a thumbnail texture fetched through the base class's
 * _downloadManager, with finishedDownloadImage named as the callback on this GameObject. The URL
 * and file name are kept so that deactivating the row stops its pending download and clears the
 * texture. Reactivating it queues the same download again.
 */
using UnityEngine;
using System;


public class csSampleImageItem : csTableItemBase
{
	[SerializeField] private UILabel 	_label;
	[SerializeField] private UITexture _thumnail;

	private string _thumnailURL = null;
	private string _thumnailFileName = null;
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update ();
	}
	
	public void setLabel(string str)
	{
		_label.text = str;
	}
	
	public void setTexture(Texture2D tex)
	{
		_thumnail.mainTexture = tex;
	}
	
	public void setDownloadThumnail(string url, string filename)
	{
		_thumnailURL = url;
		_thumnailFileName = filename;
		
		// The requested size is the thumbnail's localScale cast to int, so a scale of 128.6 × 96.2
		// requests 128 × 96.
		_downloadManager.addDownloadTexture(url, filename, 
		                                    (int)_thumnail.transform.localScale.x,
		                                    (int)_thumnail.transform.localScale.y,
				                            gameObject, "finishedDownloadImage");
	}
	
	protected override void setChildNonActive()
	{
		// 보일 때는 첨부터 다시 다운로드 받도록한다.
		_downloadManager.stopDownloadTexture(_thumnailFileName);
		
		
		// Image의 경우 다시 비우고 active되면 다시 해줌
		_thumnail.mainTexture = null;
	}
	
	protected override void setChildOnActive()
	{
		// If setDownloadThumnail was never called, both values are still null here.
		setDownloadThumnail(_thumnailURL, _thumnailFileName);
	}
	
	
	private void OnHome()
	{
		MyDebug.LogFotmat("Touched to @0", Index);	
	}
	
	protected override void OnClick ()
	{
		MyDebug.LogFotmat("OnClick to @0", Index);
	}
	
	
	private void finishedDownloadImage(csDownloadObject downloadObj)
	{
		// A failed download leaves the thumbnail empty rather than keeping an older texture.
		if(downloadObj.texture == null)
		{
			_thumnail.mainTexture = null;
		}
		else
		{
			_thumnail.mainTexture = downloadObj.texture;
		}
	}
}
