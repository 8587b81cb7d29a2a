/*
 * Runs an eight-team knockout cup for two cup types chosen by the static type: 0 uses cup1State
 * and normalMatchCup, anything else uses cup2State and deathCup. The seven MatchInfo entries are
 * matches 0-3 (quarter-finals, with the player in match 0), 4-5 (semi-finals) and 6 (the final),
 * each first to 2 wins. State counts the games played and jumps to 3, 6 or 9 once a round is
 * decided. Show draws the bracket and pays the reward once, FinishedMatch records a player game
 * and simulates the rival matches, and Next sets up the match and opens the pre-match screen.
 */
using UnityEngine;

public class ChampionShipWin_final : WindowBase
{
	string[] titleName = new string[]{"CHAMPIONSHIP CUP","BATTLE ROYALE CUP"};
	internal ChampionShipView_final gameView;
	/// <summary>
	/// Static because the static FinishedMatch reads it, so it must still name the cup the match
	/// was started from when that runs.
	/// </summary>
	public static int type;
	private int rank = -1;
	private bool isFinished = false;
	
	public override void Show()
	{
		base.Show();
		PlayerData data = GameDataManager.Instance.playerData;		
		gameView.title.text = titleName[type];
		
		MatchInfo[] info = null;
		int state;
		if(type == 0)
		{
			state = data.cup1State;
			info = data.normalMatchCup;
		}else
		{
			state = data.cup2State;
			info = data.deathCup;
		}
		
		// -1 marks a fresh or reset cup: a new bracket is drawn and the saved state set to 0
		// before anything is displayed.
		if(state == -1)//set to default
		{
			ResetMatchInfo(info);
			state = 0;
			if(type == 0)
				data.cup1State = 0;
			else
				data.cup2State = 0;
		}
		
		// Bracket slots 0-7 hold the quarter-final pairs, 8-11 the semi-final pairs and 12-13 the
		// finalists, each paired with the score label of the same index.
		for(int i = 0; i < 4; i++)
		{
			gameView.teams[i*2].ShowTeam(info[i].teamIdx1);
			gameView.teams[i*2+1].ShowTeam(info[i].teamIdx2);
			gameView.scoresLable[i*2].text = info[i].score1.ToString();
			gameView.scoresLable[i*2+1].text = info[i].score2.ToString();
		}
		// Each Show starts from the whole bracket: the rounds not yet reached are hidden below.
		foreach(UILabel label in gameView.scoresLable)
			label.enabled = true;
		gameView.lineSprites[1].enabled = gameView.lineSprites[0].enabled = true;
	
		if(state < 3)
		{
			for(int i = 8;i<14;i++)
				gameView.HideIdx(i);
			gameView.lineSprites[1].enabled = gameView.lineSprites[0].enabled = false;
		}else
		{
			for(int i = 4; i < 6; i++)
			{
				gameView.teams[i*2].ShowTeam(info[i].teamIdx1);
				gameView.teams[i*2+1].ShowTeam(info[i].teamIdx2);
				gameView.scoresLable[i*2].text = info[i].score1.ToString();
				gameView.scoresLable[i*2+1].text = info[i].score2.ToString();
			}
			
			if(state < 6)
			{
				for(int i = 12; i < 14; i++)
				gameView.HideIdx(i);
				if(info[0].score1 < info[0].score2)
					gameView.lineSprites[0].enabled = false;
				gameView.lineSprites[1].enabled = false;
			}else
			{
				if(info[4].score1 < info[4].score2)
					gameView.lineSprites[1].enabled = false;
				gameView.teams[12].ShowTeam(info[6].teamIdx1);
				gameView.teams[13].ShowTeam(info[6].teamIdx2);
				gameView.scoresLable[12].text = info[6].score1.ToString();
				gameView.scoresLable[13].text = info[6].score2.ToString();
			}
		}
		
		isFinished = false;
		// The player is out when score2 of their match reaches 2, and the round sets the rank from
		// 4 to 2; winning the final gives rank 1. Example: state 3 with info[0].score2 == 2 means
		// out in the quarter-finals, rank 4.
		if(state <= 3 && info[0].score2 == 2)
		{
			rank = 4;
			isFinished = true;
		}else if(state <= 6 && info[4].score2 == 2)
		{
			rank = 3;
			isFinished = true;
		}else if(state <= 9 && info[6].score2 == 2)
		{
			rank = 2;
			isFinished = true;
		}else if(state <= 9 && info[6].score1 == 2)
		{
			rank = 1;
			isFinished = true;
		}
		if(isFinished)
		{
			gameView.nextBt.SetActiveRecursively(false);
		}else
		{
			if(!gameView.nextBt.active)
			gameView.nextBt.SetActiveRecursively(true);
		}
			
		// The per-cup flag stops the reward being paid again each time this screen reopens;
		// ResetData clears it.
		bool hasGet = type == 0? data.hasGetReward1: data.hasGetReward2;
		if(isFinished && !hasGet)
		{
			int exp = 0;
			int coin = 0;
			// Rank 4 matches no case, so exp and coin stay 0, but the reward panel still shows.
			switch(rank)
			{
			case 1:
				exp = 10;
				coin = 2000;
				GameDataManager.Instance.CheckQuest(type == 0? 11: 12, 1);
				if(type == 0)
					GameDataManager.Instance.playerData.cup1 ++;
				else
					GameDataManager.Instance.playerData.cup2 ++;
				break;
			case 2:
				exp = 8;
				coin = 1000;
				break;
			case 3:
				exp = 5;
				coin = 500;
				break;
			}
			GameDataManager.Instance.AddExp(exp);
			GameDataManager.Instance.CoinNum += coin;
			gameView.reward.ShowRankReward(rank, exp, coin);
			if(type == 0)
				data.hasGetReward1 = true;
			else
				data.hasGetReward2 = true;
		}
	}
	
	protected override void Register()
	{
		gameView = (ChampionShipView_final)view;
		UIEventListener.Get(gameView.backBt).onClick += Back;
		UIEventListener.Get(gameView.nextBt).onClick += Next;
		UIEventListener.Get(gameView.resetBt).onClick += Reset;
	}
	
	public override void OnEscape ()
	{
		UIManager.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
	}
	
	/// <summary>
	/// Shuffles team indices 0-9 with a Fisher-Yates pass and takes the first seven: -1 (the
	/// player) faces teamOrder[0] in match 0, and teamOrder[1] to teamOrder[6] fill matches 1-3. Later rounds get their
	/// teams as rounds finish, so only their scores are cleared here.
	/// </summary>
	public void ResetMatchInfo(MatchInfo[] matchInfo)
	{
		int[] teamOrder = new int[10];
		for(int i = 0; i < 10; i++)
		{
			teamOrder[i] = i;
		}
		for (int i = 0; i < 9; i++)
        {
            int temp = teamOrder[i];
            // The int overload excludes 10, so each slot swaps with itself or a later one.
            int randomIndex = Random.Range(i, 10);
            teamOrder[i] = teamOrder[randomIndex];
            teamOrder[randomIndex] = temp;
        }
		
		int idx = 0;
		for(int i = 0; i < 4; i++)
		{
			matchInfo[i].score1 = matchInfo[i].score2 = 0;
			if(i == 0)
			{
				matchInfo[0].teamIdx1 = -1;
				matchInfo[0].teamIdx2 = teamOrder[idx++];
			}else
			{
				matchInfo[i].teamIdx1 = teamOrder[idx++];
				matchInfo[i].teamIdx2 = teamOrder[idx++];
			}
		}
		
		for(int i = 4; i < 7; i++)
		{
			matchInfo[i].score1 = matchInfo[i].score2 = 0;
		}
	}
	
	/// <summary>
	/// Records one player game. Example: at state 0 a win makes info[0].score1 1, each other
	/// quarter-final advances one random game, and state becomes 1. A second win reaches 2, so the
	/// rival matches are finished, the semi-final pairs are filled and state jumps to 3. A loss
	/// that takes score2 to 2 also ends the round, and Show reports it as elimination.
	/// </summary>
	public static void FinishedMatch(bool isWin)
	{
		PlayerData data = GameDataManager.Instance.playerData;		
		MatchInfo[] info = null;
		int state;
		if(type == 0)
		{
			state = data.cup1State;
			info = data.normalMatchCup;
		}else
		{
			state = data.cup2State;
			info = data.deathCup;
		}
		
		bool roundDecided = false;
		
		if(state < 3)
		{
			if(isWin)
			{
				if( ++ info[0].score1 == 2)
					roundDecided = true;
			}else
			{
				if(++ info[0].score2 == 2)
					roundDecided = true;
			}
			if(roundDecided)
			{
				FakeResult_8to4_full(info);
				state = 3;
			}
			else
			{
				FakeResult_8to4_1(info);
				state ++;
			}
		}else if(state < 6)
		{
			if(isWin)
			{
				if(++info[4].score1 == 2)
					roundDecided = true;
			}else
			{
				if(++info[4].score2 == 2)
					roundDecided = true;
			}
			if(roundDecided)
			{
				TeamUp2(info);
				state = 6;
			}
			else
			{
				TeamResult2(info);
				state ++;
			}
		}else
		{
			if(isWin)
			{
				if( ++ info[6].score1 == 2)
					roundDecided = true;
			}else
			{
				if(++info[6].score2 == 2)
					roundDecided = true;
			}
			// A decided final sets state 9 whichever side won; Show reads the winner from the
			// scores.
			if(roundDecided)
				state = 9;
			else state ++;
		}
		
		if(type == 0)
			data.cup1State = state;
		else
			data.cup2State = state;
	}
	
	static void FakeResult_8to4_1(MatchInfo[] info)
	{
		for(int i = 1; i < 4; i ++)
		{
			if(info[i].score1 != 2 && info[i].score2 != 2)
			{
				if(Random.Range(0,2) == 0)
				{
					info[i].score1 ++;
				}else
				{
					info[i].score2 ++;
				}
			}
		}
	}
	
	/// <summary>
	/// Forces each undecided rival quarter-final to 2 on one side, then moves the winners on:
	/// matches 0 and 1 feed match 4, and matches 2 and 3 feed match 5. A player win carries
	/// teamIdx1 = -1 into match 4.
	/// </summary>
	static void FakeResult_8to4_full(MatchInfo[] info)
	{
		for(int i = 1; i < 4; i ++)
		{
			if(info[i].score1 != 2 && info[i].score2 != 2)
			{
				if(Random.Range(0,2) == 0)
				{
					info[i].score1 = 2;
				}else
				{
					info[i].score2 = 2;
				}
			}
		}
		
		if(info[0].score1 == 2)
			info[4].teamIdx1 = info[0].teamIdx1;
		else
			info[4].teamIdx1 = info[0].teamIdx2;
		
		if(info[1].score1 == 2)
			info[4].teamIdx2 = info[1].teamIdx1;
		else
			info[4].teamIdx2 = info[1].teamIdx2;
		
		if(info[2].score1 == 2)
			info[5].teamIdx1 = info[2].teamIdx1;
		else
			info[5].teamIdx1 = info[2].teamIdx2;
		
		if(info[3].score1 == 2)
			info[5].teamIdx2 = info[3].teamIdx1;
		else
			info[5].teamIdx2 = info[3].teamIdx2;
	}
	
	static void TeamResult2(MatchInfo[] info)
	{
		for(int i = 5; i < 6; i ++)
		{
			if(info[i].score1 != 2 && info[i].score2 != 2)
			{
				if(Random.Range(0,2) == 0)
				{
					info[i].score1 ++;
				}else
				{
					info[i].score2 ++;
				}
			}
		}
	}
	
	/// <summary>
	/// Decides match 5 if it is still open and fills the final from the winners of matches 4 and 5,
	/// so the player stays in match 6's teamIdx1.
	/// </summary>
	static void TeamUp2(MatchInfo[] info)
	{
		for(int i = 5; i < 6; i ++)
		{
			if(info[i].score1 != 2 && info[i].score2 != 2)
			{
				if(Random.Range(0,2) == 0)
				{
					info[i].score1 = 2;
				}else
				{
					info[i].score2 = 2;
				}
			}
		}
		
		if(info[4].score1 == 2)
			info[6].teamIdx1 = info[4].teamIdx1;
		else
			info[6].teamIdx1 = info[4].teamIdx2;
		
		if(info[5].score1 == 2)
			info[6].teamIdx2 = info[5].teamIdx1;
		else
			info[6].teamIdx2 = info[5].teamIdx2;
	}
	
	private void Back(GameObject go)
	{
		UIManager.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
	}
	
	private void Next(GameObject go)
	{
		GlobalData.gameMode = GameMode.Champion;
		if(type == 0)
			GlobalData.gameType = GameType.NormalMatch;
		else
			GlobalData.gameType = GameType.Deathmatch;
		
		if(type == 0)
			GlobalData.PitchIdx = Random.Range(1,3);
		else
			GlobalData.PitchIdx = 4;
		
		PlayerData data = GameDataManager.Instance.playerData;
		int state = type == 0? data.cup1State: data.cup2State;
		if(state < 3)
		{
			GlobalData.AIDifficult = AIType.Mid;
		}else if(state < 6)
		{
			GlobalData.AIDifficult = AIType.Hard;
		}else
		{
			GlobalData.AIDifficult = AIType.Hell;
		}
		
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
        UIManager.Instance.ChangeToNextWin(WindowName.ChampionShipInfoWin);
	}
	
	private void Reset(GameObject go)
	{
		gameView.reset.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Putting state back to -1 makes the following Show draw a new bracket, and the cleared flag
	/// lets the next run pay out again.
	/// </summary>
	public void ResetData()
	{
		if(type == 0)
		{
			GameDataManager.Instance.playerData.cup1State = -1;
			GameDataManager.Instance.playerData.hasGetReward1 = false;
		}else
		{
			GameDataManager.Instance.playerData.cup2State = -1;
			GameDataManager.Instance.playerData.hasGetReward2 = false;
		}
		Show();
	}
}
