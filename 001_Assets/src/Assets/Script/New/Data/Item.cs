/*
 * Records an owned item's id, count and equipped flag; Assign copies all three from another record
 * and ignores null.
 */
using System;
using Boo.Lang.Runtime;
/// <summary>
/// 道具（红补,篮补，加速等该走道具表type区分）
/// </summary>
[Serializable]
public class TransferItem
{
	public int id;
	public int count;
	public bool isEquip;
	
    public TransferItem ()
	{
	}
	
	public virtual void Assign ( TransferItem src )
	{
		if( src == null ){
			return;
		}
		this.id = src.id;
		this.count = src.count;
		this.isEquip = src.isEquip;
	}
}
