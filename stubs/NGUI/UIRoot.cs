// Stand-in for NGUI's UIRoot (the UI library ships as source in a Unity project and is not here): marks the top of the UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
