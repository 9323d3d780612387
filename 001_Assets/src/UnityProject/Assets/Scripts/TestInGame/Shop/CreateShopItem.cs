/*
 * Spawns a shop item through GameAssetLoad.LoadItem, passing the id as a string name, then
 * initializes its ShopItemAI from either a SHOPITEMINFO or a cd value.
 */
using UnityEngine;

[System.Serializable]
public class CreateShopItem : MonoBehaviour
{
	public CreateShopItem() {}

	public static GameObject Create(SHOPITEMINFO info, Vector3 pos)
	{
		GameObject obj = GameAssetLoad.LoadItem("" + info.id, pos);

		// The result is cast and used directly, so the loaded object must carry a ShopItemAI.
		ShopItemAI itemAI = (ShopItemAI)obj.GetComponent(typeof(ShopItemAI));
		itemAI.Init(info);
		
		return obj;
	}

	public static GameObject Create(int id, int cd, Vector3 pos)
	{
		GameObject prefab = (GameObject)Resources.Load("Prefab/item/"+id, typeof(GameObject));

		GameObject obj = GameAssetLoad.LoadItem("" + id, pos);

		ShopItemAI itemAI = (ShopItemAI)obj.GetComponent(typeof(ShopItemAI));
		itemAI.Init(cd);
		
		return obj;
	}
}
