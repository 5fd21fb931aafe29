/*
 * Remake scene root: Start runs the base setup and then setRemoveCoinBtn, and OnHelp opens help
 * for csHelp.MenuType.REMAKE.
 */
using UnityEngine;

public class csRemakeMain : csFullSCComponentBase
{
    //--------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();
    }

    //--------------------------------------------------------------
    protected override void Start()
    {
        base.Start();
        setRemoveCoinBtn();
    }
    //--------------------------------------------------------------
    private void OnDestroy()
    {
    }

    //--------------------------------------------------------------
    private void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.REMAKE);
    }

}
