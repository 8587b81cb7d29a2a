/*
 * Claw prop that flies straight ahead from its owner until it hits something or lifeTime ends. It
 * hooks enemy cars or the ball, then goes back to the prop system and leaves a burst effect. Init
 * must run first, because it sets the owner and the spawn time.
 */
using UnityEngine;

public class Claw_final : MonoBehaviour
{
	private CarBase ownerCar;
	public float speed = 50f;
	public float lifeTime = 5f;
	internal GameObject owner;
	private Transform mTransform;
	private Transform target;
	private float spawnTime;

	private void Awake()
	{
		mTransform = transform;
	}

	public virtual void  Init(GameObject o)
	{
		owner = o;
		ownerCar = o.GetComponent<CarBase>();
		spawnTime = Time.time;
	}

	private void Update()
	{
		// Velocity is zeroed every frame so that only the Translate below moves the claw.
		rigidbody.velocity = Vector3.zero;
		if(Singleton<Replay>.Instance.isReplay)
			return;
		if(Time.time > spawnTime + lifeTime)
		{
			LifeEnd();
			return;
		}
		mTransform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	private void OnCollisionEnter(Collision collision)
	{
		if(!gameObject.active || Singleton<Replay>.Instance.isReplay)
		{
			return;
		}
		GameObject o = collision.gameObject;
		if(o == owner)
		{
			return;
		}
		if(o.CompareTag("Car"))
		{
			if(o.GetComponent<CarBase>().teamColor != ownerCar.teamColor)
				o.GetComponent<CarProps_final>().OnPropAttack(PropType.Claw, owner);
		}else if(o.CompareTag("Ball"))
		{
			o.GetComponent<Ball_final>().OnClaw(owner);
		}
		LifeEnd();
	}

	private void LifeEnd()
	{
		Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
		PoolManager.Pools["Particle"].Spawn("baoza",mTransform.position);
	}
}
