/*
 * A base for table rows that raises click events with its Index and itself. It shows or hides the
 * objects in _changeActiveList and calls the subclass hooks on each transition. SafeDestroy delays
 * destroying the row until the resource loaders under it stop being active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csTableItemBase : MonoBehaviour {

	public delegate void TableTouchIndex(int index);
	public event TableTouchIndex evTouchIndex;

	public delegate void TableTouchItem<T>(T item) where T : class;
	public event TableTouchItem<csTableItemBase> evTouchItem;
	
	[SerializeField]
	private List<GameObject> _changeActiveList;
	protected List<GameObject> ObjList{get{return _changeActiveList;}}

	protected csDownloadManager _downloadManager;

	[HideInInspector]
	public bool _isActive;

	[HideInInspector]
	public int Index;

	// Use this for initialization
	protected virtual void Start () {
		// _isActive stays false until Start runs, so setChildActive(true) before Start runs the
		// show hook.
		_isActive = true;
	}

	// Update is called once per frame
	protected virtual void Update () {
	
	}

	protected virtual void setChildNonActive(){

	}

	protected virtual void setChildOnActive(){

	}

	protected virtual void OnClick(){
		if(evTouchIndex != null){
			evTouchIndex(Index);
		}

		if(evTouchItem != null){
			evTouchItem(this);
		}
	}

	/// <summary>
	/// Child aktibu Set
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public virtual void setChildActive(bool isActive){
		// The hide hook runs before the objects are deactivated and the show hook after they are
		// activated. Passing the current state does nothing.
		bool before = _isActive;
		if(before){
			if(!isActive){
				setChildNonActive();
			}
		}
		if(_isActive != isActive){
			_isActive = isActive;
			foreach(GameObject obj in _changeActiveList){
				if(obj != null){
					obj.SetActive(isActive);
				}
			}
		}
		if(!before){
			if(isActive){
				setChildOnActive();
			}
		}
	}

	public void setDownloadmanager(csDownloadManager obj){
		_downloadManager = obj;
	}

	public csTableItemBase getComponent(){
		return this;
	}

	public void SafeDestroy(){
		StartCoroutine(TrySafeDestroy());
	}

	private IEnumerator TrySafeDestroy()
	{
		ResourcesLoadFromLocal[] rs = gameObject.GetComponentsInChildren<ResourcesLoadFromLocal>();
		if (rs != null)
		{
			List<ResourcesLoadFromLocal> list = new List<ResourcesLoadFromLocal>(rs);
			while (list.Count != 0)
			{
				// Loaders seen inactive are dropped and never checked again. The row is destroyed
				// once each has been seen inactive, in the same frame if none is active.
				list.RemoveAll(r => r.isActive != true);
				
				yield return null;
			}
		}
		
		Destroy(gameObject);
	}
}
