/*
 * Loads a body texture at startup, puts it on the "body" object's material, and recolours it when
 * a button handler fires.
 */
using UnityEngine;

public class csTestButtons : MonoBehaviour 
{

	private Texture2D textureBody;
	
	// Use this for initialization
	void Start () 
	{
		
		UITexture body = GameObject.Find("body").GetComponent<UITexture>();
		
		textureBody = ResourcesLoadFromLocal.TextureFromLocalFile("body.png", 223, 472, TextureFormat.ARGB32);
		body.material.mainTexture = textureBody;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void bColor1()
	{
		// The colour channels are divided by 255 to fit Color's 0 to 1 range; for example, 244/255
		// is about 0.957.
		csColorChange.ChangeColor(textureBody, new Color(244.0f/255.0f, 213.0f/255.0f, 193.0f/255.0f), new Color(255.0f/255.0f, 210.0f/255.0f, 192.0f/255.0f));
	}
	
	void bColor2()
	{
	}
	
	void bColor3()
	{
	}
	
	void bColor4()
	{
	}
	
}
