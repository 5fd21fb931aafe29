using System.IO;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Turns XML text into XMLNode tables. Each element becomes an XMLNode holding "_name" (its tag),
/// "_text" (its text, empty when it has none), "@attr" for each attribute, and, under each child
/// tag name, an XMLNodeList of the children with that tag. The node returned is a nameless root
/// whose lists hold the document element, so "rows&gt;0" reaches &lt;rows&gt;.
/// </summary>
public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XMLNode rootNode = new XMLNode();
		XMLNode currentNode = rootNode;
		Stack<XMLNode> parents = new Stack<XMLNode>();

		XmlReaderSettings settings = new XmlReaderSettings();
		settings.IgnoreWhitespace = true;
		settings.IgnoreComments = true;
		settings.IgnoreProcessingInstructions = true;

		using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
				{
					XMLNode node = new XMLNode();
					node["_name"] = reader.Name;
					node["_text"] = string.Empty;

					bool isEmpty = reader.IsEmptyElement;
					if (reader.MoveToFirstAttribute())
					{
						do
						{
							node["@" + reader.Name] = reader.Value;
						} while (reader.MoveToNextAttribute());
						reader.MoveToElement();
					}

					XMLNodeList list = currentNode[node["_name"]] as XMLNodeList;
					if (null == list)
					{
						list = new XMLNodeList();
						currentNode[node["_name"]] = list;
					}
					list.Push(node);

					if (!isEmpty)
					{
						parents.Push(currentNode);
						currentNode = node;
					}
					break;
				}
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.SignificantWhitespace:
					currentNode["_text"] = (string)currentNode["_text"] + reader.Value;
					break;

				case XmlNodeType.EndElement:
					currentNode = parents.Pop();
					break;
				}
			}
		}

		return rootNode;
	}
}
