/*
 * Test component whose onShowWallPaper shows a randomly numbered label and queues fifteen
 * background bundles on csDownloadManager. Each bundle address is joined from C.getUrl(), a fixed
 * storage folder, a platform folder, the BG/ subfolder and the resource name plus .unity3d. The
 * manager receives that address, the subfolder, the file name, an integer of 1 or 2, the values
 * 960 and 640, this GameObject and a null callback name. downloadFinished takes a csDownloadObject
 * and shows its texture.
 */
using UnityEngine;

public class csTestDownload : MonoBehaviour 
{
	/// <summary>
	/// Receives the texture in downloadFinished.
	/// </summary>
	[SerializeField] private UITexture	_texture;
	/// <summary>
	/// Shows the random test file number at the start of onShowWallPaper.
	/// </summary>
	[SerializeField] private UILabel	_filenameLabel;
	[SerializeField] private csDownloadManager	_downloadManager;
	[SerializeField] private csImageDownloader	_imageDownloader;
	
	 /// <summary>
	 /// Last random draw, from 0 to 10 inclusive, because int Random.Range excludes its upper
	 /// bound.
	 /// </summary>
	 int ran;
	 /// <summary>
	 /// Eleven fixed image address strings.
	 /// </summary>
	 string[] _strList = new string[]
	{
		"http://purehdgallery.com/wp-content/uploads/2013/05/HD-wallpaper-The-Dark-Angel-HD-Wallpaper.jpg",
		"http://www.hdpaperz.com/wp-content/gallery/17_wallpaper_02/poppy-fields-hd-wallpaper.jpg",
		"http://wallpaper-fullhd.com/wp-content/uploads/2013/03/at-the-beach-hd-wallpaper-1920x1200.jpg",
		"http://www.hdpaperz.com/wp-content/gallery/18_nice_hd_wallpapers/windows-7-wallpapers-r-ibackgroundz-com_.jpg",
		
		"http://2.bp.blogspot.com/-YUUHSmN2iKc/URqH5KMr6OI/AAAAAAAABpE/ta3lwt2KDx8/s1600/desktop-wallpaper-1600x1200.jpg",
		"http://www.wallpaperzhd.com/wp-content/uploads/2013/01/hd-wallpapers.jpg",
		"http://2.bp.blogspot.com/-5pSXVHOiSX0/USm13wzuD7I/AAAAAAAADB4/ohCEXEm8Omo/s1600/Butterfly+Wallpaper+hd+nature.jpg",
		"http://images2.fanpop.com/image/photos/14300000/Beautiful-Wallpaper-random-14312356-2560-1600.jpg",
		
		
		"http://1.bp.blogspot.com/-FrBPlZQgMP0/UWe3_gZB-iI/AAAAAAAAGio/jBxF9rY0wY0/s1600/Desktop-Wallpaper-Downloads-705385.jpg",
		"http://wallpaper-fullhd.com/wp-content/uploads/2013/03/hd-wallpaper-30.jpg",
		"http://freetopwallpaper.com/wp-content/gallery/hd-wallpaper-free-download/hd-wallpaper-free-download-3.jpg",

	};
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void onShowWallPaper()
	{
		// Example: ran = 7 formats through {0:0000} as testfile0007, followed by the fixed suffix.
		ran = Random.Range(0, 11);
		_filenameLabel.text = "testfile" + string.Format("{0:0000}", ran) + "다운로드 시작";
		
		string extensions = ".unity3d";
		string resName = "ABA01";
		// Every platform other than Android, the Editor included, uses the iOS/ folder.
		string platformPath = (Application.platform == RuntimePlatform.Android) ? "Android/" : "iOS/";
		string path = "BG/";
		// Example on Android: the base URL followed by
		// /storage/ongoingResource/Android/BG/ABA01.unity3d.
		string filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		// The extension is added to resName only after filename is built, since swapping these two
		// lines would put .unity3d into the address twice.
		resName = resName + extensions;
		// The fourth argument is 1 here and for most bundles, but 2 for BAR13, BIS13 and BJN01.
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		resName = "AOA01";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);

		resName = "AOA02";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		resName = "ARR01";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);		
		
		resName = "ATM01";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);	

		resName = "ATM03";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		resName = "BAR03";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		
		resName = "BAR13";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		// One of the three requests that pass 2 instead of 1.
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 2, 960, 640, gameObject, null);


		resName = "BIS11";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		resName = "BIS12";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);

		
		resName = "BIS13";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 2, 960, 640, gameObject, null);
		
		
		resName = "BIS21";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		
		resName = "BIS23";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		resName = "BJN01";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 2, 960, 640, gameObject, null);

		
		resName = "BUF01";
		filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
		
		// Logs NOTHING when checkHaveDownloadCount returns false after all fifteen requests have
		// been added.
		if(!_downloadManager.checkHaveDownloadCount())
		{
			Debug.Log("NOTHING");
		}
		
	}
	
	void onAllCancel()
	{
		// Builds and queues the same ABA01 request as the first one in onShowWallPaper.
		string extensions = ".unity3d";
		string resName = "ABA01";
		string platformPath = (Application.platform == RuntimePlatform.Android) ? "Android/" : "iOS/";
		string path = "BG/";
		string filename = C.getUrl() + "/storage/ongoingResource/" + platformPath + path + resName + extensions;
		resName = resName + extensions;
		_downloadManager.addDownloadStoryTexture( filename, path, resName, 1, 960, 640, gameObject, null);
	}
	
	void downloadFinished(csDownloadObject downloadObj)
	{
		// A null texture in the result leaves the UITexture empty.
		_texture.mainTexture = downloadObj.texture;
	}
	
}
