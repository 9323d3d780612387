using UnityEngine;

// The HUD's small bar with the hp left of the enemy hit last; it hides when no enemy has been hit for a while.
[System.Serializable]
public class EnemyHpShow : MonoBehaviour
{
	public GameObject goHp;
	public UISprite spriteHp;
	public float showTime = 2f;

	private float hideTime;

	public virtual void Show(float fillAmount)
	{
		goHp.SetActive(true);
		spriteHp.fillAmount = fillAmount;
		hideTime = Time.time + showTime;
	}

	public virtual void Update()
	{
		if(goHp && goHp.activeSelf && Time.time >= hideTime) goHp.SetActive(false);
	}
}
