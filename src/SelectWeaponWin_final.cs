/*
 * A window listing weapon rows. The first Show clones the template into TOTAL_WEAPONS rows cached
 * on the view. Each Show and ChildChange re-initialise every row with its index so its display
 * matches current data.
 */
using UnityEngine;

public class SelectWeaponWin_final : WindowBase 
{
    SelectWeaponView_final gameView;

#region Base Methods  
    protected override void Register()
    {
        base.Register();
        gameView = (SelectWeaponView_final)view;
        
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
    }

    #endregion

    public override void Show()
    {
        base.Show();
        Transform list = gameView.firstItem.parent;
    	// Clones are made only once; reopening the window reuses them.
    	if(gameView.weaponItems == null)
    	{
            gameView.weaponItems = new WeaponItem_final[GlobalDefine.TOTAL_WEAPONS];
            gameView.weaponItems[0] = gameView.firstItem.GetComponent<WeaponItem_final>();
    		for (int i = 1; i < GlobalDefine.TOTAL_WEAPONS; i++)
    		{
                Transform row = Instantiate(gameView.firstItem) as Transform;
    			row.parent = list;
                // Rows are spaced 88 units apart: clone 1 at -88, clone 2 at -176.
                row.localPosition = new Vector3(0, -88 * i, 0);
                row.localScale = Vector3.one;
                gameView.weaponItems[i] = row.GetComponent<WeaponItem_final>();
    		}
    	}
    	UpdateChild();
    }
       
    private void UpdateChild()
    {
    	int n = GlobalDefine.TOTAL_WEAPONS;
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
}
