/*
 * A fixed camera that turns toward a transform each frame while keeping its yaw and pitch in a
 * narrow band around one set view direction.
 */
using UnityEngine;

public class CamLookAt_final : CameraFollow_fina {

    Transform ball;

    public void Init(Transform _ball) {
        mTransform.position = new Vector3(110f, 40f, 0f);
        mTransform.eulerAngles = new Vector3(30, 270, 0f);
        this.camera.fieldOfView = 40f;
        ball = _ball;
        isEnableShaking = false;
    }

    public override void OnUpdate() {
        mTransform.LookAt(ball);

        Vector3 euler = mTransform.eulerAngles;
        euler.z = 0;
        euler.y = Mathf.Clamp(euler.y, 210, 330);
        // Yaw is clamped to 210..330 and then pulled halfway toward 270, so it ends within
        // 240..300; pitch likewise ends within 30..50.
        euler.y = 270 + (euler.y - 270) * 0.5f;

        euler.x = Mathf.Clamp(euler.x, 20, 60);
        euler.x = 40 + (euler.x - 40) * 0.5f;

        mTransform.eulerAngles = euler;
    }
}
