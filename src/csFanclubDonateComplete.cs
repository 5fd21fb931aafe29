/*
 * Shows a donation's result as a popup, with a progress bar that fills up to the character's new
 * share of its goal. Init takes the new total, the goal, the amount spent and the 1-based
 * character number as strings, and Start uses them to fill two labels. A short coroutine then
 * tweens the slider from zero to current/goal. OnOK writes the new total back to the main screen
 * through setDonatePoint and closes the popup. Init must be called before Start, because Start
 * reads only what Init stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csFanclubDonateComplete : csPopupComponentBase
{
	#region DELEGATE
	#endregion

	#region CONST
	#endregion

	#region PUBLIC_VARIABLE
	#endregion

	#region PRIVATE_VARIABLE
	[SerializeField] UISlider _slider;
	[SerializeField] UILabel _labelUsePoint;
	[SerializeField] UILabel _labelTargetPoint;
	
	private csFanclubInfo _info;
	private csFanclubMain _fanclubMain;
	/// <summary>
	/// Goal and reached points parsed in Init; their ratio current/goal is the slider's end value.
	/// </summary>
	private float _maxVal;
	private float _curVal;
	private string _strUsePoint = string.Empty;
	private string _strTargetPoint = string.Empty;
	private string _selectedChar;
	#endregion

	#region MonoBehaviour function
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		_labelUsePoint.text = csGameManager.GetString("FA000038").Replace("@d1", "[00FFFF]"+_strUsePoint+"[FFFFFF]");
		_labelTargetPoint.text = csGameManager.GetString("FA000039").Replace("@d1", "[00FFFF]"+_strTargetPoint+"[FFFFFF]");
		
		// A goal of 0 would make the ratio a division by zero, so the bar is set to end half full
		// (0.5 of 1) instead.
		if(_maxVal == 0)
		{
			_curVal = 0.5f;
			_maxVal = 1;
		}
		
		// Start from empty so the tween visibly fills the bar.
		_slider.sliderValue = 0;
		StartCoroutine( delayAnimation() );
	}
	
	private IEnumerator delayAnimation()
	{
		yield return new WaitForSeconds(0.1f);
		// Tweens from 0 to the ratio over 1.5 seconds, calling updateProgressBar with each value;
		// for example, 300 of 1000 ends at 0.3.
		iTweenManager.PlayWithHashTable(0.0f, (_curVal/_maxVal), 1.5f, "updateProgressBar", "linear", gameObject);
	}
	
	public void Init(csFanclubInfo info, csFanclubMain main, string curVal, string maxVal, string usePT, string selectChar)
	{
		_info = info;
		_fanclubMain = main;
		// float.Parse throws a FormatException on text that is not a number.
		_curVal = float.Parse(curVal);
		_maxVal = float.Parse(maxVal);
		_strUsePoint = usePT;
		
		// Remaining points clamp at zero: goal 1000 and total 700 give "300", while a total of
		// 1200 gives "0".
		float tgPT = _maxVal - _curVal;
		if(tgPT <= 0) tgPT = 0;
		_strTargetPoint = tgPT.ToString();
		_selectedChar = selectChar;
	}
	
	void OnDestroy()
	{
	}
	#endregion

	#region UI_EVENT
	#endregion
	
	#region RESPONSE_DATA
	#endregion

	#region PUBLIC_FUNC
	#endregion

	#region PRIVATE_FUNC
	private void updateProgressBar(float val)
	{
		_slider.sliderValue = val;
	}
	
	private void OnOK()
	{
		// _selectedChar is 1-based ("1" to "3"), but setDonatePoint indexes its arrays from 0.
		int charNo = int.Parse(_selectedChar)-1;
		_fanclubMain.setDonatePoint(charNo, _curVal);
		OnBack();
	}
	#endregion

	#region STATIC_FUNC
	/// <summary>
	/// Loads the prefab from Resources, puts it under the parent, and sets the scale to 0.1 and the
	/// local z to -300, the same placement as the other fan club popups.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "FanClub/" + "FanclubDonateComplete";
		GameObject obj = Instantiate( Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity ) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		
		return obj;
	}
	#endregion

	#region COROUTINE
	#endregion
}
