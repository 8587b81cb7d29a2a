/*
 * Holds the settings window's toggles and credits widgets.
 */
using UnityEngine;

public class SettingView_final : WindowView
{
    public GameObject closeBt;
    public UIToggle music;
    public UIToggle sfx;
    public UIToggle notification;
    public GameObject creditsBt;
    public GameObject creditsGo;
    public GameObject creditsClose;
}
