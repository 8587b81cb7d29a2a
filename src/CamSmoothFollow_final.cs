/*
 * A chase camera that trails behind a target along the target's facing, easing its yaw and height
 * toward the target's each frame. Init sets the spacing by car size and hides the ShotBallsMatch
 * target flag.
 */
using UnityEngine;


public class CamSmoothFollow_final : CameraFollow_fina {
	public Transform target;
	private Transform m_transform;
	private Vector3 targetPosion;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float carHieght = 1f;

	void Awake(){
		m_transform = transform;
	}

    public void Init(CarSize type)
    {
        switch (type)
        {
            case CarSize.Small:
                distance = 6f;
                height = 5f;
                carHieght = 3f;
                break;
            case CarSize.Big:
                distance = 8f;
                height = 6f;
                carHieght = 4f;
                break;
        }
        camera.fieldOfView = 80f;
        if (GameManager.instance.gameType == GameType.ShotBallsMatch) {
            Singleton<UIManager>.Instance.info.carUIFlag.HideTargetFlag();
        }
    }

	public override void OnUpdate(){
		if(target){
			Vector3 targetPos = target.position;
            float wantedAngle = target.eulerAngles.y;
			float wantedHeight = targetPos.y + height;

			float currentAngle = m_transform.eulerAngles.y;
			float currentHeight = m_transform.position.y;

			// The lerp factor is a per-frame fraction: rotationDamping 3 at 0.02 s per frame
			// closes 6% of the remaining angle. LerpAngle takes the short way across 0/360.
			currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			Quaternion currentRotaion = Quaternion.Euler(0, currentAngle, 0);
			targetPosion = targetPos - currentRotaion * Vector3.forward * distance;
			targetPosion.y = currentHeight;

            // carHieght replaces y as an absolute world height, so the camera aims at that height
            // rather than at a height relative to the target.
            targetPos.y = carHieght;
			m_transform.position = targetPosion;
			m_transform.LookAt(targetPos);
		}
	}
}
