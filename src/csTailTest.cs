using UnityEngine;

/// <summary>
/// Copies the target's world position every frame, so this object trails it exactly.
/// </summary>
public class csTailTest : MonoBehaviour 
{
	public GameObject objTarget;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = objTarget.transform.position;
	}
}
