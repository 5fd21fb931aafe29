/*
 * On start, shows one randomly chosen file from the serialized list in the serialized UITexture,
 * loading it directly by folder plus name or through a newly added ResourcesLoadFromLocal
 * component; a null or empty list or missing texture does nothing.
 */
using UnityEngine;

public class csResourcesLoadFromLocalRandom : MonoBehaviour 
{
    [SerializeField]
    private UITexture _texture;
    
    [SerializeField]
    private string _folder;
    
    [SerializeField]
    private string[] _fileNames;
    // Use this for initialization
    
	void Start () 
    {
        if(_fileNames == null)
        {
            return;
        }
        
        if(_fileNames.Length == 0)
        {
            return;
        }
        
        if(_texture == null)
        {
            return;
        }
        
        // The integer Random.Range excludes its upper bound, so the index is always within the
        // array.
        int random = Random.Range(0 , _fileNames.Length);
        
        string filename = _fileNames[random];
        
        if(C.IsLoadResource)
        {
            _texture.mainTexture = ResourcesLoadFromLocal.Load(_folder + filename);
        }
        else
        {
            ResourcesLoadFromLocal loader = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
            
            loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(_folder), filename, _texture);
        }
	}
}
