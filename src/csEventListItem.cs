/*
 * Shows one event's poster in a list and reports its load and its selection. Init stores the type
 * and id. Start then loads the poster from local resources or through an added asset bundle loader
 * whose callback is evFinish, and each branch fires evCompleteLoadImage with the id. A click
 * forwards the stored type and id through evSelectEvent.
 */
using UnityEngine;

public class csEventListItem : csTableItemBase 
{
    /// <summary>
    /// リストのサイズ決定
    /// </summary>
	protected override void Start()
	{
		base.Start();

        // With event_id "12" this is "Event12/12_poster"; if Init has not run, the id is empty and
        // the path becomes "Event/_poster".
        string path = "Event" + event_id + "/" + event_id + "_poster";

		// Local resources set the texture at once; both paths report completion, which the list
		// waits for before it takes a selection.
		if (C.IsLoadResource)
		{
			Texture t = ResourcesLoadFromLocal.Load(path);
			this.ObjList[(byte)objType.textureImg].GetComponent<UITexture>().mainTexture = t;
			if (null != evCompleteLoadImage)
			{
				evCompleteLoadImage(event_id);
			}
		}
		else
		{
			// アセットバンドルにアクセスする為のキー
			string assetPath = csAssistFunc.ConvertAssetBundleImageToFilename(path);

            string docsputhPath = csAssistFunc.ConvertAssetBundleImageToPath(path);

			// このスクリプトにAssetBundleのロードを追加
			ResourcesLoadFromLocal nds = gameObject.AddComponent<ResourcesLoadFromLocal>() as ResourcesLoadFromLocal;
			// The texture is not set here; the loader hands it to evFinish, which is passed as the
			// callback.
			nds.LoadFromAssetbundleSingleImage (ResourcesLoadFromLocal.pathForDocumentsFile (docsputhPath), assetPath, event_id, evFinish);
		}

	}

    // 画像を取ってくるのに成功した処理
	private void evFinish(string key, Texture2D texture)
    {
		// 画像を貼り付ける
		this.ObjList[(byte)objType.textureImg].GetComponent<UITexture>().mainTexture = texture;
        if (null != evCompleteLoadImage)
        {
            evCompleteLoadImage(event_id);
        }
	}
        
    private byte type;
	private string event_id = string.Empty;

    /// <summary>
    /// Must run before Start, since Start builds the poster path from event_id and OnClick reports
    /// these values.
    /// </summary>
    public void Init(byte type, string event_id)
    {
        this.type = type;
        this.event_id = event_id;
    }

    /// <summary>
    /// クリック時の処理
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        if (null != evSelectEvent)
        {
            evSelectEvent(type, event_id);
        }
    }
    
    /// <summary>
    /// イベント選択イベントハンドラー
    /// </summary>
	public event MoveEvent evSelectEvent;
	public delegate void MoveEvent(byte type, string event_id);

	public event CompleteLoadImage evCompleteLoadImage;
	public delegate void CompleteLoadImage(string event_id);

	private enum objType : int
	{
		/// <summary>
		/// Index into ObjList of the object holding the poster's UITexture.
		/// </summary>
		textureImg = 0,
	}

}
