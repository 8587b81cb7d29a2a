/*
 * The result window's widgets, which ResultWin_final fills in on Show.
 */
using UnityEngine;

public class ResultView_final : WindowView
{
    public GameObject backBt;
    public UILabel resultLabel;
    public UILabel rewardLabel;
    public UILabel expLabel;
    public UILabel statsLabel;
}
