/*
 * One spawn bucket: key names a category, and list_item holds the objects spawned for it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class cItemPoplimit		// 存储了生成的itempop物，并且和其他地方需要的生成量进行数量限制
{
	public int key;					// ? : 製造出來的val
	public List<Transform> list_item = new List<Transform>();



//***********************************************
// 管理
	public virtual int Check(int key ,int max, bool check_child)  // 檢查是否超過上限 val, maxon, 是否需要子項
	{
		// Any other key answers 2 so that Check_Limit moves on to the next bucket.
		if(this.key == key)
		{
			int i=0;
			// Drops destroyed entries and destroys objects with no children left, so only objects
			// with live children count.
			while(i<list_item.Count)
			{
				if(list_item[i] == null) list_item.RemoveAt(i);
				else if(list_item[i].childCount == 0)
				{
					// 沒有送命的 "樹" 或 雜言物刪除
					Object.Destroy(list_item[i].gameObject);
					list_item.RemoveAt(i);
				}
				else i++;
			}

			// max 0 means unlimited and a negative max means full. For example, max 3 with
			// check_child and two objects holding 2 and 1 children totals 3, which returns 0
			// (full).
			if(max > 0)
			{
				int instance_num = list_item.Count;
				
				// 送命的 棵
				if(check_child)
				{
					instance_num = 0 ;
					for(i=0; i<list_item.Count; i++) instance_num += list_item[i].childCount;
				}
					
				if(instance_num >= max ) return 0;
			}
			else if(max < 0) return 0;
			
			return 1;
		}
		else return 2;
	}
	
	
	
	public virtual void DisableAll()
	{
		for(int i=0; i<list_item.Count; i++) if(list_item[i]) list_item[i].gameObject.SetActive(false);
	}

}
