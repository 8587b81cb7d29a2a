/*
 * The settings window. Show copies the stored music, sound and notification flags into the toggles
 * and hides credits. Each toggle click flips the stored flag, mirrors it on the toggle and pushes
 * it to the audio manager or the platform. The credits button runs a purchase restore that grants
 * car, tyre and rocket sets for two purchase ids, then saves.
 */
using UnityEngine;

public class SettingWin_final : WindowBase 
{
    SettingView_final gameView;
    private bool isShowingCredits;

    #region Base Methods  
    protected override void Register()
    {
        base.Register();
        gameView = (SettingView_final)view;
        
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        UIEventListener.Get(gameView.music.gameObject).onClick += Music;
        UIEventListener.Get(gameView.sfx.gameObject).onClick += Sfx;
        UIEventListener.Get(gameView.notification.gameObject).onClick += Notification;
        UIEventListener.Get(gameView.creditsBt).onClick += ShowCredits;
        UIEventListener.Get(gameView.creditsClose).onClick += CloseCredits;
    }
    #endregion


    public override void Show()
    {
        base.Show();

        PlayerGameSetting playerGameSetting = Singleton<GameDataManager>.Instance.gameSetting;
        // Toggles come from stored data each time the window opens, so they match any changes made
        // elsewhere.
        gameView.music.value = playerGameSetting.isMusicOn;
        gameView.sfx.value = playerGameSetting.isSoundOn;
        gameView.notification.value = playerGameSetting.isNotificationOn;
        gameView.creditsGo.SetActiveRecursively(false);
    }

    public override void OnEscape()
    {
        base.OnEscape();
        // Escape closes the credits panel if it is flagged open; otherwise it hides the window.
        if (isShowingCredits)
        {
            CloseCredits(null);
        }
        else
        {
            Hide();
        }
    }

    private void ShowCredits(GameObject go)
    {
        // The callback receives a purchase id. Only PayId entries 12 and 13 unlock items.
        MyAdAndPayTool.RestorePurchase((string str) =>
        {
            if (str.Equals(MyAdAndPayTool.PayId[12]))
            {
                // Grants car 3 with tyre 4 and rocket 4, equips all three, then reloads the
                // showroom car.
                Singleton<GameDataManager>.Instance.playerData.BoughtCar(3);
                Singleton<GameDataManager>.Instance.playerData.carID = 3;
                Singleton<GameDataManager>.Instance.playerData.BoughtTyre(4);
                Singleton<GameDataManager>.Instance.playerData.wheelID = 4;
                Singleton<GameDataManager>.Instance.playerData.BoughtRocket(4);
                Singleton<GameDataManager>.Instance.playerData.ventID = 4;
                Singleton<UIScene>.Instance.LoadPlayerCar();
            }
            else if (str.Equals(MyAdAndPayTool.PayId[13]))
            {
                // Same as above, with car 4, tyre 5 and rocket 5.
                Singleton<GameDataManager>.Instance.playerData.BoughtCar(4);
                Singleton<GameDataManager>.Instance.playerData.carID = 4;
                Singleton<GameDataManager>.Instance.playerData.BoughtTyre(5);
                Singleton<GameDataManager>.Instance.playerData.wheelID = 5;
                Singleton<GameDataManager>.Instance.playerData.BoughtRocket(5);
                Singleton<GameDataManager>.Instance.playerData.ventID = 5;
                Singleton<UIScene>.Instance.LoadPlayerCar();
            }
            // Runs whether or not the id matched.
            Singleton<GameDataManager>.Instance.Save();
        }, null);
    }

    private void CloseCredits(GameObject go)
    {
        gameView.creditsGo.SetActiveRecursively(false);
        isShowingCredits = false;
    }

	void OnClose(GameObject go)
    {
        Hide();
    }
	
	public void Music(GameObject go)
	{
        PlayerGameSetting playerGameSetting = Singleton<GameDataManager>.Instance.gameSetting;
		// The stored flag flips first, and the toggle is then set from it, so the two stay equal.
		playerGameSetting.isMusicOn = !playerGameSetting.isMusicOn;
		gameView.music.value = playerGameSetting.isMusicOn;
		
        // The audio manager may be absent; the Unity object check skips it then.
        if (Singleton<AudioManager>.Instance)
        {
            Singleton<AudioManager>.Instance.SetMusic(playerGameSetting.isMusicOn);
        }
	}
	
	public void Sfx(GameObject go)
	{
        PlayerGameSetting playerGameSetting = Singleton<GameDataManager>.Instance.gameSetting;
		playerGameSetting.isSoundOn = !playerGameSetting.isSoundOn;
		gameView.sfx.value = playerGameSetting.isSoundOn;
        if (Singleton<AudioManager>.Instance)
        {
            // The sound flag is assigned directly, while music goes through SetMusic.
            Singleton<AudioManager>.Instance.isSoundOn = playerGameSetting.isSoundOn;
        }
	}
	
	public void Notification(GameObject go)
	{
        PlayerGameSetting playerGameSetting = Singleton<GameDataManager>.Instance.gameSetting;
		playerGameSetting.isNotificationOn = !playerGameSetting.isNotificationOn;
		gameView.notification.value = playerGameSetting.isNotificationOn;

		Platform.SetNotificationStatus(playerGameSetting.isNotificationOn);
	}
}
