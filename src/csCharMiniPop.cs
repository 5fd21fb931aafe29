/*
 * Small popup showing a character image and a text. Init stores the image path and text. Start
 * loads the image, directly when C.IsLoadResource is set or otherwise from a local asset bundle,
 * and then sets the label. Confirming closes the popup and then raises evOk.
 */
using UnityEngine;

public class csCharMiniPop : csPopupComponentBase {

	[SerializeField] private UITexture textureChar;
    [SerializeField]
    private UILabel labelText;
	private string _imagePath = string.Empty;
    private string _content = string.Empty;

    public delegate void OnClick();
	public event OnClick evOk;

    /// <summary>
    /// Creates the popup from its prefab under the parent, scaled to 0.1 and placed at local z
    /// -600.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Popup/CharMiniPop";	
        
		GameObject newObject = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if (newObject == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		newObject.transform.parent = parent.transform;		
		newObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(newObject.transform, -600.0f);
		
		return newObject;
	}
	
	protected override void Awake() {
		base.Awake();
	}

	protected override void Start () {
		base.Start ();
        if(C.IsLoadResource)
        {
            textureChar.mainTexture = ResourcesLoadFromLocal.Load(_imagePath);
        }
        else
        {
            // The asset-bundle path is split into a folder and a file name, and a loader component
            // added to this object fills textureChar.
            string imageName = csAssistFunc.ConvertAssetBundleImageToFilename(_imagePath);
            string folderName = csAssistFunc.ConvertAssetBundleImageToPath(_imagePath);
            ResourcesLoadFromLocal r_main = gameObject.AddComponent<ResourcesLoadFromLocal>();
            r_main.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(folderName), imageName, textureChar); //로컬 이미지
        }
        

        labelText.text = _content;        
    }

    /// <summary>
    /// Must be called before Start, which reads both values.
    /// </summary>
    public void Init( string imagePath, string content ) {
		_imagePath = imagePath;
        _content = content;
    }

    /// <summary>
    /// The close step runs first; evOk is raised only when a listener is attached.
    /// </summary>
    private void OnOk() {
		OnBack ();
		if (evOk != null) {
			evOk ();
		}
	}

}
