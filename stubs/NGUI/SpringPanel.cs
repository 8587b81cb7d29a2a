// Stand-in for NGUI's SpringPanel (the UI library ships as source in a Unity project and is not here): springs a panel's local position to a target over frames, moving its clip region back so the view stays put.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	/// <summary>Starts (or retargets) the spring on the panel's object.</summary>
	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update ()
	{
		Vector3 before = transform.localPosition;
		// A frame-rate independent spring: the gap shrinks by exp(-strength * dt) each frame.
		Vector3 after = target - (target - before) * System.MathF.Exp(-strength * Time.unscaledDeltaTime);
		if ((target - after).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		GetComponent<UIPanel>().clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
	}
}
