using UnityEngine;

/// <summary>
/// Attaching this script to an orthographic camera will make its size adjust to the screen automatically.
/// Having such a script is useful in order to make 2D sprites pixel-perfect.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Orthographic Camera")]
public class UIOrthoCamera : MonoBehaviour
{
	Camera mCam;
	Transform mTrans;

	void Start ()
	{
		mCam = camera;
		mTrans = transform;
		mCam.orthographic = true;
	}

	void Update ()
	{
		float activeSize = mCam.rect.yMin * Screen.height;
		float desiredSize = mCam.rect.yMax * Screen.height;
		float size = (desiredSize - activeSize) * 0.5f * mTrans.lossyScale.y;
		if (!Mathf.Approximately(mCam.orthographicSize, size)) mCam.orthographicSize = size;
	}
}
