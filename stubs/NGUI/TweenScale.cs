// Stand-in for NGUI's TweenScale (the UI library ships as source in a Unity project and is not here): scales its object's transform from one value to another.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate (float factor, bool isFinished) { value = from + (to - from) * factor; }

	/// <summary>Scales the object from its current scale to scale over duration seconds.</summary>
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = tw.value;
		tw.to = scale;
		tw.EndIfInstant();
		return tw;
	}
}
