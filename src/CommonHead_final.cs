/*
 * Shared header that shows the coin and gem counts, opens the shop, quest and player-info pop-ups,
 * and shows a badge when QuestWin_final reports a finished quest. While the header is enabled, the
 * counts update live through GameDataManager's static change events.
 */
using UnityEngine;

public class CommonHead_final : MonoBehaviour
{
	public GameObject questBt;
	public GameObject playerInfoBt;
	public GameObject settingBt;
	public GameObject cupBt;
	public UILabel gemTxt;
	public UILabel coinTxt;
	public GameObject buy_screws;
	public GameObject buy_gem;
	string[] spriteName = new string[]{"duibiaoxiaotu1","duibiaoxiaotu2","duibiaoxiaotu3"};
	public UISprite quesetNewSprite;
	public UISprite quesetNewLight;

	private void Awake()
	{
		UIEventListener.Get(questBt).onClick += OnQuest;
		UIEventListener.Get(playerInfoBt).onClick += OnPlayerInfo;
		UIEventListener.Get(settingBt).onClick += OnSetting;
		UIEventListener.Get(cupBt).onClick += OnCup;
		UIEventListener.Get(buy_screws).onClick += BuyCoin;
		UIEventListener.Get(buy_gem).onClick += BuyGem;
		
		SetCoinNum(GameDataManager.Instance.CoinNum);
		SetGemNum(GameDataManager.Instance.GemNum);
	}
	
	private void BuyCoin(GameObject go)
	{
		// The tab is set before the shop pops up, so the shop opens on coins.
		ShopWin_final.SetCoinTab();
		UIManager.Instance.ShowPopWin(WindowName.ShopWin, true);
	}
	
	private void BuyGem(GameObject go)
	{
		ShopWin_final.SetGemTab();
		UIManager.Instance.ShowPopWin(WindowName.ShopWin, true);
	}

	private void OnEnable()
	{
		// Subscribing here and removing in OnDisable keeps hidden headers from being updated and
		// stops the static events holding them. The counts are read again because they may have
		// changed while the header was disabled.
		GameDataManager.onCoinNumChange += SetCoinNum;
		GameDataManager.onGemNumChange += SetGemNum;
		
		SetCoinNum(GameDataManager.Instance.CoinNum);
		SetGemNum(GameDataManager.Instance.GemNum);
		quesetNewSprite.enabled = quesetNewLight.enabled = QuestWin_final.IsQuestFinished();
	}

	private void OnDisable()
	{
		GameDataManager.onCoinNumChange -= SetCoinNum;
		GameDataManager.onGemNumChange -= SetGemNum;
	}
	
	private void SetCoinNum(int num)
	{
		coinTxt.text = num.ToString();
	}
	
	private void SetGemNum(int num)
	{
		gemTxt.text = num.ToString();
	}
	
	private void OnPlayerInfo(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.PlayerInfoWin, true);
	}
	
	private void OnCup(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.AchievementWin, true);
	}

	private void OnQuest(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.QuestWin, true);
		// Opening the quest list clears the badge until Refresh or the next enable checks again.
		quesetNewSprite.enabled = quesetNewLight.enabled = false;
	}
	
	private void OnSetting(GameObject go)
	{
		UIManager.Instance.ShowPopWin(WindowName.SettingWin, true);
	}
	
	public void Refresh()
	{
		quesetNewSprite.enabled = quesetNewLight.enabled = QuestWin_final.IsQuestFinished();
	}
}
