// Stand-in for NGUI's UIEventListener (the UI library ships as source in a Unity project and is not here): hands the OnClick/OnPress messages its object receives on to delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	/// <summary>The object's listener, added if it has none.</summary>
	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
