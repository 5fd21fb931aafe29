using UnityEngine;

/// <summary>
/// Holds an AudioClip set in the inspector; the class has no playback logic.
/// </summary>
public class csPlayBGM : MonoBehaviour
{
	[SerializeField]
	private AudioClip clip;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
