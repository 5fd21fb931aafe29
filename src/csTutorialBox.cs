/*
 * Drives one tutorial dialog box. getComponentFromPrefab spawns the prefab named by a tutorial
 * index and hands it that index's string dictionary. checkTutorial maps a TutorialType to its
 * starting index, or to null once that tutorial is flagged done. Awake hides the panel and covers
 * it with a full-screen collider that swallows input until touchEnable lifts it after _touchDelay.
 * A click outside every child collider calls close, which passes the index to
 * C.SetTutorialFinishedToIndex and then either forwards a message to a target object or fades out
 * and destroys the box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(csKira))]
[RequireComponent(typeof(UIPanel))]
public class csTutorialBox : MonoBehaviour
{
	#region enum

	public enum TutorialType
	{
		StartMyRoom,

		PremiumGacha,

		// Mini Games
		MiniGame,

		// 셋팅 -> 메일박스
		MailBox,

		// 옷이동
		MoveClothes,

		// 호감도 팝업
		Nice,

		// 튜토리얼 1단계 마침
		EndDefaultTutorial,

		Snap,

		Reform,

		// 입장 강제 튜토리얼
		Club,

		// 패션 코디
		Fashion,

		// 칠판
		Board,

	}

	#endregion

	#region Fields

	private BoxCollider _touchDelayBox;

	/// <summary>
	/// Stays false until touchEnable runs; while false, Update ignores all clicks.
	/// </summary>
	private bool _isTouchEnabled = false;

	[SerializeField]
	private float _touchDelay = 0.3f;
	#endregion

	#region Delegate

	public delegate void TutorialNextProc(string currentTutoIdx);

	#endregion

	#region Events

	public event TutorialNextProc evNextProc;

	#endregion

	#region SerializeField Fields

	[SerializeField]
	private UILabel _label;

	#endregion

	#region SerializeField Image Fields

	[SerializeField]
	private UITexture _texChibi;

	[SerializeField]
	private UITexture _texBG;


	#endregion

	#region SerializeField Button Fields

	[SerializeField]
	private bool _isButtonTouch;

	[SerializeField]
	private string _methodButtonTouch = string.Empty;

	[SerializeField]
	private GameObject _targetButtonTouch;

	#endregion

	#region UIPanel Fields

	private UIPanel _uiPanel;

	#endregion

	#region KiraClass Fields

	private csKira _fadeInOut;

	#endregion

	#region Bool Fields

	private bool _isMouseDown = false;

	#endregion

	#region Dictionary Fields

	private Dictionary<string, string> _dic;

	#endregion

	#region csGameManager Fields

	private csGameManager _gm;
	#endregion

	#region List Fields

	/// <summary>
	/// Child colliders whose hits keep a click from closing the box.
	/// </summary>
	private List<BoxCollider> _listColliders = new List<BoxCollider>();

	#endregion

	#region Public Properties

	/// <summary>
	/// Game manager fetched in Awake, which the step scripts use to send packets and change scenes.
	/// </summary>
	public csGameManager GM
	{
		get { return _gm; }
	}

	public bool IsTouchEnabled
	{
		get { return _isTouchEnabled; }
	}

	public GameObject TargetButtonTouch
	{
		get { return _targetButtonTouch; }
	}
	#endregion

	#region Private Properties

	#endregion

	#region Design Messages

	/// <summary>
	/// Loads the prefab Tutorial/&lt;index&gt; under the prefab path, then parents it with unit
	/// scale and local Z -550.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent, string index)
	{
		string path = C.getPrefabPath() + "Tutorial/" + index;

		GameObject item = Instantiate(Resources.Load(path),
									new Vector3(0, 0, 0),
									Quaternion.identity) as GameObject;

		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);

		// Sync Z
		csAssistFunc.LocalTransformSetZ(item.transform, -550);

		return item;
	}

	/// <summary> 컴포넌트 설정 포함 </summary>
	public static csTutorialBox getComponentFromPrefab(GameObject parent, string index)
	{
		if (C.IsShowTutorialDebugLog == true)
		{
			Debug.Log("TUTORIAL CALL TO INDEX = " + index);
		}

		// Awake has already run inside Instantiate, and Init here runs before Start, so _dic is
		// set before any click can reach close or nextProc.
		GameObject obj = getObjectFromPrefab(parent, index);
		csTutorialBox myClass = obj.GetComponent<csTutorialBox>();
		csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();
		myClass.Init( gm.StringManager.getTutorialDic(index));
		return myClass;
	}

	public static string checkTutorial(TutorialType type)
    {
        // Off mode turns every type into null, so callers open no box.
        if (C.IsTutorialOffMode == true)
        {
            return null;
        }

        string tno = null;

        if (C.IsShowTutorialDebugLog == true)
        {
            Debug.Log("CHECK TUTORIAL = " + type);
        }

        csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();

        // Each case returns its index only while the user's flag is false. For example, Board
        // gives TU0000065 while IsBoard is false, and null once it is set.
        switch (type)
        {
            case TutorialType.StartMyRoom:
                // 시작하자마자 튜토리얼 타입 
                if (gm.GameInfo.UserInfo.Tutorial.IsDefault == false)
                {
                    tno = "TU0000001";
                }
                break;

            case TutorialType.MiniGame:
                if (gm.GameInfo.UserInfo.Tutorial.IsGame == false)
                {
                    tno = "TU0000035";
                }
                break;

            // 프리미엄 가챠
            case TutorialType.PremiumGacha:
                if (gm.GameInfo.UserInfo.Tutorial.IsUseGachaTicket == false)
                {
                    tno = "TU0000013";
                }
                break;

            // 우편함
            case TutorialType.MailBox:
                if (gm.GameInfo.UserInfo.Tutorial.IsMailBox == false)
                {
                    tno = "TU0000019";
                }
                break;

            // 의상이동
            case TutorialType.MoveClothes:
                if (gm.GameInfo.UserInfo.Tutorial.IsMoveClothes == false)
                {
                    tno = "TU0000023";
                }
                break;

            // 호감도 설정
            case TutorialType.Nice:
                if (gm.GameInfo.UserInfo.Tutorial.IsNice == false)
                {
                    tno = "TU0000025";
                }
                break;
            case TutorialType.EndDefaultTutorial:
                if (gm.GameInfo.UserInfo.Tutorial.IsEndTutorial == false)
                {
                    tno = "TU0000029";
                }
                break;
            case TutorialType.Snap:
                if (gm.GameInfo.UserInfo.Tutorial.IsSnap == false)
                {
                    tno = "TU0000052";
                }
                break;
            case TutorialType.Reform:
                if (gm.GameInfo.UserInfo.Tutorial.IsReform == false)
                {
                    tno = "TU0000042";
                }
                break;
            case TutorialType.Club:
                if (gm.GameInfo.UserInfo.Tutorial.IsClub == false)
                {
                    tno = "TU0000060";
                }
                break;
            case TutorialType.Fashion:
                if (gm.GameInfo.UserInfo.Tutorial.IsFashion == false)
                {
                    tno = "TU0000030";
                }
                break;

            case TutorialType.Board:
                if (gm.GameInfo.UserInfo.Tutorial.IsBoard == false)
                {
                    tno = "TU0000065";
                }
                break;
        }

        return tno;
    }


	#endregion

	#region MonoBehaviour Callbacks

	void Awake()
	{
		_gm = SingletonMonoBehaviour<csGameManager>.ShareInstance();

		_uiPanel = gameObject.GetComponent<UIPanel>();




		_fadeInOut = gameObject.GetComponent<csKira>();

		// get button colliders in childrens
		BoxCollider[] childrenColliders = gameObject.GetComponentsInChildren<BoxCollider>();

		// 버튼콜라이더 저장
		foreach (BoxCollider item in childrenColliders)
		{
			// These are gathered before any collider is added below, so a collider added here
			// never counts as a child hit in Update.
			_listColliders.Add(item);
		}
		// get boxCollider
		if (gameObject.GetComponent<BoxCollider>() == null)
		{
			// A size of 96000 by 64000 at z -5 covers the screen in front of the box, so touches
			// land here while it is enabled. An existing collider on the object is reused instead.
			_touchDelayBox = gameObject.AddComponent<BoxCollider>();
			_touchDelayBox.center = new Vector3(0, 0, -5);
			_touchDelayBox.size = new Vector3(96000, 64000, 1);
		}
		else
		{
			_touchDelayBox = gameObject.GetComponent<BoxCollider>();
		}

		// The panel stays hidden until Start begins the csKira fade-in, so the box does not show
		// before Init and Start have run.
		_uiPanel.alpha = 0;
	}

	void Start()
	{
		// start fade in
		_fadeInOut.StartAnimationFadeIn();

		// future
		string imgName = string.Empty;
		string labelName = string.Empty;
		string bgName = string.Empty;

		// future
		if (string.IsNullOrEmpty(labelName) == false)
		{
			// 개행문자 바꾸기
			_label.text = labelName.Replace("@n", "\n");
		}

		// 로컬 로드
		if (C.IsLoadResource == true)
		{
			Texture2D tex = null;

			if (string.IsNullOrEmpty(imgName) == false)
			{
				tex = ResourcesLoadFromLocal.Load("Tutorial/" + imgName) as Texture2D;
				_texChibi.mainTexture = tex;

				// 로고이미지 크기에 맞게 스케일 조정
				csAssistFunc.ScaleformSetXAndY(_texChibi.transform, tex.width, tex.height);
			}

			if (string.IsNullOrEmpty(bgName) == false)
			{
				tex = ResourcesLoadFromLocal.Load("Tutorial/" + bgName) as Texture2D;
				_texBG.mainTexture = tex;
			}

		}
		else
		{
			if (string.IsNullOrEmpty(imgName) == false)
			{

				MyDebug.Log(gameObject.name + " = " + imgName);
				// 어셋 번들에서
				ResourcesLoadFromLocal res = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
				res.LoadFromAssetbundleSingleImage(
					ResourcesLoadFromLocal.pathForDocumentsFile("Tutorial/"), imgName, this.evFinishedLoad);

			}

			if (string.IsNullOrEmpty(bgName) == false)
			{
				MyDebug.Log(bgName);
				ResourcesLoadFromLocal res = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
				res.LoadFromAssetbundleSingleImage(
					ResourcesLoadFromLocal.pathForDocumentsFile("Tutorial/"), bgName, _texBG);

			}
		}

		// touch 매직
		StartCoroutine(touchEnable());
	}

	#endregion

	#region Design Messages

	/// <summary>
	/// Waits _touchDelay seconds, 0.3 by default, then disables the full-screen collider and
	/// enables clicks, so earlier clicks are swallowed.
	/// </summary>
	IEnumerator touchEnable()
	{
		// delay timer
		yield return new WaitForSeconds(_touchDelay);

		// coll delete
		_touchDelayBox.enabled = false;

		// touch on
		_isTouchEnabled = true;
	}
	#endregion

	#region Public Methods

	/// <summary>
	/// The dictionary must hold an index key, which close and nextProc read; a null dictionary is
	/// only logged.
	/// </summary>
	public void Init(Dictionary<string, string> dic)
	{
		if (dic == null)
		{
			Debug.Log("DIC IS NULL");
		}

		_dic = dic;
	}

	/// <summary>
	/// These debug controls are drawn only while the game manager's bDebugMode is on. CLS TUTO
	/// destroys the box without calling close, TUTO FLAG sets seven finished flags, and reset
	/// deletes all PlayerPrefs.
	/// </summary>
	void OnGUI()
	{
		if (_gm.bDebugMode == true)
		{
			float lblH = Screen.height;
			GUI.Label(new Rect(200, lblH - 20, 400, 20), gameObject.name);

			if (GUI.Button(new Rect(300, 0, 100, 40), "CLS TUTO"))
			{
				Destroy(gameObject);
			}

			// 디버그용 다 플래그
			if (GUI.Button(new Rect(400, 0, 100, 40), "TUTO FLAG"))
			{
				GM.GameInfo.UserInfo.Tutorial.setFinishedDefault();
				GM.GameInfo.UserInfo.Tutorial.setFinishedUseGachaTicket();
				GM.GameInfo.UserInfo.Tutorial.setFinishedMailBox();
				GM.GameInfo.UserInfo.Tutorial.setFinishedSetAvatar();
				GM.GameInfo.UserInfo.Tutorial.setFinishedSetNice();
				GM.GameInfo.UserInfo.Tutorial.setFinishedFashion();
                GM.GameInfo.UserInfo.Tutorial.setFinishedGame();
            }

            if (GUI.Button(new Rect(600, 0, 70, 50), "reset"))
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
            }
		}
	}

	/// <summary>
	/// A click closes the box only if both press and release miss every child collider. A press on
	/// a child never sets _isMouseDown, so its release is ignored here.
	/// </summary>
	void Update()
	{
		if (_isTouchEnabled == false)
		{
			return;
		}

		// only _isButtonTouch true object
		if (_isButtonTouch == false)
		{
			return;
		}

		// down click
		if (Input.GetMouseButtonDown(0) == true)
		{
			bool isNext = false;

			foreach (BoxCollider item in _listColliders)
			{
				// clicked is target
				if (csTouchManager.checkHitCheckAtCollider(item) == true)
				{
					isNext = true;
					break;
				}
			}

			if (isNext == false)
			{
				_isMouseDown = true;
			}
		}

		if (_isMouseDown == true && Input.GetMouseButtonUp(0) == true)
		{
			bool isNext = false;

			foreach (BoxCollider item in _listColliders)
			{
				// clicked is target
				if (csTouchManager.checkHitCheckMouseUpAtCollider(item) == true)
				{
					isNext = true;
					break;
				}
			}

			if (isNext == false)
			{
				close();
			}

			// Reset on every release after a tracked press, whether or not that release closed the
			// box.
			_isMouseDown = false;
		}

	}

	/// <summary>
	/// Raises evNextProc with this box's index; with no subscriber it does nothing and reads no
	/// dictionary entry.
	/// </summary>
	public void nextProc()
	{
		if (evNextProc != null)
		{
			//튜토리얼 커스텀 다음 세팅 할떄
			if (C.IsShowTutorialDebugLog == true)
			{
				Debug.Log("NEXT TUTORIAL CUSTOM SETTING FROM = " + _dic["index"]);
			}
			evNextProc(_dic["index"]);
		}
	}

	/// <summary>
	/// Lets close act once per box; later calls, such as another click before the box is destroyed,
	/// return at once.
	/// </summary>
	private bool _isClosing;

	public void close()
	{
		if (_isClosing)
			return;

		_isClosing = true;

		if (C.IsShowTutorialDebugLog == true)
		{
			Debug.Log("closeTutorial");
		}

		// future
		if (C.IsShowTutorialDebugLog == true)
		{
			Debug.Log("SetTutorialFinishedToIndex = " + _dic["index"]);
		}

		C.SetTutorialFinishedToIndex(_dic["index"]);

        if (_targetButtonTouch != null &&
		   string.IsNullOrEmpty(_methodButtonTouch) == false)
		{
			// RequireReceiver logs an error if the target has no such method. In this branch the
			// box is not faded here, so it stays until something calls fadeOut.
			_targetButtonTouch.SendMessage(_methodButtonTouch, SendMessageOptions.RequireReceiver);
		}
		else
		{
			fadeOut();
		}
	}

	/// <summary>
	/// Turns off click handling in Update; only touchEnable sets the flag back, and it runs once
	/// from Start.
	/// </summary>
	public void setFinishedTouchProcess()
	{
		if (_isTouchEnabled == true)
		{
			_isTouchEnabled = false;
		}
	}

	/// <summary>
	/// Re-enables the full-screen collider first so touches are blocked during the fade, then
	/// starts the fade-out, waits 0.5 seconds and destroys the box.
	/// </summary>
	public void fadeOut()
	{
		if (_touchDelayBox != null)
		{
			_touchDelayBox.enabled = true;
		}

		StartCoroutine(faceoutAndDestroy());
	}

	IEnumerator faceoutAndDestroy()
	{
		_fadeInOut.StartAnimationFadeout();

		// 시간을 기다림
		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}
	#endregion

	#region Private Methods

	IEnumerator closeTutorial()
	{
		if (C.IsShowTutorialDebugLog == true)
		{
			Debug.Log("closeTutorial");
		}

		// future
		if (C.IsShowTutorialDebugLog == true)
		{
			Debug.Log("SetTutorialFinishedToIndex + TU0000002");
		}

		C.SetTutorialFinishedToIndex(_dic["index"]);

        if (_targetButtonTouch != null &&
		   string.IsNullOrEmpty(_methodButtonTouch) == false)
		{
			_targetButtonTouch.SendMessage(
				_methodButtonTouch, SendMessageOptions.RequireReceiver);
			yield return null;
		}
		else
		{
			_fadeInOut.StartAnimationFadeout();

			// 시간을 기다림
			yield return new WaitForSeconds(0.2f);

			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Asset bundle callback for the character image; it scales the texture object to the loaded
	/// pixel size.
	/// </summary>
	private void evFinishedLoad(Texture2D tex)
	{

		_texChibi.mainTexture = tex;
		// 로고이미지 크기에 맞게 스케일 조정
		csAssistFunc.ScaleformSetXAndY(_texChibi.transform, tex.width, tex.height);
	}
	#endregion
}
