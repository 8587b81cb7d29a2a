/*
 * Moves up to two fire transforms onto this vent's two anchors, snapping each to its anchor's
 * position and rotation; null arguments are skipped.
 */
using UnityEngine;

public class Vent_final : MonoBehaviour
{
	public Transform fire1Root;

	public Transform fire2Root;

	public void SetOnFire(Transform fire1, Transform fire2)
	{
		if(fire1)
		{
			fire1.parent = fire1Root;
			fire1.localPosition = Vector3.zero;
			fire1.localRotation = Quaternion.identity;
		}
		
		if(fire2)
		{
			fire2.parent = fire2Root;
			fire2.localPosition = Vector3.zero;
			fire2.localRotation = Quaternion.identity;
		}
	}
}
