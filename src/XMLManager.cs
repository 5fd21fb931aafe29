/*
 * Turns an XML table into dictionaries, reading it at once from resources or through an
 * asset-bundle loader that calls back later. The text goes to parsingSingle (row key to one value)
 * or parsingDual (row key to a column map). Callback loaders subscribe the handler to an event,
 * raise it once parsing is done, then destroy this component, and its OnDestroy clears the parsed
 * tree in mNode. The out overloads hand the result back directly when it is ready at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class XMLManager : MonoBehaviour
{
	/// <summary>
	/// Root of the last parsed document; each parse replaces it and ClearData releases it.
	/// </summary>
	private XMLNode mNode;
	
	public int nMaxCountInXML;

	void Start (){
	}
	
	void OnDestroy()
	{
		// Runs after the handlers have received their string dictionaries, so clearing the tree
		// here leaves those results intact.
		ClearData();
	}

	public void ClearData()
	{
		if(null != mNode)
			mNode.Clear();
		mNode = null;
	}

	public delegate void FinishedLoad(Dictionary<string, string> dic);
	public delegate void FinishedLoadDual(Dictionary<string, Dictionary<string, string>> dic);

	public event FinishedLoad evFinishedLoad;
	public event FinishedLoadDual evFinishedLoadDual;
	
	/// <summary>
	/// Completion passed to the asset-bundle loader: it parses the text, notifies evFinishedLoad
	/// subscribers and removes this component.
	/// </summary>
	void evLoadComp(string fileContents)
	{
		Dictionary<string, string> dic = null;
		
		dic = parsingSingle(fileContents);

		if(null != evFinishedLoad)
			evFinishedLoad(dic);

		Destroy(this);
	}
	
	void evLoadCompDual(string fileContents)
	{
		Dictionary<string, Dictionary<string, string>> dic = null;
		
		dic = parsingDual(fileContents);
		
		if(null != evFinishedLoadDual)
			evFinishedLoadDual(dic);
		
		Destroy(this);
	}
		
	/// <summary>
	/// The rows element's key attribute names the key column. Example: &lt;rows
	/// key="id"&gt;&lt;row&gt;&lt;id&gt;a&lt;/id&gt;&lt;name&gt;x&lt;/name&gt;&lt;/row&gt;&lt;/rows&gt;
	/// gives {a: x}. With several non-key columns, whichever is enumerated last supplies the value.
	/// </summary>
	private Dictionary<string, string> parsingSingle(string fileContents)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		
		XMLParser parser = new XMLParser();
		mNode = parser.Parse(fileContents);
		
		XMLNode node = mNode.GetNode("rows>0");
		string strAttr = GetXMLAttr(node, "key");
		int nCount = 0;
		foreach( XMLNode subNode in node.GetNodeList("row") ){
		
			string strValue = null;
			string strKey = string.Empty;
			
			foreach(string subKey in subNode.Keys)
			{
				// These entries hold the node's own text and element name, which GetXMLValue and
				// GetXMLKey read; they are not child columns.
				if(subKey.Equals("_text") || subKey.Equals("_name"))
					continue;

				XMLNode subSubNode = subNode.GetNode(subKey + ">0");
				if(subKey.Equals(strAttr))
				{
					strKey = GetXMLValue(subSubNode);
				}
				else
				{
					strValue = GetXMLValue(subSubNode);
				}
			}
			// Add throws ArgumentException when two rows share a key. This includes two rows
			// without the key column, since both give the empty key.
			dic.Add(strKey, strValue);
		
			nCount++;
		}
		
		return dic;
	}
	
	/// <summary>
	/// Keeps every column, the key column included: the example above gives {a: {id: a, name: x}}.
	/// Repeats are logged and the first occurrence kept, both for columns within a row and for row
	/// keys.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> parsingDual(string fileContents)
	{
		Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();
		
		XMLParser parser = new XMLParser();
		mNode = parser.Parse(fileContents);
		
		XMLNode node = mNode.GetNode("rows>0");
		string strAttr = GetXMLAttr(node, "key");
		int nCount = 0;
		foreach( XMLNode subNode in node.GetNodeList("row") ){

			Dictionary<string, string> _dic = new Dictionary<string, string>();
			string strKey = string.Empty;
			
			foreach(string subKey in subNode.Keys)
			{
				if(subKey.Equals("_text") || subKey.Equals("_name"))
					continue;

				XMLNode subSubNode = subNode.GetNode(subKey + ">0");
				if(subKey.Equals(strAttr))
				{
					strKey = GetXMLValue(subSubNode);
				}
				
				if(_dic.ContainsKey(GetXMLKey(subSubNode)))
				{
					Debug.LogWarning("SAME KEY = " + GetXMLKey(subSubNode));
				}
				else
				{
					_dic.Add(GetXMLKey(subSubNode), GetXMLValue(subSubNode));
				}
			}
			if(dic.ContainsKey(strKey))
			{
				Debug.LogWarning("SAME KEY = " + strKey);
			}
			else
			{
				dic.Add(strKey, _dic);
			}
		
			nCount++;
		}
		
		return dic;
	}
	
	/// <summary>
	/// The handler is subscribed first so the resource branch can raise it before returning and the
	/// bundle branch can raise it later via evLoadComp. An empty name destroys the component
	/// without calling the handler.
	/// </summary>
	public void XMLDeserializeAsync(string filename, FinishedLoad func)
	{
		evFinishedLoad += func;
		
		if(false == string.IsNullOrEmpty(filename))
		{
			string fileContents;

			if(C.IsLoadResource)
			{
				fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
				
				Dictionary<string, string> dic = parsingSingle(fileContents);
				
				if(null != evFinishedLoad)
					evFinishedLoad(dic);
				Destroy(this);
			}
			else
			{
				fileContents = null;
				ResourcesLoadFromLocal local = gameObject.AddComponent<ResourcesLoadFromLocal>();
				// filename needs a '/': Xml/t_tutorial gives folder Xml, mapped by
				// pathForDocumentsFile, and bundle name t_tutorial. Without a slash, Substring(0,
				// -1) throws.
				local.LoadFromAssetbundleXML(ResourcesLoadFromLocal.pathForDocumentsFile(filename.Substring(0, filename.LastIndexOf('/'))),
						filename.Substring(filename.LastIndexOf('/') + 1), 
						fileContents,
						evLoadComp);
			}			
		}
		else
		{
			Destroy(this);
		}
	}
	
	/// <summary>
	/// Synchronous only, with no events and no Destroy; when isLoadResource is false, dic is null.
	/// </summary>
	public void XMLDeserialize(string filename, out Dictionary<string, string> dic, bool isLoadResource)
	{
		if(string.IsNullOrEmpty(filename))
		{
			dic = null;
			return;
		}
	
		if(isLoadResource)
		{
			string fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
			dic = parsingSingle(fileContents);
		}
		else
		{
			dic = null;
		}
	}
	
	public void XMLDeserialize(string filename, out Dictionary<string, string> dic)
	{
		if(string.IsNullOrEmpty(filename))
		{
			dic = null;
			return;
		}
		
		if(C.IsLoadResource)
		{
			string fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
			
			dic = parsingSingle(fileContents);
		}
		else
		{
			dic = null;
		}
	}
	
	/// <summary>
	/// Ignores C.IsLoadResource and always reads from resources, so the handler runs before this
	/// call returns.
	/// </summary>
	public void XMLDeserializeDualFromLocal(string filename, FinishedLoadDual func)
	{
		evFinishedLoadDual += func;
		
		if(false == string.IsNullOrEmpty(filename))
		{
			string fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
			
			Dictionary<string, Dictionary<string, string>> dic = parsingDual(fileContents);
			if(null != evFinishedLoadDual)
				evFinishedLoadDual(dic);
			Destroy(this);
		}
		else
		{
			Destroy(this);
		}
	}
	
	public void XMLDeserializeDual(string filename, FinishedLoadDual func)
	{
		evFinishedLoadDual += func;
		if(false == string.IsNullOrEmpty(filename))
		{
			string fileContents;
			if(C.IsLoadResource)
			{
				fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
				
				Dictionary<string, Dictionary<string, string>> dic = parsingDual(fileContents);
				if(null != evFinishedLoadDual)
					evFinishedLoadDual(dic);
				Destroy(this);
			}
			else
			{
				fileContents = null;
				ResourcesLoadFromLocal local = gameObject.AddComponent<ResourcesLoadFromLocal>();
				local.LoadFromAssetbundleXML(ResourcesLoadFromLocal.pathForDocumentsFile(filename.Substring(0, filename.LastIndexOf('/'))),
						filename.Substring(filename.LastIndexOf('/') + 1), 
						fileContents,
						evLoadCompDual);
			}
		}
		else
		{
			Destroy(this);
		}
	}
	
	/// <summary>
	/// In the bundle branch dic is null, since the bundle
	/// result only arrives later through evLoadCompDual.
	/// </summary>
	public void XMLDeserialize(string filename, out Dictionary<string, Dictionary<string, string>> dic)
	{
		if(string.IsNullOrEmpty(filename))
		{
			dic = null;
			return;
		}
		
		string fileContents;
		
		if(C.IsLoadResource)
		{
			fileContents = ResourcesLoadFromLocal.LoadFromResourceXML(filename);
		}
		else
		{
			fileContents = null;
			// This branch later raises evFinishedLoadDual for handlers subscribed beforehand and
			// then destroys the component, while the resource branch keeps the component.
			ResourcesLoadFromLocal local = gameObject.AddComponent<ResourcesLoadFromLocal>();
			local.LoadFromAssetbundleXML(ResourcesLoadFromLocal.pathForDocumentsFile(filename.Substring(0, filename.LastIndexOf('/'))),
					filename.Substring(filename.LastIndexOf('/') + 1), 
					fileContents,
					evLoadCompDual);
			dic = null;
			return;
		}
		dic = parsingDual(fileContents);
	}

	private string GetXMLKey(XMLNode node)
	{
		string str;
		try
		{
			str = node.GetValue("_name");
		}
		catch
		{
			str = string.Empty;
		}

		return str;
	}

	private string GetXMLValue(XMLNode node)
	{
		string str;
		try
		{
			str = node.GetValue("_text");
		}
		catch
		{
			str = string.Empty;
		}
		
		return str;
	}

	
	/// <summary>
	/// On an exception it logs and returns empty, which matches no column, so every row key stays
	/// empty.
	/// </summary>
	private string GetXMLAttr(XMLNode node, string attr)
	{
		string str;
		try
		{
			str = node.GetValue("@" + attr);
		}
		catch
		{			
			Debug.Log("GetXMLAttr exception");
			str = string.Empty;
		}
		
		return str;
	}
}
