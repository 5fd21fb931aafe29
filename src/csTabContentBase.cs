/*
 * Base class for the pages that csTabController switches between. Awake caches the shared
 * csGameManager, puts the page at local x and y of 0, and hides it. Init, Add, Add<T> and
 * ViewClear are empty hooks for subclasses to override.
 */
using System.Collections.Generic;
using UnityEngine;

public class csTabContentBase : MonoBehaviour
{
    [HideInInspector]
    private csGameManager _gm;
    protected csGameManager GM
    {
        get
        {
            return _gm;
        }
    }

    virtual protected void Awake()
    {
        _gm = csGameManager.ShareInstance<csGameManager>();
        csAssistFunc.LocalTransformSetXAndY(transform, 0.0f, 0.0f);                 // set local position (x, y)
        gameObject.SetActive(false);
    }

    // Use this for initialization
    virtual protected void Start()
    {
        if (_gm == null)
        {
            _gm = csGameManager.ShareInstance<csGameManager>();
        }
    }

    virtual public void Init()
    {
    }

    virtual public void Add()
    {
    }

    virtual public void Add<T>(List<T> items) where T : class
    {
    }

    virtual public void ViewClear()
    {
    }
}
