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

        Transform firstItem = gameView.firstItem.parent;
    	if(gameView.weaponItems == null)
    	{
            gameView.weaponItems = new BoostItem_final[6];
            gameView.weaponItems[0] = gameView.firstItem.GetComponent<BoostItem_final>();
    		for (int i = 1; i < 6; i++)
    		{
                Transform carItem = Instantiate(gameView.firstItem) as Transform;
    			carItem.parent = firstItem;
                carItem.localPosition = new Vector3(0, -88 * (i+1), 0);
                carItem.localScale = Vector3.one;
                gameView.weaponItems[i] = carItem.GetComponent<BoostItem_final>();
    		}
    	}
    	UpdateChild();
    }
       
    private void UpdateChild()
    {
    	int n = 6;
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
            int idx = UnityEngine.Random.Range(0, 6);
            gameView.weaponItems[idx].Buy(null);
            VideoAdsManager.Instance.RewardDlg.ShowReward(false, gameView.weaponItems[idx].propSprite.spriteName, "+" + 1);
        }, null);
    }
}
