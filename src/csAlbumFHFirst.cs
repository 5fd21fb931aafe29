/*
 * Shows a page of fashion history thumbnails. A parent creates it from the prefab, then assigns
 * InfoList, which copies the entries and, for each one, queues a thumbnail download into the
 * matching texture and enables the matching button. Start disables every button, so InfoList must
 * be set after Start for its buttons to stay on. A button message carrying an index opens a
 * fashion record popup for that entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAlbumFHFirst : MonoBehaviour {
	#region members
	[HideInInspector]
	private csGameManager _gm = null;
	[SerializeField]
	private csDownloadManager _downloadManager;
	[SerializeField]
	private List<csActiveButtonMessage> _activeBtns;
	[SerializeField]
	private List<UITexture> _textureList; 
	private	List<csAlbumFashionInfo> _list;
	#endregion
	#region Proeprties
	protected csGameManager GM {
		get { return _gm; }
	}
	public List<csAlbumFashionInfo> InfoList{
		set {
			_list = new List<csAlbumFashionInfo>(value);
			setItems();
		}
	}
	#endregion
	#region function
	/// <summary>
	/// Loads the prefab from Resources, parents it under parent at unit scale and sets its local z
	/// to -10.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string uri = C.getPrefabPath()+"Album/AlbumFashionFirstStory";
		GameObject item = Instantiate(Resources.Load(uri), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(item == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -10.0f);
		
		return item;
	}
	#endregion
	#region MonoBehaviour functions
	// Use this for initialization
	void Awake () {
	}

	void Start () {
		foreach (var btn in _activeBtns) {
			btn.IsActiveMode = false;	
		}
	}

	void OnDestroy() {
	}
	#endregion
	#region event Handler
	private void setItems()
	{
		if(_list != null)
		{
			// Entry i uses _activeBtns[i] and _textureList[i], so both lists need at least as many
			// items as _list.
			for (int i=0; i<_list.Count; i++) {
				setFashionThumnail(_list[i].Thumbnail, i);
				_activeBtns[i].IsActiveMode = true;
			}
		}
	}
	
	private void OnShowFashion(string val) 
	{
		int index = int.Parse(val);
		csAlbumFashionRecord stampCard = csAlbumFashionRecord.getObjectFromPrefab(this.gameObject).GetComponent<csAlbumFashionRecord>();
		stampCard.Init(_list[index], csAlbumFashionRecord.SceneType.ALBUM);
		// The popup's stage becomes the one-based position and replaces the entry's StageNo; a
		// message of "0" opens the first entry and shows stage 1.
		stampCard.setHistoryData(index + 1, 100);
	}

	private void setFashionThumnail(string url, int index)
	{
		_downloadManager.addDownloadTexture(url, csAssistFunc.ConvertUrlImageToFilename(url), _textureList[index]);
	} 
	#endregion
}
