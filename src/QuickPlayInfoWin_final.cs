/*
 * Turns the match setup screen's choices into global match settings and starts loading the game.
 * Register binds the view's buttons. Show and ChildWinBack refresh the weapon and boost labels
 * from player data, which the weapon and boost pop-ups change. The next button reads four
 * selectors by fixed index, writes GlobalData, logs two analytics events, then loads the game.
 */
using UnityEngine;

public class QuickPlayInfoWin_final : WindowBase {

	internal QuickPlayInfoView_final gameView;

	#region Override Function


	public override void Show ()
	{
		base.Show ();

		gameView.UpdateCurrentWeapon (Singleton<GameDataManager>.Instance.playerData.weaponID);
		gameView.UpdateCurrentBoost (Singleton<GameDataManager>.Instance.playerData.boostID);
	}

	/// <summary>
	/// Only the label for the pop-up that just closed is refreshed; other child windows change
	/// nothing here.
	/// </summary>
	public override void ChildWinBack (WindowBase child)
	{
		base.ChildWinBack (child);

		if (child.winName == WindowName.SelectItem) {
			gameView.UpdateCurrentBoost (Singleton<GameDataManager>.Instance.playerData.boostID);
		}
		else if(child.winName == WindowName.SelectWeapon) {
			gameView.UpdateCurrentWeapon (Singleton<GameDataManager>.Instance.playerData.weaponID);
		}
	}

	protected override void Register ()
	{
		gameView = (QuickPlayInfoView_final)view;

		UIEventListener.Get (gameView.backBt).onClick += OnBackBtClick;
		UIEventListener.Get (gameView.nextBt).onClick += OnNextBtClick;
		UIEventListener.Get (gameView.selectWeapon).onClick += SelectWeapon;
		UIEventListener.Get (gameView.selectBoost).onClick += SelectBoost;
	}


	public override void OnEscape ()
	{
		OnBackBtClick (null);
	}

	#endregion

	#region selected button listener

	void SelectWeapon (GameObject go)
	{
		Singleton<UIManager>.Instance.ShowPopWin (WindowName.SelectWeapon, true);
	}

	void SelectBoost (GameObject go)
	{
		Singleton<UIManager>.Instance.ShowPopWin (WindowName.SelectItem, true);
	}


	void OnBackBtClick (GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin (WindowName.QuickPlayWin);
	}

	void OnNextBtClick (GameObject go)
	{
		GlobalData.gameMode = GameMode.QuickPlay;
		
		// Selector indices start at 0 while pitch numbers start at 1, so the first choice gives
		// PitchIdx 1.
		GlobalData.PitchIdx = gameView.selectItems [0].currentSelectedIdx + 1;
		
		// Any choice other than the first gives three a side, so both teams are always the same
		// size.
		if (gameView.selectItems [1].currentSelectedIdx == 0) {
			GlobalData.RedTeamMember = GlobalData.BlueTeamMember = 2;
		} else {
			GlobalData.RedTeamMember = GlobalData.BlueTeamMember = 3;
		}

		int aiType = gameView.selectItems [2].currentSelectedIdx;
		// The selector index is cast straight to AIType, so the selector order has to match the
		// enum order.
		GlobalData.AIDifficult = (AIType)aiType;


		int playType = gameView.selectItems [3].currentSelectedIdx;

		switch (playType) {
			case 0:
				GlobalData.gameType = GameType.NormalMatch;
				break;
			case 1:
				GlobalData.gameType = GameType.ShotBallsMatch;
				break;
			// Every index above 1 falls through to Deathmatch.
			default:
				GlobalData.gameType = GameType.Deathmatch;
				break;
		}
		Platform.FlurryLogEventMap ("Quick Play", "play field", GlobalData.PitchIdx.ToString());
		Platform.FlurryLogEventMap ("Quick Play", "play type", (playType+1).ToString());

		Loading_final.LoadToGame ();
		
	}


	#endregion

}
