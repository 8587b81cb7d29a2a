/*
 * An empty component with no fields or logic, listed under NGUI's Interaction menu.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour
{
}
