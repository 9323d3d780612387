// Stand-in for Unity's Standard Assets script CombineChildren (it merges its children's meshes into one to save
// draw calls): a plain holder, since nothing is drawn here.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public bool generateTriangleStrips = true;
}
