/*
 * Creates the male avatar panel from a prefab and fills its part images from the avatar-part
 * string held by the "MyRoom" object. getObjectFromPrefab loads the prefab from Resources,
 * attaches it to the given parent, resets its scale and sets local z to -10. InitAvatar turns
 * csMyRoom.AvatarParts into a dictionary and passes it to the base setAvatarImagesFromDic.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAvatarM : csAvatarBase {
	
	private enum AvatarM { 
		BAG, 
		BODY,
		CAP,
		DRESS,
		GLASSES,
		GLOVES,
		NECKLACE,
		SHOESE,
		SOCKS
	}
	
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "MyRoom/PanelAvatarM";
        GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
        // Reparenting keeps the world transform, so the local scale is set back to 1 here.
        item.transform.localScale = new Vector3(1f, 1f, 1f);

        csAssistFunc.LocalTransformSetZ (item.transform, -10f);

        return item;
    }
    
	protected override void Start () {
		base.Start();
	}
	
	public void InitAvatar(){

		csMyRoom _myRoom = GameObject.Find("MyRoom").GetComponent<csMyRoom>();

		Dictionary<string, string>	AvatarDic = csSetAvatarInfo.convertStringDic( _myRoom.AvatarParts );
        setAvatarImagesFromDic(AvatarDic);
	}

    /// <summary>
    /// Adds no default parts of its own; any defaults come only from the base implementation.
    /// </summary>
    protected override void setDefaultImage()
    {
        base.setDefaultImage();

        // no default data
    }
}
