/*
 * Serves as a pattern root whose children are placed on a grid, one unit per column along x and
 * one per row along z from its position. Adjust moves the root back so that its width and height
 * stay within the given x and z bounds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class cGraphPop : MonoBehaviour	// ? : 圖形編號
{
	public float width;
	public float height;							// 圖形長寬

	public List<Transform> list_child = new List<Transform>();	// 生在以下圖形點陣圖頂端


//***********************************************
// 初始化
	public virtual void Init(Vector3 pos, float width, float height)
	{
		this.width = width;
		this.height = height;

		transform.position = pos;
	}

	public virtual void Set_Child(int row, int col, Transform child)
	{
		// Row 2, column 3 places the child at the root position plus (3,0,2).
		Vector3 pos = transform.position + new Vector3(col, 0, row);
		child.position = pos;

		child.gameObject.SetActive(true);

		list_child.Add(child);
	}




//***********************************************
// 入界調整
	public virtual void Adjust(float bound_x, float bound_z)
	{
		Debug.Log("bound z : " + bound_z + ", height : " + height + ", now pos_z : " + transform.position.z);

		float math_x;
		Vector3 new_pos;
		if(transform.position.x + width > bound_x)
		{
			// This reduces to bound_x - width, e.g. x 8, width 4, bound 10 gives 6.
			math_x = transform.position.x - (transform.position.x + width - bound_x);
			new_pos = transform.position;
			new_pos.x = math_x;
			transform.position = new_pos;
		}

		float math_z;
		if(transform.position.z + height > bound_z)
		{
			// Same clamp on z: the root moves so that z + height equals bound_z.
			math_z = transform.position.z - (transform.position.z + height - bound_z);
			new_pos = transform.position;
			new_pos.z = math_z;
			transform.position = new_pos;
		}
	}
	
}
