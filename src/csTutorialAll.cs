/*
 * Paged tutorial viewer that loads one texture per page and shows a numbered title sprite. Start
 * resets to page 1 and starts a coroutine that requests pages 1 to nMaxSize, one per frame, from
 * local resources or from asset bundles depending on C.IsLoadResource. onCompleteLoadTexture
 * appends each result to arrayTexture, and setImages reads index page minus one. The texture
 * object stays hidden until the first load arrives, and the arrows page between 1 and nMaxSize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csTutorialAll : csPopupComponentBase { 

	private	const string TUTO = "Help/help_";
	private	const string TUTO_TITLE = "tuto_title_";

	[SerializeField] UITexture _texture;
	[SerializeField] UISprite _spriteTitle;

	[SerializeField] GameObject _objButtonL;
	[SerializeField] GameObject _objButtonR;
	List<Texture> arrayTexture;
	int current_count;
	[SerializeField] int nMaxSize = 6; 


	public static GameObject	getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Help/TutorialAll" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -550);

		return item;
	}

	protected override void Start ()
	{
		base.Start();
		current_count = 1;
		_objButtonL.SetActive( false );

		_texture.gameObject.SetActive( false );
		arrayTexture = new List<Texture>();
		
		_spriteTitle.spriteName = TUTO_TITLE + current_count.ToString("00");
		
		StartCoroutine(GetTextures());
	}

	IEnumerator GetTextures()
	{
		for (int i = 1; i <= nMaxSize; i++) 
		{
			// Requests the paths help_01, help_02 and so on up to nMaxSize, with one frame between
			// requests.
			GetTexture (TUTO + i.ToString("00"));
			yield return null;
		}
	}
	
	void GetTexture(string imagePath)
	{
		if (C.IsLoadResource) {

			// The local load finishes at once, so the callback runs within this call.
			onCompleteLoadTexture( ResourcesLoadFromLocal.Load(imagePath) as Texture2D ); 
		} 
		else 
		{
			string name    = csAssistFunc.ConvertAssetBundleImageToFilename(imagePath);
			string sources = csAssistFunc.ConvertAssetBundleImageToPath(imagePath);
			
			// A new loader component is added for each page and calls onCompleteLoadTexture when
			// it finishes.
			var assetLoader = gameObject.AddComponent<ResourcesLoadFromLocal>();
			assetLoader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(sources), name, onCompleteLoadTexture);						
		}	
	}

	void onCompleteLoadTexture( Texture2D tex )
	{
		arrayTexture.Add( tex as Texture );
		
		// The first arrival shows index 0 and reveals the texture object.
		if( _texture.gameObject.activeSelf == false ) {
			_texture.gameObject.SetActive(true);
			_texture.mainTexture = arrayTexture[0];
		}
		else if( arrayTexture.Count == current_count ) {
			_texture.mainTexture = arrayTexture[current_count-1];
		}
	}


	void OnClickLeft() {

		if( current_count <= 1 ) {
			return;
		}
		
		setImages( --current_count );

		if( current_count == 1 ) {
			_objButtonL.SetActive( false );
		}
		else {
			_objButtonL.SetActive( true );			
			_objButtonR.SetActive( true );			
		}
	}

	void OnClickRight() {
		
		if( current_count >= nMaxSize ) {
			return;
		}
		
		setImages( ++current_count );
		
		if( current_count == nMaxSize ) {
			_objButtonR.SetActive( false );
		}
		else {
			_objButtonL.SetActive( true );			
			_objButtonR.SetActive( true );			
		}
	}
	
	/// <summary>
	/// The list index is one below the page number. Paging right before that page's texture has
	/// loaded keeps the current image until the texture arrives.
	/// </summary>
	void setImages( int n )
	{
		if( n-1 < arrayTexture.Count ) {
			_texture.mainTexture = arrayTexture[n-1];
		}
		_spriteTitle.spriteName = TUTO_TITLE + n.ToString("00");
		_spriteTitle.MakePixelPerfect();
	}
}
