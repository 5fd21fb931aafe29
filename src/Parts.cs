/*
 * Wraps one avatar layer's UITexture so its texture can be swapped by item id. ChangeParts first
 * shows the Common/empty placeholder, then loads "Avatar/" plus the id. The load either happens at
 * once from resources or arrives later through an asset-bundle callback. Both routes put the
 * texture at the stored depth as local z and scale it to the texture's pixel size.
 */
using System;
using UnityEngine;

[Serializable]
public class Parts {
	[SerializeField] UITexture _texture;
	[SerializeField] string _kind;
	string _item_id = null;
	[SerializeField] float _depth;
	
	public UITexture objTexture { get{ return _texture; } }
	/// <summary>
	/// w and h read through this property, so they need the material to have a main texture.
	/// </summary>
	public Texture mainTexture { get { return _texture.material.mainTexture; }
								 set { _texture.material.mainTexture = value; } }
	public string name {get{return _texture.transform.name;}}
	public string kind {get{return _kind;}}
	public float depth {get{return _depth;} set{_depth = value;}}
	public string item_id {get{return _item_id;} set{_item_id = value;}}

	public int w {get{return mainTexture.width;}}
	public int h {get{return mainTexture.height;}}

	public void ChangeParts(string chage, float dep) {
    	// An empty id hides the layer, leaves item_id as it was and returns; ChangeParts never
    	// reactivates the object.
    	if( string.IsNullOrEmpty(chage) ){
			_texture.gameObject.SetActive(false);
			return;
		}
		
		_texture.mainTexture = ResourcesLoadFromLocal.loadFromResource("Common/empty");
		item_id = chage;

		if(C.IsLoadResource){
			// Depth is applied as local z right after the synchronous load.
			_depth = dep;
			mainTexture = ResourcesLoadFromLocal.Load("Avatar/" + item_id);
			_texture.mainTexture = mainTexture;
	        _texture.transform.localPosition = new Vector3(_texture.transform.localPosition.x, _texture.transform.localPosition.y, _depth);
			// Scale equals pixel size, e.g. a 128x256 texture gives localScale (128, 256, 1).
			_texture.transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		}else{
			// _depth is stored before the load starts so evLoadTexture can read it when the
			// callback runs; a later ChangeParts call overwrites it.
			_depth = dep;

			csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
			// A new loader component is added to the game manager's object on each call.
			ResourcesLoadFromLocal rfl = gm.gameObject.AddComponent<ResourcesLoadFromLocal>();
			rfl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Avatar/"), chage, evLoadTexture);
		}
     }
	
	private void evLoadTexture(Texture2D tex)
	{
		// A null texture leaves the placeholder showing and the transform untouched.
		if(tex != null){
			_texture.transform.localPosition = new Vector3(_texture.transform.localPosition.x, _texture.transform.localPosition.y, _depth);
			_texture.transform.localScale = new Vector3(tex.width, tex.height, 1f);
			_texture.mainTexture = tex;
		}
	}
	
	public void showDebugLog()
	{
		MyDebug.LogFotmat("name = @@, kind = @@, depth = @@, item_id = @@", this.name, this.kind, this.depth, this.item_id);
	}
}
