/*
 * Carries one accepted spawn request; each Add spawns the item and records its transform in limit,
 * so later limit checks count it.
 */
using UnityEngine;

[System.Serializable]
public class cItemCreateInfo
{
	public cItemPoplimit limit;
	public int type;
	public int id;
	public float time;
	
	public cItemCreateInfo(){}
	
	public virtual void Add()
	{
		limit.list_item.Add( ManagerItemPop.Create_Item(id, type, time) );
	}
	
	public virtual GameObject Add(Vector3 pos)
	{
		GameObject item_obj = ManagerItemPop.CreateObj(id, time, pos);
		limit.list_item.Add( item_obj.transform );
		return item_obj;
	}
}
