using UnityEngine;

/// <summary>
/// Test component; str and OnGUI hold no behaviour yet.
/// </summary>
public class csTestKakao : MonoBehaviour 
{
	public string str = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
	}
}
