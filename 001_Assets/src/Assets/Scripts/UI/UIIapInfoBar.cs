/*
 * Holds references to the icon and labels of an in-app purchase entry; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class UIIapInfoBar : MonoBehaviour
{
	public UISprite	spriteIcon;
	public UILabel	labelName;
	public UILabel	labelDescription;
	public UILabel	labelDiscounts;
	public UILabel	labelPrice;

	public void Start()
	{
	}

	public void Update()
	{

	}
}
