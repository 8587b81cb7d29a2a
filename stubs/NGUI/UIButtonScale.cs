// Stand-in for NGUI's UIButtonScale (the UI library ships as source in a Unity project and is not here): the press-scaling effect, kept only as a component that can be enabled.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
