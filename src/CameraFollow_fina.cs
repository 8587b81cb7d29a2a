/*
 * Base class for camera modes. It caches the transform in Awake, and CameraManager calls the
 * active mode's OnUpdate every LateUpdate.
 */
using UnityEngine;

//																摄像机基类
public class CameraFollow_fina : MonoBehaviour {
    protected Transform mTransform;
    internal bool isEnableShaking = true;
    void Awake()
    {
        mTransform = transform;
    }
	
    public virtual void OnUpdate()
    {
    }
}
