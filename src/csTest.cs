using UnityEngine;

/// <summary>
/// Empty behaviour with no-op Start and Update.
/// </summary>
public class csTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
