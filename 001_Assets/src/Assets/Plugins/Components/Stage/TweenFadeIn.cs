using System;
using UnityEngine;

// Fades the panel in: every widget under it goes from transparent to its own alpha.
[Serializable]
public class TweenFadeIn : UITweener
{
	private UIWidget[] widgets;
	private float[] alphas;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (widgets == null)
		{
			widgets = GetComponentsInChildren<UIWidget>(true);
			alphas = new float[widgets.Length];
			for (int i = 0; i < widgets.Length; i++)
				alphas[i] = widgets[i].alpha;
		}
		for (int i = 0; i < widgets.Length; i++)
		{
			if (widgets[i] != null)
				widgets[i].alpha = alphas[i] * factor;
		}
	}
}
