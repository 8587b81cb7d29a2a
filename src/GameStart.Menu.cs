using UnityEngine;

/// <summary>The menu scene: the UI root with its windows; the main menu shows first.</summary>
public static partial class GameStart
{
    static void BuildMenu()
    {
        BuildAudio().musicSource.clip = Clip("bgm_menu");
        Transform ui = UIRootWithInfo();
        Window<MainWin, MainView>(ui, WindowName.MainWin, v => Head(v.transform));
        Window<ExitWin_final, ExitView_final>(ui, WindowName.ExitWin);
        Window<SettingWin_final, SettingView_final>(ui, WindowName.SettingWin);
        Window<ShopWin_final, ShopWinView_final>(ui, WindowName.ShopWin, v =>
        {
            v.smallTab = new GameObject[2];
            v.bigTab = new GameObject[2];
            v.tabContent = new GameObject[2];
            VideoButton<VideoAdBtn>(v.transform);
        });
        Window<PlayerInfoWin_final, PlayerInfoView_fianl>(ui, WindowName.PlayerInfoWin, v =>
        {
            // SetLogoAndName switches on the team's own logo only.
            v.logo = new UITexture[3];
            for (int i = 0; i < v.logo.Length; i++)
            {
                v.logo[i] = Child(v.transform, "logo" + i).AddComponent<UITexture>();
                v.logo[i].enabled = false;
            }
            GameObject row = Child(Child(v.transform, "grid").transform, "lvItem");
            row.AddComponent<UISprite>();
            row.AddComponent<PlayerLevelItem_fianl>();
            v.firstItem = row.transform;
        });
        BuildGarage(ui);
        BuildRewards(ui);
        BuildModes(ui);
        foreach (WindowView view in ui.GetComponentsInChildren<WindowView>(true))
            view.gameObject.AddComponent<ButtonSound>();
        ui.gameObject.SetActive(true);
        Singleton<UIManager>.Instance.ShowWin(WindowName.MainWin);
    }

    /// <summary>
    /// The header of a full-screen menu window, shown and hidden with it: counts, shop, quest,
    /// player info, settings, achievements; it reads the counts and the quest badge as it shows.
    /// </summary>
    static void Head(Transform view)
    {
        Child(view, "CommonHead").AddComponent<CommonHead_final>();
    }

    /// <summary>An inactive UI root carrying UIManager, with the UIInfo that UIManager finds when it wakes.</summary>
    static Transform UIRootWithInfo()
    {
        GameObject root = Child(null, "UI Root", false);
        root.AddComponent<UIRoot>();
        Child(root.transform, "UIInfo").AddComponent<UIInfo>();
        root.AddComponent<UIManager>();
        return root.transform;
    }
}
