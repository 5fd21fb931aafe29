/*
 * A popup that shows an image downloaded from a URL and acts when the image is tapped. A
 * one-letter code in the link opens an in-game purchase popup or scene, and any other link is
 * opened as an external URL. Init must supply both URLs before Start queues the download. On close
 * the object is destroyed and listeners receive the last flag given to OnActivate.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEventPop : csPopupComponentBase
{
    [SerializeField] UITexture _textureContent = null;

    public delegate void CloseEventPop(bool flg);
    public event CloseEventPop evCloseEventPop;

    private string _img_url;
    private string _link_url;

    private bool isCheck;

    /// <summary>
    /// Static lookup from link code to switch case, built on the first tap and shared by every
    /// instance afterwards.
    /// </summary>
    private static Dictionary<string, int> mapCache = null;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TopPage/EventPop";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300);

        return item;
    }

    protected void Start()
    {
        // The download manager is added to this popup's own object, so it goes away with it. The
        // texture lands in _textureContent under a file name derived from the image URL.
        csDownloadManager dm = gameObject.AddComponent<csDownloadManager>();

        dm.addDownloadTexture(_img_url, csAssistFunc.ConvertUrlImageToFilename(_img_url), _textureContent);
    }

    public void Init(string img_url, string link_url)
    {
        _img_url = img_url;
        _link_url = link_url;
    }

    private void OnClickImage()
    {
		if (mapCache == null) {
			mapCache = new Dictionary<string, int> (7) {
				{ "F", 0 },
				{ "G", 1 },
				{ "S", 2 },
				{ "D", 3 },
				{ "E", 4 },
				{ "M", 5 },
				{ "L", 6 }
			};
		}
		int sw;
		// A null link or any code not in the map falls to the else branch and is handed to
		// Application.OpenURL.
		if (_link_url != null && mapCache.TryGetValue (_link_url, out sw)) {
			switch (sw) {
			case 0:	// F, ガチャチャレンジ
				// The purchase popup opens only if at least one of free pass slots 1, 2 and 3 is
				// empty. With all three filled, the already-bought message is shown instead.
				if (!string.IsNullOrEmpty (GM.GameInfo.UserInfo.DicFreePass [1]) && !string.IsNullOrEmpty (GM.GameInfo.UserInfo.DicFreePass [2]) && !string.IsNullOrEmpty (GM.GameInfo.UserInfo.DicFreePass [3])) {
					csPopup.showPopupOK (string.Empty, string.Empty, csGameManager.GetString ("ETC00018"), null); // すでに購入済みです！
				} else {
					GameObject obj = csBuySaleItems.getObjectFromPrefab (GameObject.FindGameObjectWithTag ("MainPanel"));
					csBuySaleItems itm = obj.GetComponent<csBuySaleItems> ();
					itm.InitFreePassItem ();
				}
				break;

			case 1:	// G, ガチャへ移動
				// Each scene move passes MYROOM in its swap data. The L case also passes 1, which
				// is its only difference from the M case.
				GM.MoveScene (csGameManager.SceneState.GACHA, new csSceneSwapData (csGameManager.SceneState.MYROOM));
				break;
			case 2:	// S, アイテムチャレンジ
				GM.MoveScene (csGameManager.SceneState.MYITEMS, new csSceneSwapData (csGameManager.SceneState.MYROOM));
				break;
			case 3:	// D, ミニゲーム
				GM.MoveScene (csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData (csGameManager.SceneState.MYROOM, StoryType.MINI_GAME_STORY));
				break;
			case 4:	// E, ガチャイベント
				GM.MoveScene (csGameManager.SceneState.EVENT, new csSceneSwapData (csGameManager.SceneState.MYROOM));
				break;
			case 5:	// M, ホームへ
				GM.MoveScene (csGameManager.SceneState.MYROOM, new csSceneSwapData (csGameManager.SceneState.MYROOM));
				break;
			case 6:	// L, コレクションへ
				GM.MoveScene (csGameManager.SceneState.MYROOM, new csSceneSwapData (csGameManager.SceneState.MYROOM, 1));
				break;
			}
		} else {
			// 外部URL
			Application.OpenURL (_link_url);
		}
    }

    // 체크 여부에 따라 로그인 플로우 시작
    // true - 로그인 플로우, false - 로그인 플로우 안함(이미 완료된 상태)
    private void OnActivate(bool flg)
    {
        isCheck = flg;
    }

    // 팝업 닫기
    private void OnClose()
    {
        // Destroy takes effect at the end of the frame, so the event below still runs while this
        // object exists.
        Destroy( gameObject );

        if (evCloseEventPop != null)
        {
            evCloseEventPop(isCheck);
        }
    }
}
