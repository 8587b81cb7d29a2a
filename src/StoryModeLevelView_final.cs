/*
 * A chapter's level buttons and labels, paired by index.
 */
using UnityEngine;

public class StoryModeLevelView_final : WindowView
{
    public GameObject backBt;
    public GameObject[] levelBts;
    public UILabel[] levelLabels;
}
