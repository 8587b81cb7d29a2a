/*
 * A singleton that owns the camera modes attached to the same object and decides which one drives
 * the camera. SetCamera chooses the active mode and remembers the last LookBall or SmoothFollow
 * choice. LateUpdate runs the active mode, blends in from the previous mode after
 * ChangeCameraType, then adds any shake rotation. Event listeners switch to Look two seconds after
 * the player car dies and restore the remembered mode on respawn. Replay is entered and left
 * through its own pair of calls.
 */
using UnityEngine;
using System.Collections;
                        
//																 摄像机管理器

public class CameraManager : Singleton<CameraManager>
{
    private CamSmoothFollow_final smoothFollow;
    private CamLookBallFollow_fianl lookBall;
    private CamLookAt_final camLook;
    CameraFollow_fina cameraFollow;
    CameraFollow_fina lastCameraFollow;
    internal Transform lookTarget;
    internal Transform playerCarTransform;
    CameraReplay_final cameraReplay;
    CameraAnim_final cameraAnim;
    bool isShaking;
    Vector3 shakeOffset;
    Vector3 cameraPos;
    Quaternion shakeQ;

    public CameraFollowType curFollowType; //跟随类型
    CameraFollowType lastFollowType;
    Transform mTransform;

    CarSize carSize;

    bool isSmoothChange;//是否产生特效进行切换
    float endSmooth;//特效结束时刻
    float smoothTime = 0.5f;//计算时间总长度
    Vector3 lastPos;
    Quaternion lastRotation;

    Vector3 speedPos;
    Vector3 speedRotation;

    //Awake其实是唤醒方法，当对象被创建时会自动调用被执行一次
    void Awake()
    {
        mTransform = transform;
        smoothFollow = GetComponent<CamSmoothFollow_final>();  //附加的跟随在自己身后的脚本
        lookBall = GetComponent<CamLookBallFollow_fianl>();  //附加的朝向某个物体的脚本
        camLook = GetComponent<CamLookAt_final>();
        cameraReplay = GetComponent<CameraReplay_final>();
        cameraAnim = GetComponent<CameraAnim_final>();
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_PlayerCarDie, PlayerCarDie);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_PlayerCarRespawn, ResetCamera);
    }

    void LateUpdate()
    {
        // The active mode moves the camera first, so the blend and shake below work on top of its
        // pose for this frame.
        if (cameraFollow)
        {
            cameraFollow.OnUpdate();
        }
        if (isSmoothChange)
        {
            if (Time.time > endSmooth)
            {
                isSmoothChange = false;
            }
            else
            {
                // blend rises from 0 to 1 over smoothTime; 0.25 s into a 0.5 s switch it is 0.5.
                float blend = 1 - (endSmooth - Time.time) / smoothTime;
                Quaternion newRotation = mTransform.rotation;
                Vector3 newPosition = mTransform.position;
                // The new mode's pose is saved, then the previous mode overwrites the transform,
                // and the lerp moves from that old pose toward the saved one by blend.
                lastCameraFollow.OnUpdate();
               
                mTransform.rotation = Quaternion.Lerp(mTransform.rotation, newRotation, blend);
                mTransform.position = Vector3.Lerp(mTransform.position, newPosition, blend);
            }
        }

        if (isShaking && cameraFollow.isEnableShaking)
        {
            // Shake is multiplied onto the rotation computed this frame, so it does not build up
            // as long as the active mode sets the rotation each frame.
            mTransform.rotation *= shakeQ;
        }
    }

    //	初始化摄像机动画
    public void Init()
    {
        cameraAnim.Init();                   //对摄像机动画进行初始化
    }
                                           

    //	第一个摄像机动画
    public void ShowAnimation()
    {
        cameraAnim.ShowAnim();               //播放动画
    }

    //	log摄像机初始化
    public void Init(CarBase car, Transform pTrans)   
    {
        lookTarget = pTrans;
        playerCarTransform = car.mTransform;
        carSize = car.carSetup.carSize;
        // Reapplies the preset curFollowType with the new targets and car size.
        SetCamera(curFollowType);
    }
    //	变视角
    public void ChangeCameraType()
    {
        lastCameraFollow = cameraFollow;
        // Only LookBall and SmoothFollow toggle. lastCameraFollow is captured first so that
        // LateUpdate can blend from it for smoothTime seconds.
        switch (curFollowType)
        {
            case CameraFollowType.LookBall:
                SetCamera(CameraFollowType.SmoothFollow);
                break;
            case CameraFollowType.SmoothFollow:
                SetCamera(CameraFollowType.LookBall);
                break;
        }
        isSmoothChange = true;
        endSmooth = Time.time + smoothTime;
        lastPos = mTransform.position;
        lastRotation = mTransform.rotation;
    }

    //	复原摄像机视角
    public void ResetCamera()
    {
        // Runs on respawn. For example, LookBall, then a death switches to Look, then respawn
        // returns to LookBall.
        SetCamera(lastFollowType);
    }

    //回放的摄像机
    public void SetReplayCamera(Vector3 ballPos)
    {
        cameraReplay.Init(lookTarget, ballPos);
        // The replay mode is assigned directly because SetCamera has no Replay case; that call
        // only records lastFollowType and marks the type as Replay.
        cameraFollow = cameraReplay;
        SetCamera(CameraFollowType.Replay);
    }
    //强制stop回放摄像机
    public void StopReplayCamera()
    {
        // curFollowType must leave Replay first, because SetCamera ignores every request while it
        // is Replay.
        curFollowType = lastFollowType;
        SetCamera(curFollowType);
    }
	//										设置摄像机
    public void SetCamera(CameraFollowType type)
    {
        // While in Replay, every request is dropped, including the switch to Look after a death.
        if (curFollowType != CameraFollowType.Replay)
        {
            switch (type)
            {
                case CameraFollowType.LookBall:    //看到球
                    lookBall.followTarget = playerCarTransform;
                    lookBall.lookTarget = lookTarget;
                    lookBall.Init(carSize);
                    cameraFollow = lookBall;
                    break;
                case CameraFollowType.SmoothFollow: //向前修正
                    smoothFollow.target = playerCarTransform;
                    smoothFollow.Init(carSize);
                    cameraFollow = smoothFollow;
                    break;
                case CameraFollowType.Look:
                    camLook.Init(lookTarget);
                    cameraFollow = camLook;
                    break;
            }
            // Only LookBall and SmoothFollow are remembered, so ResetCamera and StopReplayCamera
            // never return to Look or Replay.
            switch (curFollowType)
            {
                case CameraFollowType.LookBall:
                case CameraFollowType.SmoothFollow:
                    lastFollowType = curFollowType;
                    break;
            }
            curFollowType = type;
        }
    }
	
	//							   摄像机抖动
    public void ShakeCamera(CamShakeIntensity intensity = CamShakeIntensity.Weak)
    {
        if (cameraFollow.isEnableShaking)
        {
            if (isShaking)
            {
                // Stopping by name requires starting by name; a new shake therefore restarts at
                // full strength instead of running alongside the old one.
                StopCoroutine("ShakingCamera");
            }
            StartCoroutine("ShakingCamera", intensity);
        }
    }

	//								抖动实际实现
    IEnumerator ShakingCamera(CamShakeIntensity intensity)
    {
        isShaking = true;
        float t = 0;
        // Strong shakes last 0.5 s and weak ones 0.2 s. Any other intensity leaves t at 0, skips
        // the loop and ends at once.
        switch (intensity)
        {
            case CamShakeIntensity.Strong:
                t = 0.5f;
                break;
            case CamShakeIntensity.Weak:
                t = 0.2f;
                break;
        }
        float stength = 4f;
        while (t > 0)
        {
            // Amplitude scales with the time left, so the shake fades linearly. At t=0.5 the x
            // angle swings up to 3*0.5*4 = 6 degrees, y up to 10 and z up to 8.
            float x = Mathf.Sin(t * 1.5f * 13) * 3f * t * stength;
            float y = Mathf.Sin(t * 1.5f * 20 + 3.1426f) * 5f * t * stength;
            float z = Mathf.Sin(t * 1.5f * 23) * 4f * t * stength;
            shakeQ = Quaternion.Euler(x, y, z);
            t -= Time.deltaTime;
            yield return null;
        }
        isShaking = false;
    }

    //								改变朝向种类
    public void ChangeLookTarget(Transform pTrans)
    {
        lookTarget = pTrans;
        // In other modes the new target is only stored, and it is used the next time SetCamera
        // picks LookBall or Look.
        switch (curFollowType)
        {
            case CameraFollowType.LookBall:
                lookBall.lookTarget = lookTarget;
                Singleton<UIManager>.Instance.info.carUIFlag.UseTargetFlag(pTrans, 5);
                break;
        }
    }

    public void PlayerCarDie()
    {
        StartCoroutine(PlayerCarDieSeq());
    }

    IEnumerator PlayerCarDieSeq()
    {
        // Waits two seconds before switching to the Look camera aimed at lookTarget.
        yield return Yielder.GetWaitForSeconds(2);
        SetCamera(CameraFollowType.Look);
    }
}
