/*
 * Pickup point. Each time it is enabled, it draws a random prop type and parents that type's box
 * from PropsSystem at its centre. When a car touches it, a player car spawns an effect from the
 * "Particle" pool. The box is then returned, the parent PropPos_final hides and later revives the
 * trigger, and the car receives the prop.
 */
using UnityEngine;

public class PropTrigger : MonoBehaviour {

    PropType type;
    Transform propBox;

    /// <summary>
    /// Runs again whenever the trigger is reactivated, so each respawn may offer a different prop
    /// type.
    /// </summary>
    public void OnEnable()
    {
        type = Singleton<PropsSystem>.Instance.GenRandomProp();
        propBox = Singleton<PropsSystem>.Instance.GetPropBox(type);
        propBox.parent = transform;
        propBox.localPosition = Vector3.zero;     
    }
    public void OnTriggerEnter(Collider other)
    {
        if (gameObject.active)
        {
            Rigidbody rigi = other.attachedRigidbody;
            // Colliders without a rigidbody, or whose rigidbody has no CarBase, are ignored.
            if (rigi != null)
            {
                CarBase cb = rigi.GetComponent<CarBase>();
                if (cb != null)
                {
                    if(cb.isPlayerCar)
                        PoolManager.Pools["Particle"].Spawn("WeaponEffect", transform.position);
                    Singleton<PropsSystem>.Instance.DestoryPropBox(propBox);
                    // Needs a PropPos_final on this object or one of its parents.
                    transform.GetComponentInParent<PropPos_final>().OnGetProp();
                    cb.carProps.OnGetProp(type);
                }
            }
        }
    }
}
