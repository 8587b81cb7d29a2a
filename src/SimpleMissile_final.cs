/*
 * A missile that flies straight ahead from its owner until it hits something or its life ends,
 * then explodes and goes back to the prop system. Init must run first.
 */
using UnityEngine;

public class SimpleMissile_final : MonoBehaviour
{
    public float speed = 60f;
    public float lifeTime = 2f;
    /// <summary>
    /// The car that fired the missile; the missile passes through it without a hit.
    /// </summary>
    internal GameObject owner;
    private CarBase ownerCar;
    private Transform mTransform;
    /// <summary>
    /// The time Init ran, which lifeTime counts from: a missile fired at 10 s with lifeTime 2
    /// explodes at 12 s.
    /// </summary>
    private float spawnTime;

    void Awake()
    {
        mTransform = transform;
    }

    public void Init(GameObject o)
    {
        owner = o;
        // Init expects o to carry a CarBase, because the hit test reads that component's
        // teamColor.
        ownerCar = o.GetComponent<CarBase>();
        spawnTime = Time.time;
    }

    void Update()
    {
        // During a replay the missile neither flies nor runs out of life here.
        if (Singleton<Replay>.Instance.isReplay)
        {
            return;
        }
        if (Time.time > spawnTime + lifeTime)
        {
            LifeEnd();
            return;
        }
        // Translate works in local space, so the missile flies along its own forward axis, by
        // default at 60 units a second.
        mTransform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Hits are ignored once the object is inactive and while a replay is running.
        if (!gameObject.active || Singleton<Replay>.Instance.isReplay)
        {
            return;
        }
        GameObject o = collision.gameObject;
        if (o == owner)
        {
            return;
        }
        if (o.CompareTag("Car"))
        {
            // The owner's teammates are not hurt, and the missile keeps flying through them.
            if (o.GetComponent<CarBase>().teamColor == ownerCar.teamColor)
            {
                return;
            }
            o.GetComponent<CarProps_final>().OnPropAttack(PropType.Missile, owner);
        }
        else if (o.CompareTag("Ball"))
        {
            o.GetComponent<Ball_final>().HitByExplosion(mTransform.position);
        }
        // Any other surface, such as a wall, also ends the missile.
        LifeEnd();
    }

    void LifeEnd()
    {
        Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
        PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
        // The missile is handed back to the prop system last, after the blast at its position is
        // applied and shown.
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
