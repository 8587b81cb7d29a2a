/*
 * Drives the player's car from raw input axes and pushes it apart from another car once contact
 * with that car lasts 0.2 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(RGKCar_Engine))]
public class RGKCar_C2_Human : CarBase {
	private GameObject lastCollider = null;
	private float colliderTime = 0f;
	public string ControlsThrottleBinding = "Vertical";
	public string ControlsSteeringBinding = "Horizontal";


	protected override void DoUpdate ()
	{
		throttleInput = Input.GetAxisRaw (ControlsThrottleBinding);
		steerInput = Input.GetAxisRaw (ControlsSteeringBinding);
		// In the tutorial, throttle above half counts as finishing the movement step.
		if (TutorialManager.isInTut && throttleInput > 0.5f) {
			Singleton<TutorialManager>.Instance.FinishedMoveJoystic ();
		}

		base.DoUpdate ();
	}

	public void OnCollisionStay(Collision c) {

		CarBase cb = c.gameObject.GetComponent<CarBase> ();
		if (cb == null) {

		} else {
			if(lastCollider == null || lastCollider != c.gameObject) {
				lastCollider = c.gameObject;
				colliderTime = 0f;
			}
			
			if(colliderTime < 0.2f) {
				colliderTime += Time.deltaTime;
				return;
			}
			
			// This is the flat direction from the other car to this one. Zeroing y after
			// normalizing can leave it shorter than 1: an offset of (3,0,4) gives (0.6,0,0.8),
			// which becomes a push of (2.4,0,3.2).
			Vector3 awayDir = (mTransform.position - c.rigidbody.transform.position).normalized;
			awayDir.y = 0;
			Vector3 direction1 = awayDir * 4f;
			mTransform.rigidbody.AddForce(direction1, ForceMode.VelocityChange);
			Vector3 direction2 = -awayDir * 4f;
			c.rigidbody.AddForce(direction2, ForceMode.VelocityChange);
			
			// Clearing this restarts the 0.2 second wait before the next push.
			lastCollider = null;
		}
	}
	
}
