/*
 * One notice row. Init keeps the notice data and, when the first entry of ObjList has a UITexture,
 * queues a download of the image at _data.contents into it. A click raises evClickItem with
 * _data.url.
 */
using UnityEngine;

public class csNoticeListPopItem : csTableItemBase
{
    public delegate void OnClickItem(string url);
    public event OnClickItem evClickItem;
    
	enum objType
	{
        textureImg,

	}
	
	
    private csNoticeListPop.NoticeData _data;


    protected override void Start()
    {
        base.Start();
    }

    public void Init(csNoticeListPop.NoticeData data)
    {
        _data = data;

        UITexture textureNoticeImg = ObjList[(int)objType.textureImg].GetComponent<UITexture>();
        if(textureNoticeImg != null)
            _downloadManager.addDownloadTexture(_data.contents, csAssistFunc.ConvertUrlImageToFilename(_data.contents), textureNoticeImg);
    }

    protected override void OnClick()
    {
        base.OnClick();
        // The click is forwarded only when a listener is subscribed; base.OnClick runs first
        // either way.
        if (evClickItem != null)
        {
            evClickItem(_data.url);
        }
    }
}
