/*
 * Steps a sort selector on each click, shows the label for the current position, and calls the
 * FuncName method on Target through SendMessage. Start picks the label list by _isStoreSort and
 * does not build it when C.IsKorVer is set. getSortCurrentType maps the position to an eSortType.
 */
using UnityEngine;
using System.Collections.Generic;

public class csClothesSortButton : MonoBehaviour 
{
	[HideInInspector]
	private csGameManager	_gm;
	public csGameManager GM
	{
		get
		{
			return _gm;
		}
	}

	public GameObject	Target;
	public string		FuncName;

	[SerializeField]
	private UILabel		_labelSortType;
	
	private int			index;
	private List<string> _listStr;

	[SerializeField]
	private bool _isStoreSort;

	// Use this for initialization
	void Awake () 
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
		if( obj == null )
		{
			csGameManager.MoveToGameManagerCreateScene();
			return;
		}
		_gm = obj.GetComponent<csGameManager>();
	}

	void Start()
	{
		if( C.IsKorVer )
		{
			return;
		}

		_listStr = new List<string>();
		if( _isStoreSort )
		{
			_listStr.Add(csGameManager.GetString ("F000001"));
			_listStr.Add(csGameManager.GetString ("F000002"));
			_listStr.Add(csGameManager.GetString ("F000003"));
			_listStr.Add(csGameManager.GetString ("F000004"));
			_listStr.Add(csGameManager.GetString ("F000005"));
		}else
		{
			_listStr.Add(csGameManager.GetString ("C000033"));
			_listStr.Add(csGameManager.GetString ("C000034"));
			_listStr.Add(csGameManager.GetString ("C000026"));
			_listStr.Add(csGameManager.GetString ("C000027"));
			_listStr.Add(csGameManager.GetString ("C000028"));
		}
		
		setLabels();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick()
	{
		// Wraps when index+1 reaches 3, so index goes 0, 1, 0: from 1 it becomes 2, 2+1 >= 3, and
		// it resets to 0.
		++index;
		if( index + 1 >= 3 )
		{
			index = 0;
		}
		setLabels();
		if( Target != null )
			Target.SendMessage(FuncName);
	}

	private void setLabels()
	{
		if( C.IsKorVer )
		{
			return;
		}
		_labelSortType.text = (getStringCurrentIndex());
	}

	/// <summary>
	/// An index past the end of the list returns the literal ERROR instead of throwing.
	/// </summary>
	private string getStringCurrentIndex()
	{
		if( index < _listStr.Count )
		{
			return _listStr[index];
		}
		return "ERROR";
	}

	/// <summary>
	/// Shifted by one: index 0 gives eSortType value 1 and index 1 gives value 2.
	/// </summary>
	public csMyClothesTable.eSortType getSortCurrentType()
	{
		return (csMyClothesTable.eSortType)(index+1);
	}
}
