/*
 * Pages through the debug history text in a popup label: OnNext and OnPrev move a start index by
 * 3000 characters, getString returns up to 10000 characters from there, and OnClear resets both.
 */
using UnityEngine;

public class csDebugPop : csPopupComponentBase {

	private const int kPERPAGE = 10000;
	private const int kOFFSET = 3000;

	/// <summary>
	/// Static, so the position survives the popup being reopened.
	/// </summary>
	private static int _index = 0;

	[SerializeField] private UILabel _labelStr;
	[SerializeField] private UILabel _labelIndex;

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();

		_labelStr.text = getString ();
	}
	
	protected override void Update () {
		base.Update ();
	}

	void	OnClear() {
		_index = 0;
		_labelStr.text = string.Empty;

		MyDebug.clearDebugHistoryString ();
	}

	void	OnNext() {
		if(_index < MyDebug.getDebugHistoryString ().Length-kOFFSET)
			_index += kOFFSET;

		_labelStr.text = getString ();
	}
	void	OnPrev() {
		if(_index < kOFFSET)
			_index = 0;
		else
			_index -= kOFFSET;

		_labelStr.text = getString ();
	}

	string	getString() {
		int n = MyDebug.getDebugHistoryString ().Length;
		if(n > kPERPAGE) n = kPERPAGE;

		// For a 12000-character history at index 3000, n is capped at 10000, then only 9000
		// remain, so n becomes 9000.
		if(MyDebug.getDebugHistoryString ().Length-_index <= kPERPAGE) {
			n = MyDebug.getDebugHistoryString ().Length - _index;
		}


		Debug.Log(MyDebug.getDebugHistoryString().Length);
		Debug.Log(n);

		_labelIndex.text = _index + " / "  + MyDebug.getDebugHistoryString ().Length;
		return MyDebug.getDebugHistoryString().Substring(_index, n);
	}
}
