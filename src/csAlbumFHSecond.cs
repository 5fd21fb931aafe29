/*
 * A second album page built on csFullSCComponentBase. Here InfoList only stores a copy of the
 * entries. Start disables every button, then queues a thumbnail download and enables a button for
 * each stored entry. Entries must therefore be assigned before Start runs, because later
 * assignments are stored but not displayed. A button message carrying an index opens a fashion
 * record popup for that entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAlbumFHSecond : csFullSCComponentBase
{
	#region members
	[SerializeField]
	private csDownloadManager _downloadManager;
	[SerializeField]
	private List<csActiveButtonMessage> _activeBtns;
	[SerializeField]
	private List<UITexture> _textureList; 
	
	/// <summary>
	/// Starts empty rather than null, so Start without any InfoList just leaves every button off.
	/// </summary>
	private	List<csAlbumFashionInfo> _list = new List<csAlbumFashionInfo>();
	#endregion
	#region Proeprties
	public List<csAlbumFashionInfo> InfoList{
		set {
			_list = new List<csAlbumFashionInfo>(value);
		}
	}
	#endregion
	#region function

	public static GameObject getObjectFromPrefab(GameObject parent){
		string uri = C.getPrefabPath ()+"Album/AlbumFashionSecondStory";

		GameObject item = Instantiate(Resources.Load (uri), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		
		if(item == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -10.0f);
		
		return item;
	}

	#endregion
	#region MonoBehaviour functions
	// Use this for initialization


	protected override void Awake(){
		base.Awake ();
		Debug.Log("genzai tukawanai");
	}

	protected override void Start () {
		// 先にスーパークラスの描画系の処理流す.
		base.Start ();
		foreach (var btn in _activeBtns) {
			btn.IsActiveMode = false;	
		}

		if(_list != null)
		{
			// Entry i uses _activeBtns[i] and _textureList[i], so both lists must hold at least
			// _list.Count items.
			for (int i=0; i<_list.Count; i++) {
				setFashionThumnail(_list[i].Thumbnail, i);
				_activeBtns[i].IsActiveMode = true;
			}
		}
	}
	
	void OnDestroy() { 
	}
	#endregion
	#region event Handler
	private void OnShowFashion(string val) 
	{
		int index = int.Parse(val);
		csAlbumFashionRecord stampCard = csAlbumFashionRecord.getObjectFromPrefab(this.gameObject).GetComponent<csAlbumFashionRecord>();
		stampCard.Init(_list[index], csAlbumFashionRecord.SceneType.ALBUM);
	}

	private void setFashionThumnail(string url, int index)
	{
		_downloadManager.addDownloadTexture(url, csAssistFunc.ConvertUrlImageToFilename(url), _textureList[index]);
	}
	#endregion
}
