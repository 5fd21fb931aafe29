/*
 * Plays a fan club animation chosen by charNo, freezing game time from Awake until every UITexture
 * in _texList has a texture. When they do, Update resumes time, stops the loading indicator and
 * plays a sound, and OnDestroy also restores time. Both buttons raise evFinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAniFanclub : csFullSCComponentBase
{
    [SerializeField]
    private List<UITexture> _texList;

    public static GameObject getObjectFromPrefab(GameObject parent, string charNo)
    {
        // charNo is appended unchanged, so the caller supplies any zero padding.
        string strPrefabName = C.getPrefabPath() + "Animation/AniFanclub" + charNo;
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
        Time.timeScale = 0;

        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        if (GM.isLoading)
            GM.DrawLoading(GameObject.FindGameObjectWithTag("MainPanel"));
    }

    private void OnDestroy()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Every _texList entry must be assigned, since each one is read without a null check; one
    /// missing texture keeps time at 0.
    /// </summary>
    private void Update()
    {
        if (Time.timeScale == 0f)
        {
            bool isOK = false;
            foreach (UITexture tex in _texList)
            {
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
