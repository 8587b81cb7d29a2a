/*
 * Holds the exit window's two layout transforms and its yes, no and more-games buttons.
 */
using UnityEngine;

public class ExitView_final : WindowView
{
    public Transform upObj;
    public Transform lowerObj;
    public GameObject yesBt;
    public GameObject moreGameBt;
    public GameObject noBt;
}
