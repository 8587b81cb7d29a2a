/*
 * View for the garage screen. It shows a battle-point value with its difference, an item info
 * panel, a purchase cost with one currency unit visible, and three-colour stat bars that preview a
 * change. The left and right arrows forward to GarageWin_final.ChangeItem when Window is set.
 */
using UnityEngine;

public class GarageView_fianl : WindowView
{
    public GameObject matchBt;
    public GameObject[] smallBt;
    public GameObject[] bigBt;
    public GameObject[] content;
    public ShopItemsCollect_final[] itemsCollects;

    public UILabel buyNumTxt;
    public GameObject[] unitGO;

    public GameObject buyBt;
    public GameObject ownBt;
    public GameObject equipBt;

    public UILabel itemInfoLabel;

    public UISlider[] slider_yellow;
    public UISlider[] slider_red;
    public UISlider[] slider_blue;

    public UILabel bpLabel;

    public GarageWin_final Window;


    public void SetBPValue(int score,int curBP)
    {
        if (curBP == score)
        {
            bpLabel.text = score.ToString();
        }
        else if (score > curBP)
        {
            // The difference is shown from curBP's side, e.g. score 120 and curBP 100 give
            // "120(-20)", while score 90 gives "90(+10)".
            bpLabel.text = score.ToString() + "(-" + (score - curBP).ToString() + ")";
        }
        else
        {
            bpLabel.text = score.ToString() + "(+" + (curBP - score).ToString() + ")";
        }
    }

    public void ShowItemInfo(string info)
    {
        ShowItemInfo(true);
        itemInfoLabel.text = info;
    }
    public void ShowItemInfo(bool vis)
    {
        // Compares the label's own active flag but toggles its parent, so the whole info panel
        // shows or hides.
        if (itemInfoLabel.gameObject.active != vis)
        {
            itemInfoLabel.transform.parent.gameObject.SetActiveRecursively(vis);
        }
    }


    public void ShowBuy(int unit, int cost)
    {
        buyNumTxt.text = cost.ToString();

        for (int i = 0, imax = unitGO.Length; i < imax; ++i)
        {
            // Only the unitGO at index unit stays active. An index outside the array hides all of
            // them.
            if (i == unit) { unitGO[i].SetActiveRecursively(true); }
            else { unitGO[i].SetActiveRecursively(false); }
        }
    }

    public void SetSlider(int idx, float cur, float delta)
    {
        // A gain sets yellow to cur and blue to cur+delta, e.g. 0.5 and 0.2 give yellow 0.5, blue
        // 0.7, red 0. A loss sets yellow to cur+delta and red to cur, e.g. -0.2 gives yellow 0.3,
        // red 0.5, blue 0.
        if (delta >= 0)
        {
            slider_yellow[idx].value = cur;
            slider_blue[idx].value = cur + delta;
            slider_red[idx].value = 0;
        }
        else if (delta < 0)
        {
            slider_yellow[idx].value = cur + delta;
            slider_blue[idx].value = 0;
            slider_red[idx].value = cur;
        }
    }

    public void OnChangeLeft()
    {
        // Left passes true and right passes false to ChangeItem.
        if (Window) { Window.ChangeItem(true); }
    }

    public void OnChangeRight()
    {
        if (Window) { Window.ChangeItem(false); }
    }   
}
