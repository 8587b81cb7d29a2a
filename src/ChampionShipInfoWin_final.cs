/*
 * Pre-match screen for the next cup game. It reads the active cup's saved state and bracket, shows
 * the player's crest against the current round's opponent, and shows the chosen weapon and boost.
 * The cup is picked by GlobalData.gameType, which the cup screen sets in Next before opening this
 * window. The weapon and boost pickers open as pop-ups, and their icon refreshes when they return
 * through ChildWinBack. Next starts loading the match; Back returns to the cup screen.
 */
using UnityEngine;

public class ChampionShipInfoWin_final : WindowBase
{
	internal ChampionShipInfoView_final gameView;
		
	public override void Show()
	{
		base.Show();
		PlayerData data = GameDataManager.Instance.playerData;
		int cupState;
		MatchInfo[] matchInfo;
		
		if(GlobalData.gameType == GameType.NormalMatch)
		{
			cupState = data.cup1State;
	        matchInfo = data.normalMatchCup;
		}else
		{
			cupState = data.cup2State;
	        matchInfo = data.deathCup;
		}
		
		int opponentIdx = 0;
		// State 0-2 is the quarter-final, 3-5 the semi-final and 6 upward the final. The player
		// always sits in teamIdx1 of matches 0, 4 and 6, so teamIdx2 is the opponent.
		if(cupState < 3)
		{
			opponentIdx = matchInfo[0].teamIdx2;
		}else if(cupState < 6)
		{
			opponentIdx = matchInfo[4].teamIdx2;
		}else
		{
			opponentIdx = matchInfo[6].teamIdx2;
		}
		
		gameView.myLogo.spriteName = "m" + (data.myTeamIdx + 1).ToString();
		gameView.opLogo.spriteName = (opponentIdx + 1).ToString();
		if(GlobalData.gameType == GameType.NormalMatch)
			gameView.ruleTxt.text = "Regular Match";
		else
			gameView.ruleTxt.text = "Battle Royale Match";
		
		gameView.UpdateCurrentWeapon(GameDataManager.Instance.playerData.weaponID);
		gameView.UpdateCurrentBoost(GameDataManager.Instance.playerData.boostID);
	}
	
	public override void ChildWinBack (WindowBase child)
	{
		base.ChildWinBack (child);
		if(child.winName == WindowName.SelectItem){
			gameView.UpdateCurrentBoost(GameDataManager.Instance.playerData.boostID);
		}else if(child.winName == WindowName.SelectWeapon){
			gameView.UpdateCurrentWeapon(GameDataManager.Instance.playerData.weaponID);
		}
	}
	
	protected override void Register()
	{
		gameView = (ChampionShipInfoView_final)view;
		UIEventListener.Get (gameView.backBt).onClick += OnBackBtClick;
		UIEventListener.Get (gameView.nextBt).onClick += OnNextBtClick;
		UIEventListener.Get (gameView.selectWeapon).onClick += SelectWeapon;
		UIEventListener.Get (gameView.selectBoost).onClick += SelectBoost;
	}
	
	public override void OnEscape ()
	{
		OnBackBtClick(null);
	}
	
	private void SelectWeapon(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.SelectWeapon, true);
	}
	
	private void SelectBoost(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.SelectItem, true);
	}
	
	private void OnBackBtClick(GameObject go)
	{
		UIManager.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
	}
	
	private void OnNextBtClick(GameObject go)
	{
		Loading_final.LoadToGame();
	}
}
