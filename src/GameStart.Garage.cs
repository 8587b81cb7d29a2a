using UnityEngine;

/// <summary>
/// The garage part of the menu scene: the garage with its six tabs, the weapon and boost pickers,
/// the sale pop-up and the showroom whose car opens the garage when clicked.
/// </summary>
public static partial class GameStart
{
    // Per tab, in GarageTab order: the items' type, how many there are and the id of the first
    // (rockets, wheels and ornaments count from 1, as their tables' rows are id - 1).
    static readonly CarItemType[] GarageTabTypes = { CarItemType.CarBody, CarItemType.Vent, CarItemType.Wheel, CarItemType.Or, CarItemType.Fire, CarItemType.Weapon };
    static readonly int[] GarageTabSizes = { GlobalDefine.TOTAL_CARS, GlobalDefine.TOTAL_VENTS, GlobalDefine.TOTAL_WHEELS, GlobalDefine.TOTAL_ORNAMENT, GlobalDefine.TOTAL_FIRES, GlobalDefine.TOTAL_WEAPONS };
    static readonly int[] GarageTabFirstIds = { 0, 1, 1, 1, 0, 0 };

    static void BuildGarage(Transform ui)
    {
        Window<GarageWin_final, GarageView_fianl>(ui, WindowName.GarageWin, v =>
        {
            v.smallBt = new GameObject[6];
            v.bigBt = new GameObject[6];
            v.content = new GameObject[6];
            v.itemsCollects = new ShopItemsCollect_final[6];
            for (int tab = 0; tab < 6; tab++)
            {
                v.content[tab] = Child(v.transform, ((GarageTab)tab).ToString());
                GameObject list = Child(v.content[tab].transform, "items");
                list.AddComponent<UIScrollView>();
                ShopItemsCollect_final collect = list.AddComponent<ShopItemsCollect_final>();
                collect.itemType = GarageTabTypes[tab];
                collect.carItems = new ShopItem_final[GarageTabSizes[tab]];
                for (int i = 0; i < collect.carItems.Length; i++)
                {
                    int id = GarageTabFirstIds[tab] + i;
                    GameObject go = Child(list.transform, "item" + id);
                    Child(go.transform, "Selectd");
                    ShopItem_final item = go.AddComponent<ShopItem_final>();
                    item.boardSprite = go.AddComponent<UISprite>();
                    item.state = new GameObject[2];
                    item.idx = id;
                    item.itemType = collect.itemType;
                    collect.carItems[i] = item;
                }
                v.itemsCollects[tab] = collect;
            }
            // The price goes with the buy button, which owned and equipped items hide.
            v.buyBt = Child(v.transform, "buyBt");
            v.buyNumTxt = Child(v.buyBt.transform, "buyNumTxt").AddComponent<UILabel>();
            v.unitGO = new GameObject[] { Child(v.buyBt.transform, "unitGO0"), Child(v.buyBt.transform, "unitGO1") };
            v.slider_yellow = new UISlider[3];
            v.slider_red = new UISlider[3];
            v.slider_blue = new UISlider[3];
            // The special text hides with its parent, so it sits in a frame of its own.
            v.itemInfoLabel = Child(Child(v.transform, "itemInfo").transform, "label").AddComponent<UILabel>();
            UIEventListener.Get(Child(v.transform, "leftBt")).onClick += go => v.OnChangeLeft();
            UIEventListener.Get(Child(v.transform, "rightBt")).onClick += go => v.OnChangeRight();
            Head(v.transform);
        });

        // The pickers copy their first row; a weapon row's buy and own buttons are real objects,
        // since the row binds them only when they carry no listener yet; the price goes with the buy button.
        Window<SelectWeaponWin_final, SelectWeaponView_final>(ui, WindowName.SelectWeapon, v =>
        {
            GameObject row = Child(Child(v.transform, "list").transform, "item");
            WeaponItem_final item = row.AddComponent<WeaponItem_final>();
            item.buyBt = Child(row.transform, "buyBt");
            item.buyNumLabel = Child(item.buyBt.transform, "buyNumLabel").AddComponent<UILabel>();
            item.costUnit = Child(item.buyBt.transform, "costUnit").AddComponent<UISprite>();
            item.ownBt = Child(row.transform, "ownBt");
            v.firstItem = row.transform;
        });
        Window<SelectItemWin_final, SelectItemView_final>(ui, WindowName.SelectItem, v =>
        {
            GameObject row = Child(Child(v.transform, "list").transform, "item");
            row.AddComponent<BoostItem_final>();
            v.firstItem = row.transform;
        });
        Window<SaleWin, SaleView>(ui, WindowName.SaleWin, v => v.packs = new GameObject[2]);

        GameObject showroom = Child(null, "UIScene", false);
        UIScene scene = showroom.AddComponent<UIScene>();
        scene.carRotation = Child(showroom.transform, "carRotation").AddComponent<CarRotation_fianl>();
        showroom.SetActive(true);
    }
}
