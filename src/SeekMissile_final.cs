/*
 * A homing missile. Init stores the launching object, its car, the target and the spawn time, then
 * starts MoveSeq. MoveSeq first flies the missile straight ahead until it reaches a ceiling
 * height, then steers it toward the target until one second after spawn. Both phases freeze while
 * a replay plays. Hitting anything except the owner or a teammate's car, or the end of the flight,
 * calls LifeEnd. LifeEnd stops the coroutine, reports the explosion, spawns a particle effect and
 * returns the object to the props system.
 */
using System.Collections;
using UnityEngine;

public class SeekMissile_final : MonoBehaviour
{
    public float speed = 50.0f;
    public float seekPrecision = 2.0f;
    internal GameObject owner;
    /// <summary>
    /// Measured from spawnTime, so it covers the climb as well as the seek; a slow climb leaves
    /// less time to home.
    /// </summary>
    private const float lifeTime = 1.0f;
    public GameObject explosionPrefab;
    private CarBase ownerCar;
    private Transform mTransform;
    private Transform target;
    private float spawnTime;
    void Awake()
    {
        mTransform = transform;
    }
    /// <summary>
    /// Must be called after spawning. The object o must carry CarBase, because collisions compare
    /// its team. Movement starts only here.
    /// </summary>
    public virtual void Init(GameObject o, Transform pTarget)
    {
        owner = o;
        ownerCar = o.GetComponent<CarBase>();
        target = pTarget;
        spawnTime = Time.time;
        StartCoroutine(MoveSeq());
    }
    IEnumerator MoveSeq()
    {
        // The ceiling is at least 8, or 3 above the launch height: launched at y=2 gives
        // max(8,5)=8; launched at y=6 gives 9.
        float maxHigh = Mathf.Max(8.0f, (mTransform.position.y + 3.0f));
        while (true)
        {
            if (mTransform.position.y >= maxHigh)
            {
                break;
            }
            while (Singleton<Replay>.Instance.isReplay) yield return null;
            mTransform.Translate(Vector3.forward * speed * Time.deltaTime);
            yield return null;
        }
        if (target == null)
        {
            LifeEnd();
            yield break;
        }
        // t grows by seekPrecision per second, so the turn blend strengthens over time: at 2, t
        // reaches 1 after 0.5 s and the missile then faces the target fully each frame.
        float t = 0f;
        while (!(Time.time > spawnTime + lifeTime))
        {
            while (Singleton<Replay>.Instance.isReplay) yield return null;
            Vector3 targetPos = target.position;
            // Aims 0.2 above the target's pivot.
            targetPos.y += 0.2f;
            Vector3 targetDir = targetPos - mTransform.position;
            Quaternion targetQ = Quaternion.LookRotation(targetDir);
            t += Time.deltaTime * seekPrecision;
            mTransform.rotation = Quaternion.Lerp(mTransform.rotation, targetQ, t);
            // The seek phase moves at 1.5 times speed, 75 units per second with the default speed
            // of 50.
            mTransform.Translate(Vector3.forward * speed * Time.deltaTime * 1.5f);
            yield return null;
        }
        LifeEnd();
    }
    void OnCollisionEnter(Collision collision)
    {
        // Inactive pooled missiles and replays ignore contacts.
        if (!gameObject.active || Singleton<Replay>.Instance.isReplay)
        {
            return;
        }
        GameObject collisionGo = collision.gameObject;
        if (collisionGo == owner)
        {
            return;
        }
        if (collisionGo.CompareTag("Car"))
        {
            // A teammate's car doesn't stop the missile, which keeps flying. ownerCar must have
            // been set by Init.
            if (collisionGo.GetComponent<CarBase>().teamColor == ownerCar.teamColor)
            {
                return;
            }
            else
            {
                // The hit car receives the missile attack credited to the owner.
                collisionGo.GetComponent<CarProps_final>().OnPropAttack(PropType.Missile, owner);
            }
        }
        else
        {
            if (collisionGo.CompareTag("Ball"))
            {
                collisionGo.GetComponent<Ball_final>().HitByExplosion(mTransform.position);
            }
        }
        // Any other contact, including scenery, ends the missile.
        LifeEnd();
    }
    void LifeEnd()
    {
        // Stopping MoveSeq first keeps it from calling LifeEnd again after the object is handed
        // back.
        StopAllCoroutines();
        Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
        PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
