/*
 * Fetches a banner image from the serialized URL through a csDownloadManager on the same object
 * and shows it on this object's UITexture. The object's local scale, cut to whole numbers, is the
 * requested width and height.
 */
using UnityEngine;

public class csBannerImage : MonoBehaviour {

	[SerializeField]
	private string				url;
	private csDownloadManager	_downloadManager;
	
	// Use this for initialization
	private void Start () {
		// A null URL means no download is requested and the texture is left as it is.
		if ( url == null ) return;
		
		
		_downloadManager = gameObject.GetComponent<csDownloadManager>();
		_downloadManager.addDownloadTexture(
			url,
			csAssistFunc.ConvertUrlImageToFilename(url),
			(int)	gameObject.transform.localScale.x,
			(int)	gameObject.transform.localScale.y,
			gameObject,
			"finishedDownloadImage"
			);
	}
	
	// 이미지 다운로드가 끝났을 때 알림.
	private void finishedDownloadImage(csDownloadObject downloadObj)
	{
		// Named as the callback in the request made in Start; a download with no texture clears
		// the image rather than keeping the previous one.
		if( downloadObj.texture == null )
		{
			gameObject.GetComponent<UITexture>().mainTexture = null;
		}
		else
		{
			gameObject.GetComponent<UITexture>().mainTexture = downloadObj.texture;
		}
	}
}
