/*
 * Popup that reports candy use and animates a progress bar. Init parses the current and maximum
 * values and must run before Start. Start fills the help text and resets the slider to 0. After
 * 0.1 s it tweens the slider linearly to current/maximum over 1.5 s, so 30 of 100 ends at 0.3. OK
 * raises evClose and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class csMyItemUseCandyComplete : csPopupComponentBase
{
	[SerializeField] UISlider _slider;
	[SerializeField] UILabel _labelHelp;

	public delegate void ClosePop();
	public event ClosePop evClose;

	private string _strUsePoint = string.Empty;
	private string _strTargetPoint = string.Empty;

	private float _maxVal = 0.0f;
	private float _curVal = 0.0f;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string resourceRoute = C.getPrefabPath() + "MyItems/MyItemUseCandyComplete";
		GameObject _item = Instantiate(Resources.Load(resourceRoute), new Vector3 (0f,0f,0f), Quaternion.identity) as GameObject;
		
		if ((_item == null)) { Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		_item.transform.parent = parent.transform;
		_item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(_item.transform, -300);
		return _item;
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start ();
		_labelHelp.text = csGameManager.GetString("F000015").Replace("@d", _strUsePoint);

		// A maximum of 0, as when Init never ran, falls back to a half-full bar and avoids
		// dividing by zero.
		if (_maxVal == 0.0f) {
			_curVal = 0.5f;
			_maxVal = 1.0f;
		}
		_slider.sliderValue = 0.0f;
		StartCoroutine(delayAnimation());
	}

	IEnumerator delayAnimation()
	{
		yield return new WaitForSeconds(0.1f);
		iTweenManager.PlayWithHashTable(0f, _curVal / _maxVal, 1.5f, "updateProgressBar", "linear", gameObject);
	}

	public void Init(string curVal, string maxVal, string usePT)
	{
		_curVal = float.Parse(curVal);
		_maxVal = float.Parse(maxVal);
		_strUsePoint = usePT;

		// Remaining points are clamped to 0: 30 of 100 gives "70", and 120 of 100 gives "0".
		float fTargetPoint = _maxVal - _curVal;
		if (fTargetPoint <= 0) {
			fTargetPoint = 0.0f;
		}
		_strTargetPoint = fTargetPoint.ToString();
	}

	void OnDestroy()
	{
	}

	void updateProgressBar(float val)
	{
		_slider.sliderValue = val;
	}

	void OnOK()
	{
		if (evClose != null) {
			evClose();
		}
		OnBack();
	}
	
}
