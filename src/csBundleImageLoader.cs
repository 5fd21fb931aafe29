using UnityEngine;

/// <summary>
/// Unity still calls the empty Start and Update, though nothing happens in them.
/// </summary>
public class csBundleImageLoader : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
