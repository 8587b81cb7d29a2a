// Stand-in for NGUI's TweenAlpha (the UI library ships as source in a Unity project and is not here): fades the alpha of the widget (or else the panel) on its object from one value to another.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>Fades the object from its current alpha to alpha over duration seconds.</summary>
	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		tw.EndIfInstant();
		return tw;
	}
}
