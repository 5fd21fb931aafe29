/*
 * Creates the female avatar panel from a prefab and fills its part images from the avatar-part
 * string on the "MyRoom" object, like the male panel. The two differ in setDefaultImage, which
 * adds default shoes and dress.
 */
using UnityEngine;
using System.Collections.Generic;

public class csAvatarW : csAvatarBase {
	
	private enum AvatarW { 
		BAG, 
		BODY,
		CAP,
		DRESS,
		EARRING,
		FACE,
		GLASSES,
		GLOVES,
        HAIR_B,
        HAIR_F,
		NECKLACE,
		SHOESE,
		SOCKS
	}
	
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "MyRoom/PanelAvatarW";
        GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        // Reparenting keeps the world transform, so the local scale is set back to 1 afterwards.
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);

        csAssistFunc.LocalTransformSetZ(item.transform, -10f);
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

    protected override void setDefaultImage()
    {
        // The base defaults run first, then this method fills in shoes and dress for any key not
        // already in _dicPats. Parts already loaded for those keys are left as they are.
        base.setDefaultImage();

        // default
        Dictionary<string, string> defaultPts = new Dictionary<string, string>();
        defaultPts.Add(kSHOSE, "200001");   // shoes
        defaultPts.Add(kDRESS, "200000");   // cloth

        // Each default is applied only when its key is absent. For example, if the data already
        // set kDRESS, only the shoes default "200001" is applied.
        foreach (string key in defaultPts.Keys)
        {
            if (!_dicPats.ContainsKey(key))
            {
                setAvatarImage(key, defaultPts[key]);
            }
        }

    
    }
}
