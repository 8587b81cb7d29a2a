/*
 * The wheel window's close and spin buttons and its coin-count label.
 */
using UnityEngine;

public class LuckyWheelView_final : WindowView
{
    public GameObject closeBt;
    public GameObject spinBt;
    public UILabel wheelCoinLabel;
}
