/*
 * Fades a full-screen UISprite's alpha between clear and black over a given time, with an option
 * to go dark and then clear again. The component disables itself when idle.
 */
using UnityEngine;

//																 游戏进入前大屏幕覆盖效果
public class CameraFade_final : MonoBehaviour {
	
	private UISprite fadeTexture;
	public bool isRunning;
	private float endTime;
	private bool thenFadeToLight;
	private bool alphaAdd = true;
	private float time = 1f;


	void Awake(){
		fadeTexture = GetComponent<UISprite>();
		fadeTexture.enabled = false;
		enabled = false;
	}
	void Update(){
		if (!isRunning) {
			enabled = false;
		}
		if(alphaAdd){
			if(fadeTexture.alpha > 0.99f){
				if(thenFadeToLight){
					FadeToLight(time);
					return;
				}
				else{
					isRunning = false;
					enabled = false;
				}
			}
			// The ratio runs from 1 down to 0 as endTime nears, so alpha here rises from 0 to 1;
			// the other branch runs from 1 down to 0.
			fadeTexture.alpha = Mathf.Lerp(1f, 0f, (endTime - Time.time) / time);
		}else{
			if(fadeTexture.alpha < 0.01f){
				isRunning = false;
				enabled = false;
				fadeTexture.enabled = false;
				thenFadeToLight = false;
			}
			fadeTexture.alpha = Mathf.Lerp(0f, 1f, (endTime - Time.time) / time);
		}
	}

	public void FadeBlackThenLight(float t = 1f){
		thenFadeToLight = true;
		// Each half gets half the time: t=1 gives 0.5 s to black, and Update then calls
		// FadeToLight with the same 0.5 s.
		FadeToBlack(t*0.5f);
	}          

	public void FadeToBlack(float t = 1f){
		fadeTexture.alpha = 0f;
		fadeTexture.enabled = true;
		time = t;
		endTime = t + Time.time;
		enabled = true;
		alphaAdd = true;
		isRunning = true;
	}

	public void ShowBlack(){
		fadeTexture.alpha = 1f;
		fadeTexture.enabled = true;
	}
	
	public void FadeToLight(float t = 1f){
		fadeTexture.alpha = 1f;
		fadeTexture.enabled = true;
		time = t;
		endTime = t + Time.time;
		enabled = true;
		alphaAdd = false;
		isRunning = true;
	}
}
