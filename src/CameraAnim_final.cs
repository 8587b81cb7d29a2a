/*
 * Poses the camera with the intro clip chosen by the 1-based GlobalData.PitchIdx, so PitchIdx 2
 * picks cam2.
 */
using UnityEngine;

//																片头摄像动画播放
public class CameraAnim_final : MonoBehaviour {
	public string[] animName = { "cam1", "cam2", "cam3", "cam4" };
	
	public void Init(){
		int k = GlobalData.PitchIdx - 1;
		// The clip is sampled near its start and the state is then disabled, so the camera holds
		// that pose until ShowAnim plays the clip.
		GetComponent<Animation>()[animName[k]].normalizedTime = 0.01f;
		GetComponent<Animation>()[animName[k]].weight = 1f;
		GetComponent<Animation>()[animName[k]].enabled = true;
		GetComponent<Animation>().Sample();
		GetComponent<Animation>()[animName[k]].enabled = false;
	}

	public void  ShowAnim(){
		int k = GlobalData.PitchIdx - 1;
		GetComponent<Animation>().Play(animName[k]);
	}
}
