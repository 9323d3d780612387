using System;
using UnityEngine;

public class TxtReader
{
	public enum ReaderType
	{
		Resources
	}

	public static string[] Read(string folder, string name, ReaderType type)
	{
		return Read(folder, name, "\n", type);
	}

	// Loads the text table folder + name and splits it into records by the separator (a line by default).
	public static string[] Read(string folder, string name, string separator, ReaderType type)
	{
		TextAsset asset = (TextAsset)Resources.Load(folder + name, typeof(TextAsset));
		if (asset == null)
		{
			Debug.LogError("*TxtReader Read error - no text [ " + folder + name + " ]");
			return new string[0];
		}
		string[] records = asset.text.Split(new string[] { separator }, StringSplitOptions.None);
		for (int i = 0; i < records.Length; i++)
		{
			records[i] = records[i].Trim('\r', '\n');
		}
		return records;
	}
}
