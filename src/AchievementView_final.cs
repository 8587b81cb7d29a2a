/*
 * Holds the close button and item references that the achievement window fills.
 */
using UnityEngine;

public class AchievementView_final : WindowView 
{
    public GameObject closeBt;
    public AchievementItem_final firstItem;
    internal AchievementItem_final[] achievementItem;
}
