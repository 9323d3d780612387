/*
 * Parses XML text into an XmlDocument kept with a name, and looks up elements by tag name,
 * checking the root before searching the whole document.
 */
using System;
using System.Xml;

public class MyXml
{
	public string name;
	public XmlDocument document = new XmlDocument();

	public static MyXml LoadFromString(string name, string text)
	{
		MyXml mx = new MyXml();
		mx.name = name;
		mx.document.LoadXml(text);
		return mx;
	}

	// The first element of that name, the root included.
	public virtual XmlElement GetElement(string tagName)
	{
		if (document.DocumentElement != null && document.DocumentElement.Name == tagName)
			return document.DocumentElement;
		// When nothing matches, the empty node list's [0] gives null, so null is returned.
		return document.GetElementsByTagName(tagName)[0] as XmlElement;
	}
}
