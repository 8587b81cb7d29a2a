/*
 * The league menu's back button and its cup buttons, in cup order.
 */
using UnityEngine;

public class LeagueMenuView : WindowView
{
    public GameObject backBt;
    public GameObject[] cupBts;
}
