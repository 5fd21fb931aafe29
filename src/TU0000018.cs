/*
 * Tutorial step that shows an avatar item's image and name, then leaves for the mailbox. Init must
 * set the item ID before Start runs, because Start reads it only once.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000018 : MonoBehaviour {
	
	csTutorialBox _tutorial;
	
	[SerializeField] UILabel _labelItemName;
	[SerializeField] UITexture _texture;
	private string _itemId;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {

		// With no ID set, the texture and the name label keep their prefab contents.
		if(!string.IsNullOrEmpty(_itemId))
		{
			if(C.IsLoadResource)
			{
				_texture.mainTexture = ResourcesLoadFromLocal.Load ("AvatarItem/" + _itemId);
			}
			else
			{
				ResourcesLoadFromLocal _LoadFromLocal = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
				_LoadFromLocal.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile( "AvatarItem/" ), _itemId, _texture);
			}
			
			csAvatarItemInfo itemInfo = csGameManager.GetAvatarInfo(_itemId);

			_labelItemName.text = itemInfo.Name;
		}
	}
	
	public void Init(string itemId)
	{
		_itemId = itemId;
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000018" );
		_tutorial.fadeOut();

		csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();

		// Moves to the mailbox scene with swap data naming the gacha scene and two zeros; nextProc
		// is not called.
		GM.MoveScene(csGameManager.SceneState.MAILBOX, new csSceneSwapData(csGameManager.SceneState.GACHA, 0, 0));
	}
}
