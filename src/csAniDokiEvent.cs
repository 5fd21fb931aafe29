/*
 * Plays a full-screen event animation for the current character, keeping game time frozen until
 * each of its textures has loaded. Awake sets timeScale to 0; Update restores it to 1, stops the
 * loading indicator and plays a sound once every non-null entry in _texList has a mainTexture.
 * OnDestroy also restores timeScale. Start can put one shared image on every scene object tagged
 * Star. The skip and previous buttons both raise evFinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAniDokiEvent : csFullSCComponentBase
{
    [SerializeField]
    private List<UITexture> _texList;
    private List<UITexture> _stars = new List<UITexture>();
    [SerializeField]
    private string _starPath = string.Empty;
    [SerializeField]
    private string _starFilename = string.Empty;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        // The character number is padded to two digits, so character 3 loads
        // "Animation/AniDokiEvent03".
        string strPrefabName = C.getPrefabPath() + "Animation/AniDokiEvent" + gm.GameInfo.CurrentStoryInfo.CurrentChar.ToString("00");
        GameObject item = Instantiate(Resources.Load(strPrefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        
        if(item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
        csAssistFunc.LocalTransformSetZ(item.transform, -10);
        
        return item;
    }
    protected override void Awake()
    {
        // Freezing time here, before Start, is what lets Update tell that it is still waiting for
        // textures.
        Time.timeScale = 0;

        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        if (GM.isLoading)
            GM.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));

        if (_stars != null)
        {
            // The tag search covers the whole scene, so Star objects outside this prefab get the
            // image too.
            GameObject[] stars = GameObject.FindGameObjectsWithTag("Star");

            foreach (GameObject star in stars)
            {
                _stars.Add(star.GetComponent<UITexture>());
            }
        }

        // The star image is applied only when Star objects were found and both the path and the
        // file name are set in the inspector.
        if (_stars.Count != 0 && !string.IsNullOrEmpty(_starPath) && !string.IsNullOrEmpty(_starFilename))
        {
            if (C.IsLoadResource)
            {
                Texture2D texture = ResourcesLoadFromLocal.Load(_starPath + _starFilename) as Texture2D;

                foreach (UITexture star in _stars)
                {
                    star.mainTexture = texture;
                }
            }
            else
            {
                ResourcesLoadFromLocal loadLocal = gameObject.AddComponent<ResourcesLoadFromLocal>();
                // In asset-bundle mode the image arrives through the callback, which then puts the
                // same texture on every collected star.
                loadLocal.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(_starPath), _starFilename,
                                                         delegate(Texture2D tex)
                                                         {
                                                             MyDebug.Log("foreach (UITexture star in _stars)");
                                                             foreach (UITexture star in _stars)
                                                             {
                                                                 star.mainTexture = tex;
                                                             }
                                                         });

            }
        }
    }

    private void OnDestroy()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Runs only while time is frozen. isOK becomes true when some texture is still missing, which
    /// keeps time stopped. An empty _texList, or one holding only nulls, resumes time on the first
    /// frame.
    /// </summary>
    private void Update()
    {
        if (Time.timeScale == 0f)
        {
            bool isOK = false;
            foreach (UITexture tex in _texList)
            {
                if (tex == null)
                {
                    // 에니메이션에서 사용되지 않는 곳이라면 널값이 들어갈 수 있음(예: AniJobChange01의 Star 1,2,3은 추가됨)
                    continue;
                }

                if (tex.mainTexture == null)
                {
                    isOK = true;
                    break;
                }
            }

            if (!isOK)
            {
                Time.timeScale = 1;

                GM.StopLoading();
                GM.SoundManager.play("Sound/se01");
            }
        }
    }

    public delegate void FinishedAnimation();
    public event FinishedAnimation evFinished;
    /// <summary>
    /// The previous-view button ends the animation exactly as skip does.
    /// </summary>
    void OnPrevView()
    {
        OnSkip();
    }
    void OnSkip()
    {
        if (evFinished != null)
        {
            evFinished();
        }
    }
}
