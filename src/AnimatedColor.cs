/*
 * Pushes a public colour onto the required widget on enable and after every frame, so animating
 * the field recolours it, in edit mode too.
 */
using UnityEngine;

/// <summary>
/// This script can be used to animate the color of the attached widget.
/// </summary>

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	
	/// <summary>
	/// Color applied to the widget.
	/// </summary>

	public Color color = Color.white;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}
	
	void LateUpdate ()
	{
		mWidget.color = color;
	}
}
