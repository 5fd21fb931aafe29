/*
 * Saves a PNG of the screen area under this object's BoxCollider: Capture sets the output path and
 * starts a coroutine that waits for the frame to finish, projects the object's position through
 * the main camera, scales the collider size from a reference height to the screen height and reads
 * those pixels.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class csScreenshotRect : MonoBehaviour 
{
    public string SaveFilePath = string.Empty;
    
    public float height = 640;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    public void Capture(string path)
    {
        if(path != null)
        {
            SaveFilePath = path;
        }
        StartCoroutine("captureScreen");
    }
    
	private IEnumerator captureScreen()
    {
        yield return new WaitForEndOfFrame();
 
        Vector3 pos = Camera.mainCamera.WorldToScreenPoint(gameObject.transform.position);
        
        Vector3 scale = gameObject.GetComponent<BoxCollider>().size;
        
        // A 1280-pixel-tall screen with height 640 gives rate 2, so a 200×100 collider captures
        // 400×200 pixels centred on the object.
        float rate = Screen.height / height;
        
        scale *= rate;
        
        Rect rect = new Rect(pos.x - (scale.x * 0.5f), pos.y - (scale.y*0.5f), scale.x, scale.y);
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
 
        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);
 
        File.WriteAllBytes(SaveFilePath, bytes);
    }
}
