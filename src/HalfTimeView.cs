/*
 * Holds the half-time window's continue button for HalfTimeWin to wire.
 */
using UnityEngine;

public class HalfTimeView : WindowView
{
    public GameObject continueBt;
}
