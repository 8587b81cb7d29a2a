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
        Transform firstItem = gameView.firstItem.parent;
    	if(gameView.weaponItems == null)
    	{
            gameView.weaponItems = new WeaponItem_final[10];
            gameView.weaponItems[0] = gameView.firstItem.GetComponent<WeaponItem_final>();
    		for (int i = 1; i < 10; i++)
    		{
                Transform carItem = Instantiate(gameView.firstItem) as Transform;
    			carItem.parent = firstItem;
                carItem.localPosition = new Vector3(0, -88 * i, 0);
                carItem.localScale = Vector3.one;
                gameView.weaponItems[i] = carItem.GetComponent<WeaponItem_final>();
    		}
    	}
    	UpdateChild();
    }
       
    private void UpdateChild()
    {
    	int n = 10;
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
