/*
 * An ArrayList of XMLNode items with stack-style Push, which returns the new count, and Pop, which
 * takes the last item.
 */
using UnityEngine;
using System.Collections;

public class XMLNodeList : ArrayList {
    public XMLNodeList() : base()
    {
    }

    public XMLNode Pop()
    {
        XMLNode o = null;
        o = (XMLNode)this[Count - 1];
        this.Remove(o);
        return o;
    }
    public int Push(XMLNode item)
    {
        this.Add(item);
        return Count;
    }
}
