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
		Vector3 v3 = Vector3.one;
		float f = (float) Screen.width / (float) Screen.height / 1.6666666f;
		v3.x = f;
		v3.y = f;
		v3.z = f;
		transform.localScale = v3;
	}

}
