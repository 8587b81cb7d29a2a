/*
 * A window listing boost rows. The first Show clones the template row into TOTAL_BOOST rows cached
 * on the view. Every Show and ChildChange then re-run Init on each row with its index. The video
 * button plays an ad and, on reward, buys one random boost and shows it in a reward dialog.
 */
using UnityEngine;

public class SelectItemWin_final : WindowBase 
{
    SelectItemView_final gameView;

#region Base Methods  
    protected override void Register()
    {
        base.Register();
        gameView = (SelectItemView_final)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        UIEventListener.Get(gameView.videoBtn).onClick += OnVideo;
    }

    #endregion

    public override void Show()
    {
        base.Show();

        Transform list = gameView.firstItem.parent;
    	// Rows are built once; later shows reuse the cached array.
    	if(gameView.weaponItems == null)
    	{
            gameView.weaponItems = new BoostItem_final[GlobalDefine.TOTAL_BOOST];
            gameView.weaponItems[0] = gameView.firstItem.GetComponent<BoostItem_final>();
    		for (int i = 1; i < GlobalDefine.TOTAL_BOOST; i++)
    		{
                Transform row = Instantiate(gameView.firstItem) as Transform;
    			row.parent = list;
                // Clone i sits at y = -88*(i+1), so the first clone is at -176 and the second at
                // -264.
                row.localPosition = new Vector3(0, -88 * (i+1), 0);
                row.localScale = Vector3.one;
                gameView.weaponItems[i] = row.GetComponent<BoostItem_final>();
    		}
    	}
    	UpdateChild();
    }
       
    private void UpdateChild()
    {
    	int n = GlobalDefine.TOTAL_BOOST;
        for (int i = 0; i < n; i++)
        {
        	gameView.weaponItems[i].Init(i);
        }
    }

    public void ChildChange()
    {
        UpdateChild();
    }

    private void OnClose(GameObject go)
    {
        Hide();
    }

    private void OnVideo(GameObject go)
    {
        Debug.Log("aaaa");
        MyAdAndPayTool.ShowVideo(MyAdAndPayTool.AdShowType.VideoAd04, () =>
        {
            // The integer Random.Range excludes its maximum, giving 0 to TOTAL_BOOST-1.
            int idx = UnityEngine.Random.Range(0, GlobalDefine.TOTAL_BOOST);
            gameView.weaponItems[idx].Buy(null);
            // The dialog shows the granted row's sprite with the text "+1".
            VideoAdsManager.Instance.RewardDlg.ShowReward(false, gameView.weaponItems[idx].propSprite.spriteName, "+" + 1);
        }, null);
    }
}
