/*
 * Replays one recorded car state. Apply finds the car by carId, marks the car's previous record as
 * stopped so that record's loop ends, and makes this record current. It then snaps the car to the
 * previous position, clears its velocities, and interpolates toward this record each frame until a
 * newer record sets stop.
 */
using UnityEngine;
using System.Collections;

public class CarRecord_final : ReplayRecord_final
{	
	internal Vector3 position;
	internal Quaternion rotation;
	internal bool stop;
	internal int carId;

	public override IEnumerator Apply()
	{
		Transform trans=Singleton<CarManager>.Instance.GetCar(carId);
		if(trans==null)
		{
			Debug.LogError(carId);
			yield break;
		}
		CarBase carBase=trans.GetComponent<CarBase>();
		Rigidbody r=carBase.mRigidbody;
		if(carBase.currentRecord!=null)
		{
			carBase.currentRecord.stop=true;
		}
		carBase.lastRecord=carBase.currentRecord;
		carBase.currentRecord=this;
		// The first record for a car has no previous record, so nothing moves.
		if(carBase.lastRecord!=null)
		{
			trans.position=carBase.lastRecord.position;
			trans.rotation=rotation;
			
			r.velocity=Vector3.zero;
			r.angularVelocity=Vector3.zero;
			float t=carBase.lastRecord.time;
			while(!stop)
			{
				t+=Time.smoothDeltaTime;
				// For example, with the previous record at 2.0 and this one at 2.5, after 0.25
				// seconds lerpV is 0.5. Lerp clamps, so once the gap has passed the car holds this
				// record's pose.
				float lerpV=(t-carBase.lastRecord.time)/(time-carBase.lastRecord.time);
				trans.position=Vector3.Lerp(carBase.lastRecord.position, position, lerpV);
				trans.rotation=Quaternion.Lerp(carBase.lastRecord.rotation, carBase.currentRecord.rotation, lerpV);
				yield return null;
			}
		}
	}
}
