/*
 * Immutable record pairing a string key with a target GameObject and a message name; all three are
 * set only by the constructor and exposed through read-only properties.
 */
using UnityEngine;

public class EventFuncInfo
{
    private GameObject _target;
    private string _key = string.Empty;
    private string _messageName = string.Empty;

    public EventFuncInfo(string key, GameObject target, string messageName)
    {
        this._key = key;
        this._target = target;
        this._messageName = messageName;
    }

    public string Key
    {
        get { return _key; }
    }

    public string MessageName
    {
        get { return _messageName;}
    }

    public GameObject Target
    {
        get { return _target; }
    }
}
