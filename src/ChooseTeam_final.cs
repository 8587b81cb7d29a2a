/*
 * Drives the first-run team choice: a team grid, an expanded view of the picked team, and a timed
 * fake loading screen, after which the tutorial continues through
 * TutorialManager.FinishedShowTeam. phase records the step: 0 before the grid, 1 with the grid
 * shown, 2 with one team expanded, and taps act by phase. Paths that skip choosing assign a random
 * team.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChooseTeam_final : MonoBehaviour
{
	public GameObject content;
	public GameObject bg;
	public GameObject effect;
	public GameObject teamRoot;
	public GameObject[] teams;
	public GameObject backBt;
	public GameObject okBt;
	public TweenAlpha twAlpha;
	public GameObject[] teamInfoLabel;
	public GameObject loadingRoot;
	public GameObject loadingBg;
	int currentIdx;
	int phase;//0:not show team

	public void Awake()
	{
		// Deactivating the whole tree first, then reactivating only the root, bg, content and
		// effect, keeps the team grid and the loading screen hidden until they are needed.
		gameObject.SetActiveRecursively(false);
		for (int i =0 ,n = teams.Length; i < n; i ++)
		{
			UIEventListener.Get(teams[i]).onClick += TeamClick;
		}
		
		UIEventListener.Get(loadingBg).onClick += ClickLoadingBg;
		gameObject.active = true;
		bg.active = true;
		content.active = true;
		effect.active = true;
	}

	public void FinishedShowing()
	{
		StartCoroutine(ShowGameScene());
	}

	private IEnumerator ShowGameScene()
	{
		TweenAlpha.Begin(content,1f,0f);
		UIManager.Instance.info.cameraFade.ShowBlack();
		yield return Yielder.GetWaitForSeconds(1f);
		RandomSelectTeam();
		Singleton<TutorialManager>.Instance.FinishedShowTeam();
		UIManager.Instance.info.cameraFade.FadeToLight(1f);
		gameObject.SetActiveRecursively(false);
	}
	
	private IEnumerator ChangePhase()
	{
		TweenAlpha.Begin(content,2f,0f);
		yield return Yielder.GetWaitForSeconds(2f);
		// If the grid was opened during the fade, the player is choosing, so no random team is
		// set.
		if(phase != 1)
		{
			RandomSelectTeam();
			loadingRoot.SetActiveRecursively(true);
			StartCoroutine(LoadingToScene());
		}
	}
	
	private void RandomSelectTeam()
	{
		// The int overload excludes 3, so only teams 0-2 are picked.
		GameDataManager.Instance.playerData.myTeamIdx = UnityEngine.Random.Range(0,3);
	}

	private void ShowTeam()
	{
		phase = 1;
		content.active = false;
		teamRoot.SetActiveRecursively(true);
		TweenAlpha.Begin(teamRoot, 0.8f, 1f);
		TweenScale.Begin(teamRoot, 0.6f, Vector3.one);
	}
	
	private void bgClick(GameObject go)
	{
		if(phase == 0)
			ShowTeam();
		else if(phase == 2)
		Back(null);
	}
	
	public void TeamClick(GameObject go)
	{
		if(phase == 1){
			int i =0 ,n = teams.Length;
			// Linear search for the tapped team; a sender not in teams leaves i == n and is
			// ignored.
			for (; i < n && teams[i] != go; i ++);
			if(i < n){
				currentIdx = i;
				teams[i].SendMessage("Play");
				// Depth 10 lifts the chosen team above the others, and Back sets it back to 2.
				teams[i].GetComponent<UITexture>().depth = 10;
				twAlpha.gameObject.SetActiveRecursively(true);
				twAlpha.PlayForward();
				phase = 2;
				for(int j =0 ;j < n; j ++)
				{
					if(j != i)
						teamInfoLabel[j].SetActiveRecursively(false);
				}
			}
		}
		else if(phase == 2)
			Back(null);
	}

	public void OK(GameObject go)
	{
		loadingRoot.SetActiveRecursively(true);
		GameDataManager.Instance.playerData.myTeamIdx = currentIdx;
		Platform.FlurryLogEventMap("other", "team_choice", (currentIdx + 1).ToString());
		Platform.FlurryLogEventMap("guide", "newbie", "2-fake loading");
		StartCoroutine(LoadingToScene());
	}
	
	private IEnumerator LoadingToScene()
	{
		twAlpha.gameObject.SetActiveRecursively(false);
		teamRoot.SetActiveRecursively(false);
		bg.active = false;
		yield return new WaitForSeconds(5f);
		StartShowGameScene();
	}
	
	private void StartShowGameScene()
	{
		// Both the five-second timer and a tap on the loading background arrive here; the active
		// check makes FinishedShowTeam run only once.
		if(gameObject.active){
			gameObject.SetActiveRecursively (false);
			Singleton<TutorialManager>.Instance.FinishedShowTeam();
		}
	}
	
	public void ClickLoadingBg(GameObject go)
	{
		StartShowGameScene();
	}

	public void Back(GameObject go)
	{
		teams[currentIdx].SendMessage("PlayReverse");
		twAlpha.PlayReverse();
		teams[currentIdx].GetComponent<UITexture>().depth = 2;
		phase = 1;
	}
}
