/// <summary>
/// Emitter contract with Create and Update, plus two hit callbacks; the son callback also receives
/// the bullet that hit.
/// </summary>
public interface IEmitter {
	void Create ();
	void SonBulletCollide(UnityEngine.Transform sonbullet ,  UnityEngine.Transform collidetarget ); // 子彈碰撞後要做甚麼動作
	void FatherBulletCollide(UnityEngine.Transform collidetarget ) ; // 子彈碰撞後要做甚麼動作
	void Update () ;
}
