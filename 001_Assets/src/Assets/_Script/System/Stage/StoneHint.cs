using UnityEngine;

// The "+count" that rises from a picked-up loot on the HUD (plus: the bonus %, shown when there is one);
// after a while it hides, to be used again for the next loot of the same hint.
[System.Serializable]
public class StoneHint : MonoBehaviour
{
	public string hintName = string.Empty;
	public UILabel label;
	public float showTime = 1f;
	public float riseSpeed = 60f;

	private float hideTime;

	public virtual void Awake()
	{
		if(label == null) label = (UILabel)GetComponentInChildren(typeof(UILabel));
	}

	public virtual void Init(Transform parent, Vector3 pos, Camera cam, int count, int plus)
	{
		Transform trans = transform;
		Vector3 scale = trans.localScale;
		trans.parent = parent;
		trans.localScale = scale;
		Vector3 screen = cam.WorldToScreenPoint(pos);
		trans.localPosition = new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0);

		label.text = "+" + count;
		if(plus > 0) label.text += " (+" + plus + "%)";

		gameObject.SetActive(true);
		hideTime = Time.time + showTime;
	}

	public virtual void Update()
	{
		transform.localPosition = transform.localPosition + new Vector3(0, riseSpeed * Time.deltaTime, 0);
		if(Time.time >= hideTime) gameObject.SetActive(false);
	}
}
