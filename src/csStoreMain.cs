/*
 * Store screen component that defers to the base lifecycle methods and opens the closet help page
 * from OnHelp.
 */
using UnityEngine;

public class csStoreMain : csFullSCComponentBase
{
    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    private void OnDestroy()
    {

    }


    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.CLOSET);
    }
}
