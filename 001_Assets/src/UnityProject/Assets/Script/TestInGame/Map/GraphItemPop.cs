/*
 * Reads a text resource of groups, each a count followed by that many words, into strings of those
 * words joined by '#'. For example, "2","a","b" becomes "a#b#". An empty word ends the reading.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class GraphItemPop : MonoBehaviour
{
	public static List<string> Read(string path_graph)
	{
		List<string> list = new List<string>(); 
		string[] word = TxtReader.Read("GameText/", path_graph, MyGameSetting.Read_Type);
		
		for(int i=0; i<word.Length; i++)
		{
			if(word[i].Length > 0)
			{
				int column = int.Parse( word[i] );	// 畫面橫向上最大量
				string str_id = "";
				for(int j=i+1; j<i+1+column; j++)
					str_id += word[j] + "#";
				
				list.Add(str_id);
				
				// Jumps past this group's words; the loop increment then lands on the next count.
				i = i + column;
			}
			else break;
		}
		
		return list;
	}



	public virtual void Main(){}
}
