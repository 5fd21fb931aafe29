/*
 * Runs the resource download screen. Start shuffles the help hints and shows one every 3 seconds.
 * It then either goes straight on when resources are already loaded or adds a ResourceFileManager
 * whose FTotalProgress drives the bar in Update. NextScene loads strings, waits until they are
 * ready, and moves to LOGIN without stacking this scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csResourcesDownload : csSceneBase
{
	public const float HELP_WAIT_INTERVAL = 3f;

	/// <summary>
	/// MIN_PROG_WIDTH + PROG_WIDTH = MAX_PROG_WIDTH (8 + 475 = 483); Update writes the literals 8
	/// and 475.
	/// </summary>
	public const int MAX_PROG_WIDTH = 483;

	public const int MIN_PROG_WIDTH = 8;

	public const int PROG_WIDTH = 475;

	private const string KEY_TITLE = "LT000001";

	private const string KEY_PER_FORMAT = "LT000002";

	private const string KEY_HELP_MAIN = "LT000003";

	private const string KEY_HELP_MINUTES = "LT000004";

	private const string KEY_HELP_SECONDS = "LT000005";

	private const string KEY_NECESSARY_WAITING = "LT000006";

	private readonly List<string> KEY_HELP_KEYS = new List<string>
	{
		"H000001",
		"H000002",
		"H000003",
		"H000004",
		"H000005",
		"H000006",
		"H000007",
		"H000008",
		"H000009"
	};

	[SerializeField]
	private UILabel _labelDownloadFileCnt;

	[SerializeField]
	private UILabel _labelDownloadFileName;

	[SerializeField]
	private UILabel _labelDownloadProg;

	[SerializeField]
	private UILabel _labelDownloadHelp;

	[SerializeField]
	private UISprite _spriteProgBarBG;

	[SerializeField]
	private UISprite _spriteProgBar;

	private ResourceFileManager _resourceFileManager;

	private List<string> _helpKeys;

	protected override void Start()
	{
		base.Start();
		InitHelpKeys();
		StartHelpMessage();
		if (C.IsLoadResource)
		{
			NextScene();
			return;
		}
		// When IsLoadResource is true the manager is never created, so Update returns early every
		// frame.
		_resourceFileManager = (ResourceFileManager)base.gameObject.AddComponent(typeof(ResourceFileManager));
		_resourceFileManager.Init(GM, base.gameObject, C.getDevice(), Extras.GetAppVersion());
		// NextScene is named by a string, so this string must match the method's name.
		_resourceFileManager.setFunctionName("NextScene");
	}

	private void InitHelpKeys()
	{
		// Shuffles by repeatedly removing a random entry from a copy, so each of the 9 keys
		// appears exactly once.
		List<string> list = new List<string>(KEY_HELP_KEYS);
		_helpKeys = new List<string>();
		while (list.Count != 0)
		{
			int index = Random.Range(0, list.Count);
			_helpKeys.Add(list[index]);
			list.RemoveAt(index);
		}
	}

	private void StartHelpMessage()
	{
		StartCoroutine(HelpMessage());
	}

	private IEnumerator HelpMessage()
	{
		int cnt = 0;
		while (true)
		{
			if (GM.isLoadCheckLoading())
			{
				// Wraps the index before use, so the shuffled order repeats. The label changes
				// only while isLoadCheckLoading is true, but the 3-second wait runs either way.
				cnt %= _helpKeys.Count;
				_labelDownloadHelp.text = csGameManager.GetLoadingString(_helpKeys[cnt++]).Replace("%n", "\n");
			}
			yield return new WaitForSeconds(3f);
		}
	}

	protected override void Update()
	{
		base.Update();
		if (_resourceFileManager == null)
		{
			return;
		}

		// The bar, its background and the label show only once progress is non-zero.
		if (_resourceFileManager.FTotalProgress() != 0f)
		{
			((Component)_labelDownloadProg).gameObject.SetActive(true);
			((Component)_spriteProgBar).gameObject.SetActive(true);
			((Component)_spriteProgBarBG).gameObject.SetActive(true);
		}
		else
		{
			((Component)_labelDownloadProg).gameObject.SetActive(false);
			((Component)_spriteProgBar).gameObject.SetActive(false);
			((Component)_spriteProgBarBG).gameObject.SetActive(false);
		}
		string text = (_resourceFileManager.FTotalProgress() * 100f).ToString("0.0");
		// Width is 8 + 475 × progress: 0.5 gives 245.5 with label "50.0", and 1 gives 483.
		float num = 8f + 475f * _resourceFileManager.FTotalProgress();
		((Component)_spriteProgBar).transform.localScale = new Vector3(num, ((Component)_spriteProgBar).transform.localScale.y, ((Component)_spriteProgBar).transform.localScale.z);
		_labelDownloadProg.text = csGameManager.GetLoadingString("LT000002").Replace("%f", text);
	}

	private void NextScene()
	{
		GM.loadStrings();
		StartCoroutine(waitingLoadString());
	}

	private IEnumerator waitingLoadString()
	{
		// Polls once per frame until strings are loaded.
		while (!GM.isLoadCheck())
		{
			yield return null;
		}

		GM.MoveSceneNoStack(csGameManager.SceneState.LOGIN, new csSceneSwapData(csGameManager.SceneState.RESOURCE_DOWNLOAD, 1, 0));
	}
}
