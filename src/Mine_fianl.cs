/*
 * A mine laid by a car. The first enemy car to touch it takes the mine's damage, and the mine
 * explodes and goes back to the prop system. Init must run first.
 */
using UnityEngine;

public class Mine_fianl : MonoBehaviour
{
    internal GameObject owner;
    private CarBase ownerCar;

    public void Init(GameObject o)
    {
        owner = o;
        ownerCar = o.GetComponent<CarBase>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (!gameObject.active || other.attachedRigidbody == null)
        {
            return;
        }
        CarBase car = other.attachedRigidbody.GetComponent<CarBase>();
        if (car == null || car.teamColor == ownerCar.teamColor)
        {
            return;
        }
        car.carProps.OnPropAttack(PropType.Mine, owner);
        PoolManager.Pools["Particle"].Spawn("baoza", transform.position);
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
