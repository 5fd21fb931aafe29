/*
 * Switches the bottom menu between a normal layout and a remove layout by keeping exactly one of
 * two child objects active.
 */
using UnityEngine;

public class csClothesBottomMenu : MonoBehaviour {

	[SerializeField]
	private GameObject normalMenu;
	[SerializeField]
	private GameObject removeMenu;

	private bool _isRemoveMode;

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Returns false and leaves both objects untouched when already in the requested mode; since
	/// _isRemoveMode starts false, a first SetNormalMode returns false.
	/// </summary>
	private bool setRemove(bool flag)
	{
		if (_isRemoveMode == flag) {
			return false;
		}

		_isRemoveMode = flag;
		
		normalMenu.SetActive(!_isRemoveMode);
		removeMenu.SetActive(_isRemoveMode);
		
		return true;
	}

	public bool SetRemoveMode()
	{
		return this.setRemove (true);
	}
	
	public bool SetNormalMode()
	{
		return this.setRemove (false);
	}
	
	public bool IsNormalMode()
	{
		return !_isRemoveMode;
	}
}
