/*
 * Init makes the object a child of the target with zero local position and rotation, so it moves
 * with the target; scale is left unchanged.
 */
using UnityEngine;

public class PropLine_final : MonoBehaviour 
{
    internal Transform target;
    Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    public void Init(Transform pTarget)
    {
        target = pTarget;
        mTransform.parent = pTarget;
        mTransform.localPosition = Vector3.zero;
        mTransform.localEulerAngles = Vector3.zero;
    }
}
