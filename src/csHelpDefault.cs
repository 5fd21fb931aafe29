/*
 * Shows a paged help popup of four images chosen by the current character. Start loads all four,
 * either directly or through asynchronous asset-bundle loads reporting to evFinished.
 * checkAndStart shows the first page once every image is present. OnNext then steps through the
 * pages, relabels the button on the last one and closes the popup after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class csHelpDefault : csPopupComponentBase 
{
	[SerializeField]
	private UITexture	_texture;
	[SerializeField]
	private UILabel _labelBtnTitle;

	private int _index;
	
	private bool _isFinishedLoad = false;
	/// <summary>
	/// Keyed by page index because asset-bundle loads may finish in any order.
	/// </summary>
	private Dictionary<int, Texture> _textDic = new Dictionary<int, Texture>();

	private string[]	strTexNameCh01 = new string[]{"etc_01", "etc_02", "etc_05", "etc_08"};
	private string[]	strTexNameCh02 = new string[]{"etc_01", "etc_03", "etc_06", "etc_08"};
	private string[]	strTexNameCh03 = new string[]{"etc_01", "etc_04", "etc_07", "etc_08"};

	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Help/HelpDefault";
		
		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if (prefab == null)
		{	//assert!!
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		prefab.transform.parent = parent.transform;
		// Instantiated at 0.1 scale on x and y with a local z of -300.
		prefab.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		
		csAssistFunc.LocalTransformSetZ(prefab.transform, -300f);
		return prefab;
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
		
		_labelBtnTitle.text = csGameManager.GetString("ETC000031");	

		string[] strTexNames = null;
		// Any character value other than the three handled leaves strTexNames null.
		switch((CharSelect)(GM.GameInfo.CurrentStoryInfo.CurrentChar))
		{
		case CharSelect.CHAR1:
			strTexNames = strTexNameCh01;
			break;
		case CharSelect.CHAR2:
			strTexNames = strTexNameCh02;
			break;
		case CharSelect.CHAR3:
			strTexNames = strTexNameCh03;
			break;
		}

		string strFolder = "Help/";
		if(C.IsLoadResource == true)
		{
			for (int i = 0; i < strTexNames.Length; i++) 
			{
				Texture tex = ResourcesLoadFromLocal.Load(strFolder + strTexNames[i]); 
				_textDic.Add(i, tex);
				checkAndStart();
			}
		}
		else
		{
			for (int i = 0; i < strTexNames.Length; i++)
			{
				ResourcesLoadFromLocal sc = gameObject.AddComponent<ResourcesLoadFromLocal>();	

				string strFileUrl = ResourcesLoadFromLocal.pathForDocumentsFile(strFolder);
				sc.LoadFromAssetbundleSingleImage(strFileUrl, strTexNames[i], i, evFinished);
			}
		}
	}

	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Button presses before loading finishes are ignored. With four pages, _index 1 and 2 just
	/// swap images, 3 also shows label ETC000032, and the next press reaches 4, which closes the
	/// popup.
	/// </summary>
	private void OnNext()
	{
		if (_isFinishedLoad == false)
			return;

		_index++;
		if (_index >= _textDic.Count)
		{
			OnBack();
		}
		else
		{
			if (_index == _textDic.Count-1)
			{
				_labelBtnTitle.text = csGameManager.GetString("ETC000032");
			}
			_texture.mainTexture = _textDic[_index];
		}
	}

	private void evFinished(int index, Texture2D tex)
	{
		_textDic.Add(index, tex);
		checkAndStart();
	}

    void checkAndStart()
    {
        // The target is the length of strTexNameCh01, which is four. All three name arrays have
        // four entries, so this fits every character.
        if (_textDic.Count == strTexNameCh01.Length)
        {
            _isFinishedLoad = true;
            _texture.mainTexture = _textDic[_index];
        }
    }
}
