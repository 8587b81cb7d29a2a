// Stand-in for NGUI's UISlider (the UI library ships as source in a Unity project and is not here): holds its value, kept in 0..1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
