/*
 * Copies a public alpha value onto the widget and panel on this object after every frame, so
 * animating the field fades them, in edit mode too.
 */
using UnityEngine;

/// <summary>
/// Animated alpha can be used to adjust the alpha of a widget or a panel over their color.
/// This script can be attached to either a widget or a panel, depending on what you like
/// </summary>
[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;
	
	/// <summary>
	/// Alpha applied to the widget.
	/// </summary>

	[Range(0f, 1f)]
	public float alpha = 1f;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel	= GetComponent<UIPanel>();
		// Applies the value at once so it shows on enable.
		LateUpdate();
	}
	
	void LateUpdate ()
	{
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}
