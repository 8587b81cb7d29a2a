/*
 * One slot of the cup bracket: the team's crest, or the player's own crest for team -1.
 */
using UnityEngine;

public class CupTeam_final : MonoBehaviour
{
    public UISprite logo;

    public void ShowTeam(int teamIdx)
    {
        gameObject.SetActiveRecursively(true);
        if (teamIdx < 0)
        {
            logo.spriteName = "m" + (GameDataManager.Instance.playerData.myTeamIdx + 1).ToString();
        }
        else
        {
            logo.spriteName = (teamIdx + 1).ToString();
        }
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
