/*
 * Displays one album illustration full screen, with tap-to-toggle close and share buttons and a
 * sprite animation that replays at random intervals. The image comes either from the album entry
 * set through Info or from an ending illustration name passed to Init, and either one must be set
 * before Start reads it. Sharing hides the buttons, captures the screen and asks the server
 * whether posting is allowed. If the reply permits it, UploadKakaoStory polls until the screenshot
 * file exists, posts it to Kakao Story and deletes it on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csAlbumStealImage : csPopupComponentBase
{
    /// <summary>
    /// Raised after OnBack when the popup is closed, either by OnClosePop or by a tap in
    /// story-ending mode while the buttons are showing.
    /// </summary>
    public delegate void OnClose();
    public event OnClose evClose;
    [SerializeField]
    private UITexture _texture;

    [SerializeField]
    private csUISpriteAnimation _spriteAnimation;
    
    [SerializeField]
    private GameObject _objKakaoStory;
    [SerializeField]
    private GameObject _objClose;
    /// <summary>
    /// Album entry for the image; when it is null the share button stays hidden, and OnKakaoStory
    /// reads its IllustId.
    /// </summary>
    private csAlbumStealInfo _info = null;
    public csAlbumStealInfo Info { set { _info = value; } }
    /// <summary>
    /// Whether the close and share buttons are currently visible; OnClick flips it through
    /// showButtons.
    /// </summary>
    private bool _isShow = false;
    private bool    _isStoryEnding = false;
    private string  _illustName = string.Empty;
	/// <summary>
	/// Full path of the screenshot between the capture in OnKakaoStory and the deletion in OK,
	/// where it is cleared again.
	/// </summary>
	private string	strCaptureFile	= string.Empty;
	
    /// <summary>
    /// Instantiates the popup prefab under parent at a tenth of unit scale in x and y, and at local
    /// z -300.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPrefabName = C.getPrefabPath() + "Album/AlbumStealImage";
        GameObject item = Instantiate(Resources.Load(strPrefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        
        if(item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        csAssistFunc.LocalTransformSetZ(item.transform, -300);
        
        return item;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    
    protected override void Start()
    {
        base.Start();

        // If both Info and Init were set, the album entry wins and the ending illustration name is
        // ignored.
        if (_info != null)
        {
            string fileName = csAssistFunc.ConvertAssetBundleImageToFilename( _info.IllustImageFilename );
            string path = "BG/";

            MyDebug.Log("_info.IllustImageFilename : " + _info.IllustImageFilename);
            MyDebug.Log("filename : " + fileName);
            MyDebug.Log("path : " + path);
            setImageName(path, fileName);
        }
        else if (_isStoryEnding)
        {
            string path = "BG/";
            setImageName(path, _illustName);
        }
        showButtons(false);
        _spriteAnimation.gameObject.SetActive(false);

        // Each run of StartAnimation schedules the next one, so after the first 0.3 s the
        // animation restarts every 3 to 5.5 seconds while the popup exists.
        StartCoroutine("StartAnimation", 0.3f);
    }

    IEnumerator StartAnimation(float sec)
    {
        yield return new WaitForSeconds(sec);

        // The animation object is switched on here whether or not showButtons last hid it.
        _spriteAnimation.gameObject.SetActive(true);
        _spriteAnimation.Reset();

        float ran = Random.Range(3f, 5.5f);

        StartCoroutine("StartAnimation", ran);
    }

    /// <summary>
    /// Call before Start: it switches on story-ending mode, which changes OnClick so that a tap on
    /// visible buttons closes the popup.
    /// </summary>
    public void Init(string illustName)
    {
        _isStoryEnding = true;
        _illustName = illustName;
    }
	
    private void OnDestroy()
    {
    }

    /// <summary>
    /// The buttons are hidden before the capture, so they are absent from the screenshot; the
    /// server request goes out at once, and the upload waits for its reply.
    /// </summary>
    void OnKakaoStory()
    {
        showButtons(false);

		// Named after the user ID, so each share by the same user reuses one file path under
		// persistentDataPath.
		string fileName = GM.GameInfo.UserInfo.UserID + ".png";
		MyDebug.Log("fileName : " + fileName);
		
		string imagePath = Application.persistentDataPath + "/" + fileName;
		MyDebug.Log("imagePath : " + imagePath);
		// Unity writes the capture after this call returns rather than during it, which is why
		// UploadKakaoStory checks for the file before posting.
		Application.CaptureScreenshot( fileName );
		MyDebug.Log("Success CaptureScreenshot");

		strCaptureFile	= imagePath;
		sendPostKakaoStory( _info.IllustId );
    }

	/// <summary>
	/// Waits sec seconds, then restarts itself every 0.1 s until the captured file exists on disk;
	/// receivData starts it with a one-second delay.
	/// </summary>
	IEnumerator		UploadKakaoStory( float sec )
	{
		yield return new WaitForSeconds( sec );

		if ( System.IO.File.Exists( strCaptureFile ) == false )
		{
			StartCoroutine( "UploadKakaoStory", 0.1f );
			yield break;
		}

        KakaoNativeExtension.Instance.PostToKakaoStory(csGameManager.GetString("SC00051"), strCaptureFile, "", OK, Err);
	}

	/// <summary>
	/// Success callback of the post: removes the screenshot and brings the buttons back. Err leaves
	/// them hidden until the next tap.
	/// </summary>
	void OK()
	{
        // 파일삭제
        csFileManager.DeleteFile( strCaptureFile );

        strCaptureFile = string.Empty;

        showButtons(true);
    }

    void Err(string status, string message)
    {
        GM.KatokError(status, csGameManager.GetString("ETC00009"));
    }

    void OnClosePop()
    {
        OnBack();

        if (evClose != null)
        {
            evClose();
        }
    }

    /// <summary>
    /// Outside story-ending mode a tap only toggles the buttons; in that mode a tap while they are
    /// visible closes the popup instead.
    /// </summary>
    void OnClick()
    {
        if (_isStoryEnding)
        {
            if (_isShow)
            {
                OnBack();

                if (evClose != null)
                {
                    evClose();
                }
            }
            else
            {
                showButtons(!_isShow);
            }
        }
        else
        {
            showButtons(!_isShow);
        }
    }

    /// <summary>
    /// The close button and the sprite animation follow isShow directly.
    /// </summary>
    void showButtons(bool isShow)
    {
        _isShow = isShow;
        
        // Guests, non-Kakao mode and popups without album info never see the share button, whatever isShow is.
        if (GM.IsGuestUser() || !C.IsKatokMode || _info == null ) 
        {
            _objKakaoStory.SetActive(false);
        }
        else
        {
            _objKakaoStory.SetActive(isShow);
        }

        _objClose.SetActive(isShow);
        _spriteAnimation.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// With IsLoadResource the texture is loaded and assigned at once; otherwise a new
    /// ResourcesLoadFromLocal component is added on each call and given _texture to fill from the
    /// asset bundle under the documents path.
    /// </summary>
    public void setImageName(string path, string filename)
    {
        if (C.IsLoadResource)
        {
            Texture texture = ResourcesLoadFromLocal.Load(path + filename);
            _texture.mainTexture = texture;
        }
        else
        {
            ResourcesLoadFromLocal loadLocal = gameObject.AddComponent<ResourcesLoadFromLocal>();
            loadLocal.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), filename, _texture);
        }
    }
    
    private void sendPostKakaoStory(string illust_id )
    {
        // Parameters are passed as a flat key, value array, here one pair.
        string[] param = new string[2];
        param[0] = "illust_id";
        param[1] = illust_id;

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.KakaoPostKakaoStory, gameObject, receivData);
    }

    /// <summary>
    /// Returns false only for an empty or null reply. Both result-check branches apply the same
    /// daily limit: with max_post_cnt 3, a post_cnt_day of 3 still uploads, while 4 shows the limit
    /// popup, and then the screenshot is neither uploaded nor deleted.
    /// </summary>
    private bool receivData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jsonObject = new JSONObject(jsonStr);
        
        if (jsoUtil.jsoResultCheck(jsonObject))
        {
            switch (type)
            {
                case csNetManager.Url_Type.KakaoPostKakaoStory:
                    {
                        int max_post_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "max_post_cnt");
                        int post_cnt_day = jsoUtil.jsoIntRead(jsonObject, "res_data", "post_cnt_day");

						if ( post_cnt_day > max_post_cnt )
						{
							csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("ETC00007"), null);
						}
						else
						{
							StartCoroutine( UploadKakaoStory(1) );
	                    }
                    }
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case csNetManager.Url_Type.KakaoPostKakaoStory:
                    {
                        int max_post_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "max_post_cnt");
                        int post_cnt_day = jsoUtil.jsoIntRead(jsonObject, "res_data", "post_cnt_day");

						if ( post_cnt_day > max_post_cnt )
						{
							csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("ETC00007"), null);
						}
						else
						{
							StartCoroutine( UploadKakaoStory(1) );
	                    }
                    }
                    break;
            }
        }
        return true;
    }

}
