/*
 * Runs a tab bar in which button i selects content object i. The chosen button gets its highlight
 * sprite, and the matching content is activated and initialised after a short delay. Taps arrive
 * in OnChange as index strings, and evTabChange reports the new index to listeners. _btnList,
 * _contentList and both sprite-name arrays are read by the same index, so they must match in
 * length and order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csTabControllerA : MonoBehaviour
{
    [SerializeField] private List<GameObject> _btnList = null;
    [SerializeField]
	private List<GameObject> _contentList = null;
	/// <summary>
	/// This is the selected tab, and its setter checks nothing. A value past the end of the lists
	/// makes the list lookups throw.
	/// </summary>
	[SerializeField] private byte _tabIndex = 0;
    [SerializeField] private string[] _normalImageName = null;
    [SerializeField] private string[] _highlightImageName = null;

	public byte TabIndex
	{
		get { return _tabIndex; }
		set { _tabIndex = value; }
	}
	
	public delegate void TabChange(int index);
	public event TabChange evTabChange;
	
	// Use this for initialization
	void Start ()
	{
        StartCoroutine("setDelayContentView");
    }
    IEnumerator setDelayContentView()
    {
        yield return new WaitForSeconds( 0.1f );
        setBtnState();
        setContentView();
    }
	
    void setBtnState()
    {
        UIImageButton imgBtn = null;
        cs2ndRelationButton btn = null;

        // Buttons are disabled while their sprites are reassigned and re-enabled in the last loop.
        // A button with neither component is skipped in every loop.
        foreach (GameObject obj in _btnList)
        {
            imgBtn = obj.GetComponent<UIImageButton>();
            if ( imgBtn != null )
            {
                imgBtn.isEnabled = false;
            }
            else
            {
                btn = obj.GetComponent<cs2ndRelationButton>();
                if ( btn != null )
                {
                    btn.isEnabled = false;
                }
            }            
        }

        // i advances for every button, including those with neither component, so it stays in step
        // with the sprite-name arrays.
        int i = 0;
        foreach (GameObject obj in _btnList)
        {
            imgBtn = obj.GetComponent<UIImageButton>();
            if ( imgBtn == null )
            {
                btn = obj.GetComponent<cs2ndRelationButton>();
                if ( btn != null )
                {
                    btn.normalSprite = _normalImageName[ i ];
                }
            }
            else
            {
                imgBtn.normalSprite = _normalImageName[i];
                imgBtn.hoverSprite = _highlightImageName[i];
                // Image buttons show the highlight when hovered or pressed. Buttons of the other
                // type only get a normal sprite.
                imgBtn.pressedSprite = _highlightImageName[i];
            }
            i++;
        }

        // Only the selected button's normal sprite is then replaced by its highlight: with
        // TabIndex 2, button 2 shows _highlightImageName[2] at rest.
        imgBtn = _btnList[TabIndex].GetComponent<UIImageButton>();
        if ( imgBtn == null )
        {
            btn = _btnList[TabIndex].GetComponent<cs2ndRelationButton>();
            if ( btn != null )
            {
                btn.normalSprite = _highlightImageName[ TabIndex ];
            }
        }
        else
        {
            imgBtn.normalSprite = _highlightImageName[TabIndex];
        }
        
        foreach (GameObject obj in _btnList)
        {
            imgBtn = obj.GetComponent<UIImageButton>();
            if ( imgBtn == null )
            {
                btn = obj.GetComponent<cs2ndRelationButton>();
                if ( btn != null )
                {
                    btn.isEnabled = true;
                }
            }
            else
            {
                imgBtn.isEnabled = true;
            }            
        }
    }

	private void OnChange( string strIndex )
	{
		// Taps are ignored while ResourcesLoadFromLocal.CheckLoading returns true, and taps on the
		// current tab do nothing.
		if ( ResourcesLoadFromLocal.CheckLoading() )
		{
			return;
		}
		
		// byte.Parse throws on text that is not a whole number from 0 to 255.
		if( TabIndex == byte.Parse( strIndex ) )
		{
			return;
		}

		// 인덱스 변경
		TabIndex = byte.Parse( strIndex );
		
		// 버튼 상태 변경
		setBtnState();
		
		// 컨텐츠 뷰 변경
		setContentView();

        // 이벤트 호출
        if (evTabChange != null)
        {
            evTabChange(TabIndex);
        }
	}

    public void OnReset()
    {
        // 버튼 상태 변경
        setBtnState();
        
        csTabContentBase contents = null;
		// Every active content is cleared but left active, and only the selected one is
		// initialised again.
		foreach (GameObject content in _contentList)
		{
			if ( content.activeSelf )
			{
				contents = content.GetComponent<csTabContentBase>();
				contents.ViewClear();
			}
		}

        contents = _contentList[TabIndex].GetComponent<csTabContentBase>();
        contents.Init();

        // 이벤트 호출
        if (evTabChange != null)
        {
            evTabChange(TabIndex);
        }
    }

    /// <summary>
    /// Does the same as OnReset without raising evTabChange.
    /// </summary>
    public void OnClearList()
    {
        // 버튼 상태 변경
        setBtnState();

        csTabContentBase contents = null;
        foreach (GameObject content in _contentList)
        {
            if (content.activeSelf)
            {
                contents = content.GetComponent<csTabContentBase>();
                contents.ViewClear();
            }
        }

        contents = _contentList[TabIndex].GetComponent<csTabContentBase>();
        contents.Init();
    }

	// Contents View 설정
	private void setContentView()
	{
		csTabContentBase contents = null;
		foreach (GameObject content in _contentList)
		{
			if ( content.activeSelf )
			{
                content.SetActive(false);
				contents = content.GetComponent<csTabContentBase>();
				contents.ViewClear();
            }
		}
        // Content is activated in contentLoads 0.1 seconds later. TabIndex is read when the wait
        // ends, so a second change within that time decides which content is shown.
        StartCoroutine("contentLoads");
	}
    IEnumerator contentLoads()
    {
        yield return new WaitForSeconds(0.1f);

        csTabContentBase tabContent = null;
        _contentList[TabIndex].SetActive(true);
        tabContent = _contentList[TabIndex].GetComponent<csTabContentBase>();
        tabContent.Init();
    }
	
	/// <summary>
	/// Does the same as the delayed step in setContentView, but immediately and without clearing
	/// other contents.
	/// </summary>
	public void contentLoad()
	{
		csTabContentBase tabContent = null;
        _contentList[TabIndex].SetActive(true);
        tabContent = _contentList[TabIndex].GetComponent<csTabContentBase>();
        tabContent.Init();
	}
	
	/// <summary>
	/// Both Add overloads forward to the selected content only.
	/// </summary>
	public void contentAdd()
	{
		csTabContentBase tabContent = null;
		tabContent = _contentList[TabIndex].GetComponent<csTabContentBase>();
		tabContent.Add();
	}
	
	public void contentAdd<T>(List<T> items) where T : class
	{
		csTabContentBase tabContent = null;
		tabContent = _contentList[TabIndex].GetComponent<csTabContentBase>();
		tabContent.Add(items);
	}

    public GameObject getCurrentContent()
    {
        return _contentList[TabIndex];
    }

    /// <summary>
    /// Returns the serialized list itself, so changes made by callers affect this controller.
    /// </summary>
    public List<GameObject> getContents()
    {
        return _contentList;
    }
}
