/*
 * A chase camera that keeps the followed car between itself and a look target. Each frame it
 * places itself a fixed distance behind the car, along the line from the raised car point to the
 * target. Init sets distance and height by car size. In ShotBallsMatch, Init also retargets to a
 * ball returned by PitchManager and shows the UI target flag.
 */
using UnityEngine;

public class CamLookBallFollow_fianl : CameraFollow_fina {
    public float distance = 10.0f;
    public float height = 5.0f;
    internal float heightDamping = 2.0f;
    internal float rotationDamping = 3.0f;

    public Transform lookTarget;
    public Transform followTarget;
    private float cameraMinY;

    private Vector3 lookTargetPosition;
    private Vector3 followTargetPosition;
    private Vector3 lookDir;
    private Vector3 camPosition;
   

    public void Init(CarSize type)
    {
        switch (type) {
            case CarSize.Small:
                distance = 5.5f;
                height = 3f;
                break;
            case CarSize.Big:
                distance = 7f;
                height = 5f;
                break;
        }
        camera.fieldOfView = 90;
        if (GameManager.instance.gameType == GameType.ShotBallsMatch) {
            CarBase car = Singleton<CarManager>.Instance.playerController;
            Transform ball=Singleton<PitchManager>.Instance.FindNearestBall(car.mTransform,car.teamColor);
            lookTarget = ball;
            // The retarget goes through CameraManager so that the manager's stored lookTarget
            // matches this one.
            Singleton<CameraManager>.Instance.ChangeLookTarget(ball);
            Singleton<UIManager>.Instance.info.carUIFlag.UseTargetFlag(lookTarget, 5f);
        }
    }

    public override void OnUpdate()
    {
        followTargetPosition = followTarget.position;
        cameraMinY = followTargetPosition.y + 1.5f;
        followTargetPosition.y += height;

        lookTargetPosition = lookTarget.position;
        // Height differences are compressed to a fifth around y=3, so a target at y=13 is looked
        // at as if it were at y=5, which limits camera tilt.
        lookTargetPosition.y = (lookTargetPosition.y - 3) * 0.2f + 3f;
        lookDir = (lookTargetPosition - followTargetPosition).normalized;
        camPosition = followTargetPosition - lookDir * distance;

        // The camera stays at least 1.5 above the car's own y even when a high target would tilt
        // the line down behind the car.
        if (camPosition.y < cameraMinY) {
            camPosition.y = cameraMinY;
        }
        mTransform.position = camPosition;
        mTransform.LookAt(lookTargetPosition);
    }
}
