/*
 * Moves up to two fire transforms onto this vent's two anchors, snapping each to its anchor's
 * position and rotation; null arguments are skipped.
 */
using UnityEngine;

public class Vent_final : MonoBehaviour
{
	public Transform fire1Root;

	public Transform fire2Root;

	public void SetOnFire(Transform f1, Transform f2)
	{
		if(f1)
		{
			f1.parent = fire1Root;
			f1.localPosition = Vector3.zero;
			f1.localRotation = Quaternion.identity;
		}
		
		if(f2)
		{
			f2.parent = fire2Root;
			f2.localPosition = Vector3.zero;
			f2.localRotation = Quaternion.identity;
		}
	}
}
