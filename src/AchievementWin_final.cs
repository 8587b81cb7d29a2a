/*
 * Shows the achievement list window. On first display it clones one template item into a row of
 * 21. On every display it refreshes each item and scrolls so the first finished achievement is
 * centred.
 */
using UnityEngine;

public class AchievementWin_final : WindowBase
{
	internal AchievementView_final gameView;

    protected override void Register()
    {
        base.Register();
        gameView                    = view as AchievementView_final;
        UIEventListener.Get(gameView.closeBt).onClick 	+= OnClose;
    }

   public override void Show()
   {
        base.Show();
		Transform itemParent = gameView.firstItem.transform.parent;
		if (gameView.achievementItem == null)
		{
			
			// The items are built once and kept on the view, so later Show calls reuse the same
			// 21; item i sits at x = 180*i, so item 5 is at 900.
			gameView.achievementItem = new AchievementItem_final[GlobalDefine.TOTAL_ACHIEVEMENTS];
			gameView.achievementItem[0] = gameView.firstItem;
			for (int i = 1; i < GlobalDefine.TOTAL_ACHIEVEMENTS; i++)
			{
				Transform trans = Instantiate(gameView.firstItem.transform) as Transform;
				trans.parent = itemParent;
				trans.localPosition = new Vector3(180*i, 0, 0);
				trans.localScale = Vector3.one;
				gameView.achievementItem[i]= trans.GetComponent<AchievementItem_final>();
			}
		}
		for (int i = 0; i < GlobalDefine.TOTAL_ACHIEVEMENTS; i++)
		{
			gameView.achievementItem[i].Init(i);
		}
		int firstPos = AchievementItem_final.GetFirstAchievementFinished();

		// Indices 0 to 3 are left unscrolled.
		if (firstPos > 3)
		{
			GameTools.MoveToCenter(gameView.achievementItem[firstPos].gameObject);
		}

    }
        

    internal int currentIdx ;
    void OnClose(GameObject go)
    {
        Hide();
    }

}
