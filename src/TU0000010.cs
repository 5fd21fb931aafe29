/*
 * Tutorial step that shows a per-character help image and advances on a tap. Start picks the image
 * name from the current character and, depending on C.IsLoadResource, loads it either directly or
 * through a newly added ResourcesLoadFromLocal component. OnNext ignores taps while IsTouchEnabled
 * is false, then hides _objView and calls nextProc without fading the box.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000010 : MonoBehaviour {
	[SerializeField] private UITexture 		_textureHelpImg;
	[SerializeField] private GameObject		_objView;

	csTutorialBox _tutorial;
	private csGameManager _GM;

	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {

		_GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		// 캐릭터 별로 헬프 이미지 세팅
		string _IMG_NAME = "Tutorial/";
		// Any character other than CHAR1 to CHAR3 leaves the image name as just Tutorial/.
		switch( (CharSelect)_GM.GameInfo.CurrentStoryInfo.CurrentChar )
		{
		case CharSelect.CHAR1 : _IMG_NAME += "etc_04"; break;
		case CharSelect.CHAR2 : _IMG_NAME += "etc_05"; break;
		case CharSelect.CHAR3 : _IMG_NAME += "etc_06"; break;
		}
		
		if(C.IsLoadResource)
			_textureHelpImg.mainTexture = ResourcesLoadFromLocal.Load(_IMG_NAME);
		else
		{
			string _strFileName 	= csAssistFunc.ConvertAssetBundleImageToFilename(_IMG_NAME);
			string _strLoadPath 	= csAssistFunc.ConvertAssetBundleImageToPath(_IMG_NAME);
			
			ResourcesLoadFromLocal	_LoadFromLocal = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
			_LoadFromLocal.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile( _strLoadPath ), _strFileName, _textureHelpImg);
		}

	}
	
	void OnNext () {
		if( _tutorial.IsTouchEnabled == false )
		{
			return;
		}
		_tutorial.setFinishedTouchProcess();

		C.SetTutorialFinishedToIndex( "TU0000010" );
		
		_objView.SetActive(false);

		_tutorial.nextProc();
	}
}
