/*
 * Reads a property-list XML text asset from Resources and appends one TextureInfo per numbered
 * frame to a caller-supplied array. The overloads without a number format use "000". The GM2
 * variant differs only in adding the height to y.
 */
using System;
using UnityEngine;

[Serializable]
public class PlistReader : MonoBehaviour
{
	public static int GetTextureCoordinates(UnityScript.Lang.Array textureInfoBuf, string prePath, string plistName)
	{
		return GetTextureCoordinates(textureInfoBuf, prePath, plistName, "000");
	}


	public static int GetTextureCoordinates(UnityScript.Lang.Array textureInfoBuf, string prePath, string plistName, string numFormat)
	{
		// The asset is loaded from the path prefix plus the plist name plus ".plist". Both
		// failures return -1 without touching the buffer.
		TextAsset textAsset = Resources.Load(prePath + plistName + ".plist", typeof(TextAsset)) as TextAsset;
		if (!textAsset) {
			Debug.Log("PlistReader: Can't load " + prePath + plistName + ".plist.txt!!");
			return -1;
		}
		XMLToHashtable xMLToHashtable = new XMLToHashtable();
		var wholeTable = xMLToHashtable.convertPropertyListXMLToHashtable(textAsset.text);

		var frames = wholeTable["frames"] as System.Collections.Hashtable;
		if (frames == null) {
			Debug.Log("PlistReader: Can't find \"frames\" Hashtable in " + plistName + ".plist.txt!!");
			return -1;
		}
		// Frames are looked up as name_000.png, name_001.png and so on, and the loop stops at the
		// first missing index. With format "000", index 7 looks up "name_007.png". int.Parse
		// throws if a field is missing or not numeric.
		for (int i = 0; ; i++) {
			var pngname = plistName + "_" + i.ToString(numFormat) + ".png";
			var target = frames[pngname] as System.Collections.Hashtable;
			if (target == null)
				break;
			var t = new TextureInfo();
			t.x = int.Parse(target["x"] as string);
			t.y = int.Parse(target["y"] as string);
			t.width = int.Parse(target["width"] as string);
			t.height = int.Parse(target["height"] as string);
			textureInfoBuf.push(t);
		}

		// This is the buffer's total length, so it includes any entries that were already in it.
		return textureInfoBuf.length;
	}

	public static int GetTextureCoordinatesGM2(UnityScript.Lang.Array textureInfoBuf, string prePath, string plistName)
	{
		return GetTextureCoordinatesGM2(textureInfoBuf, prePath, plistName, "000");
	}


	public static int GetTextureCoordinatesGM2(UnityScript.Lang.Array textureInfoBuf, string prePath, string plistName, string numFormat)
	{
		TextAsset textAsset = Resources.Load(prePath + plistName + ".plist", typeof(TextAsset)) as TextAsset;
		if (!textAsset) {
			Debug.Log("PlistReader: Can't load " + prePath + plistName + ".plist.txt!!");
			return -1;
		}
		XMLToHashtable xMLToHashtable = new XMLToHashtable();
		var wholeTable = xMLToHashtable.convertPropertyListXMLToHashtable(textAsset.text);

		var frames = wholeTable["frames"] as System.Collections.Hashtable;
		if (frames == null) {
			Debug.Log("PlistReader: Can't find \"frames\" Hashtable in " + plistName + ".plist.txt!!");
			return -1;
		}

		for (int i = 0; ; i++) {
			var pngname = plistName + "_" + i.ToString(numFormat) + ".png";
			var target = frames[pngname] as System.Collections.Hashtable;
			if (target == null)
				break;
			var t = new TextureInfo();
			t.width = int.Parse(target["width"] as string);
			t.height = int.Parse(target["height"] as string);
			t.x = int.Parse(target["x"] as string);
			// Here y is moved down by the frame height, so for y 100 and height 20 the stored y is
			// 120.
			t.y = int.Parse(target["y"] as string) + t.height;
			textureInfoBuf.push(t);
		}
		
		return textureInfoBuf.length;
	}
}
