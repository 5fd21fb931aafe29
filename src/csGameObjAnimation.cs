/*
 * Wraps iTween's ScaleTo for a 0.3 s x/y scale tween, replacing zero sizes with 0.0001 and adding
 * a completion message only when a target object is given.
 */
using UnityEngine;
using System.Collections;

public class csGameObjAnimation : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public static void ScaleTo(GameObject obj , float sizeX , float sizeY , GameObject target ,string oncomplete)
    {
        if(sizeX == 0f)
        {
            sizeX = 0.0001f;
        }
        
        if(sizeY == 0f)
        {
            sizeY = 0.0001f;
        }
        
        Hashtable tParams = new Hashtable();
        tParams.Add("x", sizeX);
        tParams.Add("y", sizeY);
        tParams.Add("time", 0.3f);
        // Without a target no callback is registered and oncomplete is ignored.
        if(target != null && !target.Equals(string.Empty))
        {
            tParams.Add("oncompletetarget", target);
            tParams.Add("oncomplete",oncomplete);
        }
        
        iTween.ScaleTo (obj, tParams);
    }
}
