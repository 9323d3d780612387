/*
 * Parses the text into an XmlDocument and walks it recursively, converting only the first dict
 * directly under the root element; when there is none the result is an empty Hashtable.
 */
using System;
using System.Collections;
using System.Xml;

// An Apple property list (XML) as Hashtables: a dict is a Hashtable, an array a UnityScript Array,
// true/false a bool, anything else its text.
public class XMLToHashtable
{
	public virtual Hashtable convertPropertyListXMLToHashtable(string xml)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, no external DTD or entity is fetched while loading.
		document.XmlResolver = null;
		document.LoadXml(xml);
		XmlNode root = document.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Name == "dict")
				return (Hashtable)Convert(node);
		}
		return new Hashtable();
	}

	private object Convert(XmlNode node)
	{
		switch (node.Name)
		{
		case "dict":
			Hashtable table = new Hashtable();
			string key = null;
			foreach (XmlNode child in node.ChildNodes)
			{
				// Whitespace, comments and other non-element nodes are skipped.
				if (child.NodeType != XmlNodeType.Element)
					continue;
				if (child.Name == "key")
					key = child.InnerText;
				else if (key != null)
				{
					// Reached only after a key: an unpaired value is dropped, two keys in a row
					// keep the later, and a repeated key keeps its last value.
					table[key] = Convert(child);
					key = null;
				}
			}
			return table;
		case "array":
			UnityScript.Lang.Array array = new UnityScript.Lang.Array();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
					array.push(Convert(child));
			}
			return array;
		case "true":
			return true;
		case "false":
			return false;
		default:
			return node.InnerText;
		}
	}
}
