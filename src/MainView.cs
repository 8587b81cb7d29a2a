/*
 * The main menu's five buttons; MainWin wires each to one handler.
 */
using UnityEngine;

public class MainView : WindowView
{
    public GameObject quickPlayBt;
    public GameObject storyBt;
    public GameObject championBt;
    public GameObject luckyWheelBt;
    public GameObject garageBt;
}
