// Stand-in for NGUI's UIScrollView (the UI library ships as source in a Unity project and is not here): which axes it scrolls, its panel, and going back to where it started.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Movement movement = Movement.Horizontal;

	Vector3 mStartPosition;
	Vector2 mStartOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	void Awake ()
	{
		mStartPosition = transform.localPosition;
		mStartOffset = panel.clipOffset;
	}

	/// <summary>Stops any spring and puts the content back where it was at the start.</summary>
	public void ResetPosition ()
	{
		foreach (SpringPanel sp in GetComponents<SpringPanel>()) sp.enabled = false;
		transform.localPosition = mStartPosition;
		panel.clipOffset = mStartOffset;
	}
}
