/*
 * Quick-play menu: back returns to the main menu, play opens the match setup screen, and shootout
 * sets fixed match settings and loads the game at once.
 */
using UnityEngine;

public class QuickPlayWin_final : WindowBase {

	internal QuickPlayView_final gameView;

	#region Override Function

	public override void Show ()
	{
		base.Show ();
	}

	protected override void Register ()
	{
		gameView = (QuickPlayView_final)view;

		UIEventListener.Get (gameView.backBt).onClick += OnBackBtClick;
		UIEventListener.Get (gameView.playBt).onClick += OnPlayBtClick;
		UIEventListener.Get (gameView.shootOutBt).onClick += OnShootOutBtClick;
	}

	/// <summary>
	/// Escape acts the same as the back button.
	/// </summary>
	public override void OnEscape ()
	{
		OnBackBtClick (null);
	}
	#endregion

	#region selected button listener

	void OnBackBtClick (GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
	}

	void OnShootOutBtClick (GameObject go)
	{
		GlobalData.gameMode = GameMode.QuickPlay;
		// Shootout skips the setup screen: type p1 on pitch 1, one blue player and an empty red
		// team.
		GlobalData.gameType = GameType.p1;
		GlobalData.PitchIdx = 1;
		GlobalData.BlueTeamMember = 1;
		GlobalData.RedTeamMember = 0;
		Loading_final.LoadToGame ();
	}

	void OnPlayBtClick(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin (WindowName.QuickPlayInfoWin);
	}

	#endregion


}
