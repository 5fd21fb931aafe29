/*
 * Sets up the friend screen. On Start it removes the coin button from the top bar and stacks the
 * six tab buttons in a vertical column, showing only the tabs that suit the current mode and
 * closing the gaps left by hidden ones. OnHelp opens the friend help page.
 */
using UnityEngine;

public class csFriendMain : csFullSCComponentBase
{
    [SerializeField]
    GameObject[] _tab_btns;

    enum eTAB
    {
        FRIEND = 0,
        KAKAO_FRIEND,
        FOLLOWER,
        RECOMMAND,
        INVITE,
        KAKAO_INVITE
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        TOPBAR.setRemoveCoinBtn();

        if(C.IsKatokMode == true)
        {
            // y = pos - offset*i, and the hidden INVITE tab adds offset to pos so the next tab
            // takes its slot. i = 0..3 give 165, 60, -45 and -150; i = 4 is hidden, so pos becomes
            // 270; i = 5 gives 270 - 525 = -255.
            int pos = 165;
            int offset = 105;
            // _tab_btns is indexed by eTAB, so it needs six entries in the enum's order.
            for(int i = (int) eTAB.FRIEND; i <= (int) eTAB.KAKAO_INVITE; i++)
            {
                GameObject go = _tab_btns[i];

                if(i == (int) eTAB.INVITE)
                {
                    go.SetActive(false);
                    pos += offset;
                    continue;
                }

                go.SetActive(true);

                setPosition(go, ((pos) - (offset*i)));
            }
        }
        else
        {
            // Hiding tabs 1 and 5 gives 125 (i = 0), then 0, -125 and -250 for i = 2 to 4, still
            // 125 apart.
            int pos = 125;
            int offset = 125;
            for(int i = (int) eTAB.FRIEND; i <= (int) eTAB.KAKAO_INVITE; i++)
            {
                GameObject go = _tab_btns[i];

                if(i == (int) eTAB.KAKAO_FRIEND || i == (int) eTAB.KAKAO_INVITE)
                {
                    go.SetActive(false);
                    pos += offset;
                    continue;
                }

                go.SetActive(true);
                setPosition(_tab_btns[i], ((pos) - (offset*i)));
            }
        }
    }

    /// <summary>
    /// Only y changes; x and z keep their current local values.
    /// </summary>
    private void setPosition(GameObject obj, float y)
    {
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, y, obj.transform.localPosition.z);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
    }

    #region UIButton
    /// <summary>
    /// Raises the help event.
    /// </summary>
    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.FRIEND);
    }
    #endregion
}
