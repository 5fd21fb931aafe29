/*
 * Shows a floating score. The caller must call setPoint before Start, which colors the label,
 * formats the sign, fades the label in and plays the "MoveUp" tween. MoveEnd fades the label out
 * and destroys the object 0.3 s later, so the caller does not clean it up. The code shown here
 * does not call MoveEnd.
 */
using UnityEngine;
using System.Collections;

public class csMiniGameTouchScore : MonoBehaviour {
	
	[SerializeField] private UILabel	_labelScore;
	
	private int _point	= 0;
	
	public Color ScoreColor	= Color.white;
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameTouchScore";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -3.0f);
		
		return obj;
	}
	
	// Use this for initialization
	void Start () {
		_labelScore.color = ScoreColor;
		
		// The sign is written separately: 2 shows "+ 2", -1 shows "- 1", and 0 shows "0".
		if(_point > 0.0f)
			_labelScore.text = "+ " + _point.ToString();
		else if(_point < 0.0f)
			_labelScore.text = "- " + (_point * -1.0f).ToString();
		else 
			_labelScore.text = _point.ToString();
		
		_labelScore.gameObject.GetComponent< csKira >().StartAnimationFadeIn();
		iTweenEvent ev = iTweenEvent.GetEvent(this.gameObject, "MoveUp");
		ev.Play();
		
	}
	
	public void setPoint(int point) {
		_point = point;
	}
	
	void MoveEnd() {
		_labelScore.gameObject.GetComponent< csKira >().StartAnimationFadeout();
		
		StartCoroutine(removeObject());
	}
	
	IEnumerator removeObject() {
		// Waits for the fade-out to show before destroying the object.
		yield return new WaitForSeconds(0.3f);
		
		Destroy(this.gameObject);
	}
}
