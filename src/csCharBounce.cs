/*
 * Once UpdatePos is called, this object's y matches _target's world y every frame.
 */
using UnityEngine;


public class csCharBounce : MonoBehaviour
{
	[SerializeField] private GameObject _target;
	private bool _isUpdatePos;
	
	void Update () {
		if(_target != null && _isUpdatePos){
			csAssistFunc.TransformSetY(transform ,_target.transform.position.y);
		}
	}
	
	public void UpdatePos()
	{
		_isUpdatePos = true;
		// Aligns right away rather than waiting for the next Update.
		csAssistFunc.TransformSetY(transform, _target.transform.position.y);
	}
	
}
