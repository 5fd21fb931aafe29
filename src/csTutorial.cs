/*
 * Plays a click-through slideshow of full-screen images. Start creates a hidden 960x640 UITexture
 * child and starts a coroutine that requests one image per frame. Each image is loaded either
 * directly from local resources or from an asset bundle through a callback. Every load appends to
 * arrayTexture, and the image shown is its head. Clicks drop the head to show the next image; the
 * last click raises evClosed and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csTutorial : csFullSCComponentBase
{
	#region Delegate

	public delegate void onClosed();

	#endregion

	#region Events

	public event onClosed evClosed;

	#endregion

	#region SerializeField Fields

	[SerializeField]
	private string name = string.Empty;

	[SerializeField]
	private int nMaxSize = 0;

	#endregion

	#region UITexture Fields

	private UITexture currentImgObj;

	#endregion

	#region Image Fields

	private int currentImgCount = 1;

	private List<Texture> arrayTexture;

	#endregion

	#region MonoBehaviour Callbacks

	void Start()
	{
		arrayTexture = new List<Texture>();

		GameObject obj = new GameObject();
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3(960, 640, 1);
		currentImgObj = obj.AddComponent<UITexture>();
		currentImgObj.shader = Shader.Find("Unlit/Transparent Colored");
		obj.SetActive(false);

		StartCoroutine(GetTextures());
	}

	#endregion




	#region Design Messages

	private IEnumerator GetTextures()
	{
		for (int i = 1; i <= nMaxSize; i++)
		{
			Texture tex = null;
			// ToString("00") pads to two digits, so a name X with nMaxSize 3 requests X01, X02 and
			// X03.
			tex = GetTexture(name + i.ToString("00"));
			yield return null;
		}
	}

	private Texture GetTexture(string imagePath)
	{
		Debug.Log("imagePath : " + imagePath);

		Texture tex = null;

		// 로컬 로드
		if (C.IsLoadResource == true)
		{
			tex = ResourcesLoadFromLocal.Load(imagePath);
			arrayTexture.Add(tex);

			currentImgObj.gameObject.SetActive(true);
			currentImgObj.mainTexture = arrayTexture[0];

		}
		else
		{
			string realFilename = csAssistFunc.ConvertAssetBundleImageToFilename(imagePath);
			string realFolderPath = csAssistFunc.ConvertAssetBundleImageToPath(imagePath);

			ResourcesLoadFromLocal res = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
			res.LoadFromAssetbundleSingleImage(
				ResourcesLoadFromLocal.pathForDocumentsFile(realFolderPath), realFilename, onCompleteLoadTexture);
		}

		// In the asset bundle branch tex is still null here, because the texture arrives later
		// through onCompleteLoadTexture.
		return tex;
	}

	private void onCompleteLoadTexture(Texture2D tex)
	{
		arrayTexture.Add(tex);

		// Only the first arrival makes the image visible; later ones just queue behind it in
		// arrayTexture.
		if(currentImgObj.gameObject.activeSelf == false)
		{
			currentImgObj.gameObject.SetActive(true);
			currentImgObj.mainTexture = arrayTexture[0];
		}
	}

	#endregion

	#region Event Messages



	private void OnClick()
	{
		Debug.Log("currentImgCount : " + currentImgCount);

		// currentImgCount counts the image on screen, starting at 1. With nMaxSize 3, two clicks
		// advance and the third click closes.
		if (currentImgCount >= nMaxSize)
		{
			arrayTexture.Clear();
			CloseTutorial();
			return;
		}

		// 다음 이미지 체크
		if (arrayTexture.Count < 2)
		{
			return;
		}
		if (arrayTexture[1] == null)
		{
			Debug.Log("arrayTexture[1] == null");
			CloseTutorial();
			return;
		}

		// 현재 카운트 체크
		currentImgCount++;

		// 리스트의 0번째를 제거함
		arrayTexture.RemoveAt(0);

		// 다음 이매지 세팅
		currentImgObj.mainTexture = arrayTexture[0];
	}

	#endregion

	#region Private Methods

	private void CloseTutorial()
	{
		if (evClosed != null)
		{
			evClosed();
		}

		Destroy(gameObject);
	}
	#endregion
}
