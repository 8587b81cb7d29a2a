/*
 * Snaps this object to a target's position every frame; disabling the component clears the target.
 */
using UnityEngine;

public class FollowTarget_final : MonoBehaviour
{
    public Transform target;
    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void Update()
    {
        if (target != null)
        {
            mTransform.position = target.position;
        }
    }

    void OnDisable()
    {
        target = null;
    }
}
