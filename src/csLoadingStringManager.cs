/*
 * Adds a csLoadingTextParser in Awake and forwards to it: checkLoad reports whether its dictionary
 * is ready, and GetLoadingTextFromXML looks up a key.
 */
using UnityEngine;

public class csLoadingStringManager : MonoBehaviour {

	private csLoadingTextParser _loadingtext;
	 
	public bool checkLoad()
	{
		bool result = false;
		
		if(!_loadingtext.checkDic())
			return result;
		return true;
	}

	void Awake()
	{
		_loadingtext = gameObject.AddComponent<csLoadingTextParser>();
	}
	
	public string GetLoadingTextFromXML(string key)
	{
		return _loadingtext.getString(key);
	}
}
