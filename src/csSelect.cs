/*
 * Draws three text labels every frame with Unity's immediate-mode GUI. Each label's rectangle is
 * recomputed from one of three scene objects that Start finds by name. The strings persist until
 * SetText replaces them.
 */
using UnityEngine;

public partial class csSelect : MonoBehaviour
{
	private GameObject objSelect1;
	private GameObject objSelect2;
	private GameObject objSelect3;
	private GameObject objSelectPanel;
	
	private Rect recSelect1;
	private Rect recSelect2;
	private Rect recSelect3;
	private int mFontSize;
	private float scale;

	private string select1;
	private string select2;
	private string select3;
	
	// Use this for initialization
	void Start ()
	{
		objSelect1 = GameObject.Find("Select1");
		objSelect2 = GameObject.Find("Select2");
		objSelect3 = GameObject.Find("Select3");
		objSelectPanel = GameObject.Find("SelectPanel");
		// Font size scales with screen height against a 640-pixel base. For example, at 1136
		// pixels high the scale is 1.775 and the font size is (int)44.375 = 44.
		scale = Screen.height / 640f;
		mFontSize = (int)(25*scale);

	}
	
	void OnGUI () {

		GUI.skin.label.fontSize = mFontSize;
		// The rects are filled from the objects on every OnGUI pass, so they are never cached
		// between frames.
		SetTextRect(objSelect1 , out recSelect1);
		SetTextRect(objSelect2 , out recSelect2);
		SetTextRect(objSelect3 , out recSelect3);
		
		GUI.Label(recSelect1, select1);
		GUI.Label(recSelect2, select2);
		GUI.Label(recSelect3, select3);
	}

	public void SetText(string s1, string s2, string s3)
	{
		select1 = s1;
		select2 = s2;
		select3 = s3;
	}
}
