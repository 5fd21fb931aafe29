using UnityEngine;

public class csSampleItem01 : csTableItemBase {

	public string _testText;
	
	public GUIStyle _textStyle;
	
	// Use this for initialization
	protected override void Start() 
	{
		base.Start();
		
		// Records the time since startup at which this item was created.
		_testText = Time.time.ToString() + " sec";
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
	
	}
	

}
