/*
 * Attaches a marker to a target. In small mode it is scaled 4 and kept each frame 6 units ahead of
 * the target, along the camera's level facing, at height 0.5. In large mode it is centred on the
 * target at scale 18 and stays fixed.
 */
using UnityEngine;

public class PropCircle_final : MonoBehaviour 
{
    internal Transform target;
    Transform mTransform;
    Transform cam;

    void Awake()
    {
        mTransform = transform;
    }

    public void Init(Transform pTarget,bool isSmall)
    {
        target = pTarget;
        mTransform.parent = pTarget;
        if (isSmall)
        {
            mTransform.localScale = new Vector3(4, 4, 4);
            cam = Camera.main.transform;
        }
        else
        {
            mTransform.localPosition = Vector3.zero;
            mTransform.localScale = new Vector3(18, 18, 18);
        }
        // LateUpdate only runs when small, which is the only branch that sets cam.
        enabled=isSmall;
    }

    void LateUpdate()
    {
        // Flattening the camera's forward keeps the offset level: a forward of (0,-0.6,0.8)
        // becomes (0,0,1), so the marker sits at target + (0,0,6) with y forced to 0.5.
        Vector3 dir = cam.forward;
        dir.y = 0;
        dir.Normalize();
        Vector3 pos = target.position + dir * 6f;
        pos.y = 0.5f;
        mTransform.position = pos;
    }
}
