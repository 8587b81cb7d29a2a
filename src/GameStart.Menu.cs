using UnityEngine;

/// <summary>The menu scene: the UI root with its windows; the main menu shows first.</summary>
public static partial class GameStart
{
    static void BuildMenu()
    {
        Transform ui = UIRootWithInfo();
        Window<MainWin, MainView>(ui, WindowName.MainWin);
        Window<ExitWin_final, ExitView_final>(ui, WindowName.ExitWin);
        Window<SettingWin_final, SettingView_final>(ui, WindowName.SettingWin);
        BuildGarage(ui);
        BuildRewards(ui);
        BuildModes(ui);
        ui.gameObject.SetActive(true);
        Singleton<UIManager>.Instance.ShowWin(WindowName.MainWin);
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
