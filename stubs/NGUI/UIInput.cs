// Stand-in for NGUI's UIInput (the UI library ships as source in a Unity project and is not here): its label and the text shown while nothing is typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText = "";
}
