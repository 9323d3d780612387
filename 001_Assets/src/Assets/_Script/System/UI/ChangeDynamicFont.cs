/*
 * When the object has a UILabel, sets that label's dynamic font to
 * Font/<Global.LocalPath><fontName>.ttf, loaded from the "font" asset bundle. Without a UILabel it
 * does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ChangeDynamicFont : MonoBehaviour
{
	public string fontName;
	
	public ChangeDynamicFont()
	{
		fontName = string.Empty;
	}
	
	public void Awake ()
	{
		UILabel label = (UILabel)GetComponent(typeof(UILabel));
		if(label == null)
			return;
		
		string Path = string.Empty;
		Path = "Font/" + Global.LocalPath + fontName + ".ttf";
		label.font.dynamicFont = MyAssetBundle.Load<Font>("font", Path);
    }
}
