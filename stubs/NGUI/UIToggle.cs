// Stand-in for NGUI's UIToggle (the UI library ships as source in a Unity project and is not here): holds its on/off value and flips it when clicked.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value = true;

	void OnClick () { if (enabled) value = !value; }
}
