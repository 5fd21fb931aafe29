/*
 * Creates nCount sprite objects under this object and moves them all along the same iTween path
 * named "path". Each tween is linear and lasts 15 seconds, and object i starts 0.05 × i seconds
 * after the first. Only the first object's tween reports completion, and its handler stops every
 * tween named "ani".
 */
using UnityEngine;
using System.Collections.Generic;

public class csArmletAnimation : MonoBehaviour {

    [SerializeField]
    int nCount;

    [SerializeField]
    UIAtlas mAtlas;

    List<GameObject> arrayObj = new List<GameObject>();

    Vector3[] path;

    void Start ()
    {

        for (int i=0; i<nCount; i++)
        {

            GameObject newMovingObj = new GameObject();
            newMovingObj.name = "obj_"+i;

            UISprite spr = newMovingObj.AddComponent<UISprite>();
            spr.atlas = mAtlas;
            spr.spriteName = "c";
            newMovingObj.transform.localScale = new Vector3(0.203125f, 0.203125f, 0);
            newMovingObj.transform.position = new Vector3(-1,-1,-1);
            
            newMovingObj.transform.parent = this.gameObject.transform;
            arrayObj.Add(newMovingObj);

            // One csMoveToTargetGenarater component is added to this object per sprite, and each
            // is pointed at its own sprite.
            csMoveToTargetGenarater targetScript = this.gameObject.AddComponent<csMoveToTargetGenarater>();
            targetScript.moveTarget = newMovingObj;

        }

        // The path must be read before StartAnimation, because every tween takes it.
        path = iTweenPath.GetPath("path");

        StartAnimation();
    }
	
    void LateUpdate()
    {

    }

    void StartAnimation()
    {

        for (int i = 0; i < arrayObj.Count;i++ )
        {

            if(i == 0)
            {

                // Object 0 has no delay and the same duration as the rest, so it finishes first.
                // Its OnComplete stops all "ani" tweens, so later objects stop short. With 5
                // objects, the last one stops 0.2 s before the end of its path.
                iTween.MoveTo(arrayObj[i], iTween.Hash("name", "ani", "path", path, "time", 15f, "delay", i * 0.05f,                         
                                            "easetype", iTween.EaseType.linear, "oncomplete", "OnComplete", "oncompletetarget", gameObject));
            }else
            {

                iTween.MoveTo(arrayObj[i], iTween.Hash("name", "ani", "path", path, "time", 15f, "delay", i * 0.05f,                         
                                            "easetype", iTween.EaseType.linear));
            
            
            }

        }
    
    }

    void OnComplete()
    {
        iTween.StopByName("ani");
    }



    void Update()
    {
    
    }

}
