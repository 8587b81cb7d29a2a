/*
 * A replay camera that sits 10 units beyond the ball on the side away from a goal point and 10
 * units up. It follows a smoothed look point that chases the target, and it stays inside the box
 * spanned by minObj and maxObj.
 */
using UnityEngine;

public class CameraReplay_final : CameraFollow_fina {

    public Transform maxObj;
    public Transform minObj;
    internal Transform target;
    public float moveSpeed=3f;
    Vector3 cameraPos;
    Vector3 doorPos;
    Vector3 currentTargetPos;

    public Vector3 Clamp(Vector3 vec, Vector3 min, Vector3 max)
    {
        vec.x = Mathf.Clamp(vec.x, min.x, max.x);
        vec.y = Mathf.Clamp(vec.y, min.y, max.y);
        vec.z = Mathf.Clamp(vec.z, min.z, max.z);
        return vec;
    }
    void LimitPosition()
    {
        mTransform.position = Clamp(mTransform.position, minObj.position, maxObj.position);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(currentTargetPos, 1);
    }

    public void Init(Transform t, Vector3 ballPos)
    {
        target = t;
        if(Singleton<EventManager>.Instance.eventData.goalData.scoringTeam==TeamColor.Blue)
            doorPos = new Vector3(0, 10, PitchInfo.DOOR_Z);
        else
            doorPos = new Vector3(0, 10, -PitchInfo.DOOR_Z);
        currentTargetPos = ballPos;
        GetTargetPos(ballPos);
        mTransform.position = cameraPos;
        mTransform.LookAt(ballPos);
    }

    void GetTargetPos(Vector3 position)
    {
        Vector3 dir = position - doorPos;
        dir.y = 0;
        // The flat direction from the goal point to the ball is extended 10 units past the ball.
        // If the ball is directly over the goal point, that direction is zero and the camera sits
        // straight above the ball.
        cameraPos = position + dir.normalized * 10f;
        cameraPos.y = 10;
    }

    public override void OnUpdate()
    {
        if (target != null)
        {
            Vector3 pos = target.position;
            Vector3 dir = pos - currentTargetPos;
            // The look point closes moveSpeed times deltaTime of its gap each frame, for example 3
            // × 0.02 = 6%, so it trails a fast target.
            currentTargetPos += dir * Time.deltaTime * moveSpeed;
            mTransform.LookAt(currentTargetPos);
            GetTargetPos(currentTargetPos);
            mTransform.position = Vector3.Lerp(mTransform.position, cameraPos, Time.deltaTime);
            // Clamping after the lerp keeps the final position inside the box even when the
            // desired spot lies outside it.
            LimitPosition();
        }
    }


}
