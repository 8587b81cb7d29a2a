/*
 * On Awake, scales the panel evenly by the screen aspect over 5:3; for example, 1920x1080 gives
 * 1.778/1.667, about 1.07.
 */
using UnityEngine;

public class ChangePanelScale_final : MonoBehaviour
{
	public UIChangeType changeType;
	
	private void Awake()
	{
		Vector3 scale = Vector3.one;
		float factor = (float) Screen.width / Screen.height / GlobalDefine.STANDARD_SCREEN_ASPECT;
		scale.x = factor;
		scale.y = factor;
		scale.z = factor;
		transform.localScale = scale;
	}

}
