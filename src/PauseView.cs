/*
 * The pause window's resume and quit buttons, wired by PauseWin.
 */
using UnityEngine;

public class PauseView : WindowView
{
    public GameObject resumeBt;
    public GameObject quitBt;
}
