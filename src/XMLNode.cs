/*
 * Looks up parsed XML by '>'-separated paths. Each segment that reaches a list makes the next
 * segment be read as an integer index.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
///  A hashtable connected to an XMLParser. Supports using xpath at get
///  rule: if there is an ArrayList '>'+index to get the index'th subnode
///  </summary>
public class XMLNode : Hashtable {
    public XMLNode()
	{
	}
    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }
    public XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }
    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }
    /// <summary>
    /// Only list entries lead deeper. "items&gt;0&gt;name" gives list items, then node 0, then its
    /// "name" value. A non-list value is returned at once, and if path segments remain, the
    /// truncation is logged.
    /// </summary>
    private object GetObject(string path)
    {
        string[] nodes = path.Split('>');
        XMLNode x = this;
        XMLNodeList l = null;
        bool isList = false;
        for (int i = 0; i < nodes.Length; ++i)
        {
            if (isList)
            {
                // A segment that is not a number makes int.Parse throw FormatException.
                x = (XMLNode)l[int.Parse(nodes[i])];
                isList = false;
            }
            else
            {
                object o = x[nodes[i]];
                if (o is ArrayList)
                {
                    l = (XMLNodeList)o;
                    isList = true;
                }
                else
                {
                    if (i != nodes.Length - 1)
                    {
                        string subpath = string.Empty;
                        for (int j = 0; j <= i; j++)
                        {
                            subpath += '>' + nodes[j];
                        }
                        Debug.Log("xml path search truncated. Wanted: " + path + " got: " + subpath);
                    }
                    return o;
                }
            }
        }
        if (isList)
        {
            return l;
        }
        return x;
    }
}
