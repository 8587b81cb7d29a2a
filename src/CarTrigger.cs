/*
 * Reports collisions with cars of the other team. On entering, it finds the other car through its
 * collider's rigidbody and calls OnHit on it with this car as the hitter, spawning a hit particle
 * when the player's car is involved.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour {
	
	private CarBase mController;
	
	// Use this for initialization
	void Start () {
		mController=collider.attachedRigidbody.GetComponent<CarBase>();
	}

	public void OnTriggerEnter(Collider c)
	{
		if(mController==null)
			return;
		// A dead car still registers hits in the frame it died.
		if(mController.isDead&&mController.dieFrame!=Time.frameCount)	//死后一定时间不接受撞击判定
			return;

		// During replay, collisions are not evaluated here.
		if(!Singleton<Replay>.Instance.isReplay)	//录像中碰撞由出力数据重现
		{
			CarBase c2=c.attachedRigidbody.GetComponent<CarBase>();

			if(c2.teamColor!=mController.teamColor)
			{
				if(mController.isPlayerCar||c2.isPlayerCar)
				{
					Transform hitEffect=PoolManager.Pools["Particle"].Spawn("zhuangqiutexiao",transform.position);
					hitEffect.parent=transform;
				}
				c2.OnHit(mController);
			}
		}
	}
}
