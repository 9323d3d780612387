using System;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class ManagerText : MonoBehaviour
{
}

[Serializable]
public class MyStory : MonoBehaviour
{
}

/// <summary>
/// Split passes the separator to Regex.Split as a pattern, so characters such as "." or "|" act as
/// regex syntax. The separator comes before the text.
/// </summary>
[Serializable]
public class MyString : MonoBehaviour
{
	public static string[] Split(string separator, string SplitText)//分隔字符串
	{ 
		return Regex.Split(SplitText ,separator); 
	}
}
