// Stand-in for iTween's iTweenPath: a named path of nodes set up in the scene, found by its name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        paths[pathName.ToLower()] = this;
    }

    void OnDisable()
    {
        iTweenPath found;
        if (paths.TryGetValue(pathName.ToLower(), out found) && found == this) paths.Remove(pathName.ToLower());
    }

    /// <summary>The nodes of the enabled path of that name (any case); null when the scene has none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found;
        if (paths.TryGetValue(requestedName.ToLower(), out found) && found != null) return found.nodes.ToArray();
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
