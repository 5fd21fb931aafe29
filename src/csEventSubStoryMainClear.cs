/*
 * Shows a popup with a sale's image and text, both chosen by the sale id that Init stores. The
 * expected order is getObjectFromPrefab, then Init, then Unity's Start, which reads that id. The
 * image comes either from local resources or from an asset bundle loaded by a component added at
 * runtime. Pressing OK closes the popup through OnBack and then calls every handler registered on
 * evOk.
 */
using UnityEngine;
using System;

public class csEventSubStoryMainClear : csPopupComponentBase
{
	#region Delegate
	public delegate void OnClickButton();
	#endregion

	private string			_sale_id;

	#region Event Handler
	/// <summary>
	/// Backing delegate for evOk; the add and remove accessors combine handlers into it, and it
	/// stays null until one is added, which is why OnOk checks it.
	/// </summary>
	private	OnClickButton	td;
	public event OnClickButton evOk
	{
		add {
			td += value;
		}
		remove {
			td -= value;
		}
	}
	#endregion

	#region public Static Member Function
	/*
	 * item 툴을 실행하면 item을 생성하고 초기 설정을 한다.
	 */
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath		= C.getPrefabPath()+ "Event/EventSubStoryMainClear";

		GameObject _item		= Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if (_item == null)
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

		_item.transform.parent	   = parent.transform;
		// Only x and y are shrunk to a tenth, and z stays 1; local Z is then set to -300.
		_item.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(_item.transform, -300f);

		return _item;
	}
	#endregion

	#region Member Variables
	[SerializeField] private UILabel	_labelItemText;
	[SerializeField] private UITexture	_textureItem;
	#endregion
	
	#region Unity Event Handler
	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		#region ═══ Base Class Start ═══
		base.Start();
		#endregion

		if (C.IsLoadResource == true)
		{
			// If Init has not run before Start, _sale_id is null and the path becomes just
			// "Sale/".
			Texture texture = ResourcesLoadFromLocal.Load("Sale/" + _sale_id);
			
			_textureItem.mainTexture = texture;
		}
		else
		{
			// In this branch the image loads through an added component, and the texture is
			// assigned only when its evFinishedLoad fires.
			ResourcesLoadFromLocal flt = gameObject.AddComponent <ResourcesLoadFromLocal>();
			flt.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Sale/"), _sale_id, _textureItem);

			flt.evFinishedLoad += (tex) => {
				_textureItem.mainTexture = tex;
			};
		}
		
		_labelItemText.text = GM.StringManager.getSales(_sale_id).Contents;
	}

	#endregion

	/*
	 * item을 사용할 때 초기화해야 하는 내용들의 선언.
	*/
	public void Init (string sale_id) {
		_sale_id = sale_id;
	}

	#region Button Touch Event Handler 
	/// <summary>
	/// The popup is closed first, and the OK handlers run afterwards.
	/// </summary>
	private void OnOk() {
		OnBack();

		if (td != null)
			td();
	}
	#endregion
}
