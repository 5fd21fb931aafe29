/*
 * Switches between tab pages held in two parallel lists indexed by _tabIndex, where each page
 * carries a csTabContentBase. Start waits 0.1 seconds, then sets the button sprites and shows the
 * selected page. OnChange ignores a repeat selection; otherwise it refreshes the buttons and pages
 * and raises evTabChange. Active pages are hidden and cleared with ViewClear. The new page is then
 * activated after another 0.1-second delay and given Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csTabController : MonoBehaviour
{
    public delegate void    TabChange           (int index);
    public event            TabChange           evTabChange;
    
    /// <summary>
    /// Index i in _btnList must match index i in _contentList, and _tabIndex must be valid in both
    /// lists.
    /// </summary>
    [SerializeField]    List<GameObject>        _btnList;
    [SerializeField]    List<GameObject>        _contentList;
    [SerializeField]    byte                    _tabIndex           = 0;
    /// <summary>
    /// Sprite names are these prefixes plus the tab index. For example, a prefix of "tab_" gives
    /// "tab_0", "tab_1", and the selected tab uses the highlight prefix instead.
    /// </summary>
    [SerializeField]    string                  _normalImageName    = string.Empty;
    [SerializeField]    string                  _highlightImageName = string.Empty;

    public byte TabIndex
    {
        set
        {
            _tabIndex   = value;
        }
        get
        {
            return _tabIndex;
        }
    }

	// Use this for initialization
	void Start () 
    {
        StartCoroutine("setDelayContentView");
	}

    private IEnumerator setDelayContentView()
    {
        yield return new WaitForSeconds(0.1f);
        setBtnState();
        setContentView();
    }

    /// <summary>
    /// Buttons are disabled, re-skinned, then enabled again. For example, with three tabs and index
    /// 1, the sprites become normal0, highlight1 and normal2.
    /// </summary>
    void setBtnState()
    {
        // tab 버튼 상태 처리
        UIImageButton imgBtn    = null;

        foreach (GameObject obj in _btnList)
        {
            imgBtn              = obj.GetComponent<UIImageButton>();
            imgBtn.isEnabled    = false;                
        }

        int count               = 0;

        foreach (GameObject obj in _btnList)
        {
            imgBtn              = obj.GetComponent<UIImageButton>();
            imgBtn.normalSprite = _normalImageName + count.ToString();
            count++;
        }

        imgBtn                  = _btnList[TabIndex].GetComponent<UIImageButton>();
        imgBtn.normalSprite     = _highlightImageName + TabIndex.ToString();

        foreach (GameObject obj in _btnList)
        {
            imgBtn              = obj.GetComponent<UIImageButton>();
            imgBtn.isEnabled    = true;                
        }
    }

	//==========================
	// Response to event UGUI
	//==========================
    void OnChange(string strIndex)
    {
        // Non-numeric text, or a value outside 0 to 255, makes byte.Parse throw before any state
        // changes.
        if (TabIndex == byte.Parse(strIndex))       //이미 선택되어 있음
        {
            return;
        }

        TabIndex    = byte.Parse(strIndex);
        setBtnState();
        setContentView();
        // Raised only when the index actually changes.
        if (evTabChange != null)
            evTabChange(TabIndex);
    }

    //==========================
	// reset tab & btn & new sync
	//==========================
    public void OnReset()
    {
        // tab 버튼 상태 처리
        setBtnState();
    
        // content data reset
        csTabContentBase script     = null;
        
        // OnReset clears every active page and re-inits the selected one, with no hiding and no
        // delay. It then raises evTabChange even though the index is unchanged.
        foreach (GameObject obj in _contentList)
        {
            if (obj.activeSelf)
            {
                script      = obj.GetComponent<csTabContentBase>();
                script.ViewClear();
            }
        }

        script              = _contentList[TabIndex].GetComponent<csTabContentBase>();
        script.Init();

        if (evTabChange != null)
            evTabChange(TabIndex);
    }
		
	//==========================
	// process contenth view
	//==========================
    private void setContentView()
    {
        // 이전 tab content 비활성화 + init
        csTabContentBase content    = null;

        // Every currently active page is hidden and cleared here. The new page is activated later
        // by contentLoads.
        foreach (GameObject content_obj in _contentList)
        {
            if (content_obj.activeSelf)
            {
                content_obj.SetActive(false);
                content         = content_obj.GetComponent<csTabContentBase>();
                content.ViewClear();
            }
        }

        StartCoroutine("contentLoads");
    }

    private IEnumerator contentLoads()
    {
        // The index is read after the delay, so a change made during those 0.1 seconds shows the
        // newer tab.
        yield return new WaitForSeconds(0.1f);
        csTabContentBase baseObj    = null;

        // 현재의 tab content활성화 + load
        _contentList[_tabIndex].SetActive(true);
        baseObj = _contentList[_tabIndex].GetComponent<csTabContentBase>();
        baseObj.Init();
    }

    /// <summary>
    /// Does the same as contentLoads, but at once and without hiding the other pages.
    /// </summary>
    public void contentLoad()
    {
        csTabContentBase baseObj    = null;

        // 현재의 tab content활성화 + load
        _contentList[_tabIndex].SetActive(true);
        baseObj = _contentList[_tabIndex].GetComponent<csTabContentBase>();
        baseObj.Init();
    }

    /// <summary>
    /// Forwards to the selected page's Add hook. The generic overload below does the same for a
    /// list of items.
    /// </summary>
    public void contentAdd()
    {
        csTabContentBase baseObj    = null;

        // add
        baseObj = _contentList[_tabIndex].GetComponent<csTabContentBase>();
        baseObj.Add();
    }

    public void contentAdd<T>(List<T> items) where T : class
    {
        csTabContentBase baseObj    = null;

        // add
        baseObj = _contentList[_tabIndex].GetComponent<csTabContentBase>();
        baseObj.Add<T>(items);
    }
}
