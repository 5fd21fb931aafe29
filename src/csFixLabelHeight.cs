/*
 * Keeps a BoxCollider as tall as its UILabel's rendered bounds, once at Start and, if
 * isRealtimeFix is set, again every fixDelayTime seconds.
 */
using UnityEngine;
using System.Collections;

public class csFixLabelHeight : MonoBehaviour {

	UILabel _label;
	BoxCollider _collider;

	[SerializeField] bool isRealtimeFix = false;
	[SerializeField] float fixDelayTime= 1f;

	// Use this for initialization
	void Start () {
		_label = this.gameObject.GetComponent<UILabel>();
		_collider = this.gameObject.GetComponent<BoxCollider>();

		FixOnetime();

		if(isRealtimeFix)
			StartCoroutine("Fix");
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void	FixOnetime() {
		if(_label == null) _label = this.gameObject.GetComponent<UILabel>();

		float height = NGUIMath.CalculateRelativeWidgetBounds (_label.transform).size.y;

		Vector3	newSize = _collider.size;
		newSize.y = height;
		_collider.size = newSize;

		newSize = _collider.center;
		// Centering at minus half the height hangs the collider below the origin: a 40-unit label
		// gives center -20, spanning 0 to -40.
		newSize.y = height * -0.5f;
		_collider.center = newSize;
	}

	IEnumerator		Fix() {
		yield return new WaitForSeconds(fixDelayTime);
		FixOnetime();

		// Restarting itself makes the resize repeat each interval.
		StartCoroutine("Fix");
	}
}
