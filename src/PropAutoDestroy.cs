/*
 * Once the particle system stops being alive, this clears it and hands the object to
 * PropsSystem.DestoryProp. Objects without a particle system are never handed back.
 */
using UnityEngine;

public class PropAutoDestroy : MonoBehaviour 
{
    ParticleSystem ps;
	void Start ()
    {
        ps = particleSystem;
	}
	
	void Update () 
    {
        if (ps && !ps.IsAlive())
        {
            ps.Clear(true);
            Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
        }
	}
}
