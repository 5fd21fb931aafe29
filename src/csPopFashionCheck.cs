/*
 * A fashion-check popup in three variants. Start fills two labels, picks a chibi image and sets
 * which buttons show according to _type, then loads the image from local resources or from an
 * asset bundle. Every button closes the popup. No and Close raise their events, and Yes starts the
 * fashion tutorial step when one is pending.
 */
using UnityEngine;

public class csPopFashionCheck : csPopupComponentBase {

	public enum Type
	{
		STORY,
		CLOTHES01,
		CLOTHES02,
	}
	
	[SerializeField] private UILabel labelText01;
	[SerializeField] private UILabel labelText02;
	[SerializeField] private UITexture textureChibi;
	[SerializeField] private GameObject objButton01;
	[SerializeField] private GameObject objButton02;

	public delegate void OnClick ();
	public event OnClick evActionYes;
	public event OnClick evActionNo;
	public event OnClick evActionClose;
	
	private Type _type;
	
	public static GameObject getObjectFromPrefab( GameObject parent){
		string path = C.getPrefabPath() + "FashionCheck/PopFashionCheck";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ (obj.transform, -300);
		return obj;
	}
	
	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		
		string filename = string.Empty;
		
		switch (_type)
		{
		case Type.STORY:
			labelText01.text = csGameManager.GetString("FC00001");
			labelText02.text = csGameManager.GetString("FC00002");
			// A resource path, loaded into textureChibi after the switch.
			filename = "Chibi/05EGO_chibi";
			objButton01.SetActive (true);
			objButton02.SetActive (true);
			break;
		case Type.CLOTHES01:
			labelText01.text = csGameManager.GetString("FC00012");
			labelText02.text = string.Empty;
			filename = "Chibi/05EGO_chibi";
			objButton01.SetActive (true);
			// The clothing variants show a single button and have no second text line.
			objButton02.SetActive (false);
			break;
		case Type.CLOTHES02:
			labelText01.text = csGameManager.GetString("FC00015");
			labelText02.text = string.Empty;
			filename = "Chibi/05KNS_chibi";
			objButton01.SetActive (true);
			objButton02.SetActive (false);
			break;
		}
		
		if (C.IsLoadResource)
		{
			textureChibi.mainTexture = ResourcesLoadFromLocal.Load(filename);
		}
		else
		{
			string file = csAssistFunc.ConvertAssetBundleImageToFilename(filename);
			string p = csAssistFunc.ConvertAssetBundleImageToPath(filename);
			
			ResourcesLoadFromLocal load = gameObject.AddComponent<ResourcesLoadFromLocal>();
			load.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(p), file, textureChibi);			
		}
	}
	
	void OnYes(){
		OnBack ();

		// An empty or null code means no fashion tutorial step is due.
		string tuCode = csTutorialBox.checkTutorial( csTutorialBox.TutorialType.Fashion );
		
		if (string.IsNullOrEmpty (tuCode) == false)
		{
			csTutorialBox.getComponentFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"), tuCode );
		}
	}
	
	void OnNo(){
		OnBack ();
		evActionNo ();
	}
	
	void OnClose(){
		OnBack ();
		evActionClose ();
	}

}
