/*
 * Each frame faces this object toward a target and mirrors the sprite by yaw, setting the sign of
 * the x scale cached at Start so flips never compound.
 */
using UnityEngine;

public class csDirectionTest : MonoBehaviour {
	public GameObject ObjTarget;
	public UISprite sprite;

	float scx;

	// Use this for initialization
	void Start () {
		scx = sprite.transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(ObjTarget.transform);
		// Yaws within 30 degrees of forward pass 90 and 270 to csAssistFunc, then the flip reads
		// the resulting yaw.
		if(transform.localEulerAngles.y < 30f || transform.localEulerAngles.y > 330f) {
			csAssistFunc.RotationformSetXAndY(transform, 90f, 270f);

			if(transform.localEulerAngles.y < 100f)
				csAssistFunc.ScaleformSetX (sprite.transform, -scx);
			else
				csAssistFunc.ScaleformSetX (sprite.transform, scx);

			return;
		}

		if(transform.localEulerAngles.y < 100f)
			csAssistFunc.ScaleformSetX (sprite.transform, -scx);
		else
			csAssistFunc.ScaleformSetX (sprite.transform, scx);

	}
}
