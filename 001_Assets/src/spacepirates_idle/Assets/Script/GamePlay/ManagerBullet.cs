using UnityEngine;

// Fires bullets: the BulletData row's model at pos, driven by a BulletAI with what the shooter gave it
// (cBulletNeed); a copied shot comes a second time just behind the first.
public class ManagerBullet
{
	public static BulletAI Create(int id, Vector3 pos, cBulletNeed bulletneed, Transform shooter, Transform target, BulletAI parent)
	{
		BULLETINFO info = BULLETINFO.GetData(id);
		if(info == null) return null;

		GameObject go = GameAssetLoad.LoadBullet(info.id_model, pos);
		if(go == null) return null;

		BulletAI bullet = (BulletAI)go.GetComponent(typeof(BulletAI));
		if(bullet == null) bullet = (BulletAI)go.AddComponent(typeof(BulletAI));
		bullet.Init(info, bulletneed, shooter, target, parent);

		if(bulletneed.isCopy)
		{
			cBulletNeed copy = bulletneed.Clone();
			copy.isCopy = false;
			BulletAI second = Create(id, pos - bullet.Get_Direction() * bullet.Get_Radius() * 2f, copy, shooter, target, parent);
			if(second != null) second.SetDirection(bullet.Get_Direction());
		}
		return bullet;
	}
}
