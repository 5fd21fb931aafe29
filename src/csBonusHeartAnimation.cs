/*
 * Loads one heart texture, gives it to every csAnimationHeart in _listHeart and starts each
 * heart's animation. When C.IsLoadResource is true the texture loads at once. Otherwise a
 * ResourcesLoadFromLocal component is added, loads it from an asset bundle and calls
 * evLoadFinished when done. The static helper instantiates the panel prefab under a given parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class csBonusHeartAnimation : MonoBehaviour
{
    [SerializeField]
    private List<csAnimationHeart> _listHeart;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {

        string prefabsPath = C.getPrefabPath() + "MyRoom/Panel BonusAnimation";
        GameObject item;

        item = Instantiate(Resources.Load(prefabsPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = new Vector3(0.0f, 0.0f, -75.0f);
        return item;
    }

    void Start () {

        if (C.IsLoadResource == true)
        {
            Texture tex = ResourcesLoadFromLocal.Load("MiniGame/etc_31");
            // evLoadFinished ignores the index; 0 matches the index passed to the asset-bundle
            // load.
            evLoadFinished(0, tex);
        }
        else
        {
            ResourcesLoadFromLocal resourceLoad = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
            
            resourceLoad.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("MiniGame/"), "etc_31", 0, evLoadFinished);
        }


    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void evLoadFinished(int index, Texture tex)
    {
        foreach (csAnimationHeart heart in _listHeart)
        {
            heart.setTexture(tex);
            heart.startAnimation();
        }
    }
}
