/*
 * Drives the garage screen, where the player previews, buys and equips cars, rockets, wheels,
 * ornaments, fires and weapons. Show or ShowOwningCar loads the car, recomputes the equipped BP
 * and picks the active tab and item. ShowTab and ShowSelectTabItem then refresh the tab buttons,
 * car rotation, info panel, BP display and stat sliders. Previewed parts are IDs on the UIScene
 * singleton, and equipped parts are IDs on GameDataManager's playerData. Buying or owning copies a
 * preview ID into playerData, and after that GetCarBP, CalcCurrentV and ShowSelectTabItem must run
 * so the cached BP and stat totals match. The static currentTab persists between openings and
 * indexes every per-tab array of the view.
 */
using UnityEngine;




public class GarageWin_final : WindowBase

{

  /// <summary>
  /// Caps on the summed stats in CalcCurrentV and divisors that turn stats and stat differences
  /// into slider fractions in ShowSlides; for example, 4500 HP fills the first slider.
  /// </summary>
  public const float MAX_HP = 4500;



  public const float MAX_V = 150;



  public const float MAX_N2O = 400;



  /// <summary>
  /// Assigned in Register from the base window's view; every other method here assumes it is
  /// already set.
  /// </summary>
  internal GarageView_fianl gameView;



  /// <summary>
  /// Static, so the upgrade hint in CheckBoost fires once for the whole run: CheckBoost clears it
  /// on its first call and nothing in this class sets it back.
  /// </summary>
  static public bool isShowBoost = true;



  /// <summary>
  /// Active tab as a GarageTab value, also used to index gameView.content, bigBt, smallBt and
  /// itemsCollects. Being static, reopening the garage returns to the last tab unless Show,
  /// ShowOwningCar or CheckBoost overrides it.
  /// </summary>
  public static int currentTab = 0;



  Transform[] cacheSmallTrans;



  /// <summary>
  /// BP of the equipped loadout, filled by GetCarBP; SetBPScore shows it beside the BP the
  /// previewed loadout would give.
  /// </summary>
  int carBp;


  /// <summary>
  /// Equipped stat totals from CalcCurrentV, already capped at MAX_HP, MAX_V and MAX_N2O.
  /// </summary>
  float currentHP;



  float currentV;



  float currentNo2;



  /// <summary>
  /// CheckBoost may switch to the tab of the next unbought upgrade and return its item index.
  /// Tutorial state 2 overrides that with the ornaments tab at item 0 and advances the state to 3,
  /// so that path runs once. Tabs and lists must be drawn before SelectItem, which reads the active
  /// tab's item list.
  /// </summary>
  public override void Show()
  
  {

    base.Show();

    

    Singleton<UIScene>.Instance.LoadPlayerCar();

    

    GetCarBP();

    

    HideAllBts();

    

    int itemIdx = CheckBoost();

    

    if (Singleton<GameDataManager>.Instance.playerData.tutorialState == 2)
    
    {

      currentTab = (int)GarageTab.ornaments;

      

      itemIdx = 0;

      Singleton<GameDataManager>.Instance.playerData.tutorialState = 3;

    }

    

    Debug.LogError("Garage Show(): itemIdx: " + itemIdx);

    ShowTab();

    ShowSelectTabItem();

    if (itemIdx != -1)
    
    {

      SelectItem(itemIdx);

    }

    

    // The sale popup appears only outside the tutorial, when the data manager allows a sale and
    // has not yet shown it for the garage.
    if (!TutorialManager.isInTut && Singleton<GameDataManager>.Instance.CouldShowSale() && !Singleton<GameDataManager>.Instance.HaveShowSaleGarage())

    {

      Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);

    }

  }

  

  /// <summary>
  /// Same opening as Show, but it skips the boost hint and the tutorial step and always lands on
  /// the cars tab with the equipped car selected; car IDs double as item indices.
  /// </summary>
  public void ShowOwningCar()
  
  {

    base.Show();

    

    Singleton<UIScene>.Instance.LoadPlayerCar();

    

    GetCarBP();

    

    HideAllBts();

    

    currentTab = (int)GarageTab.cars;

    

    ShowTab();

    ShowSelectTabItem();

    

    SelectItem(Singleton<GameDataManager>.Instance.playerData.carID);

    

    if (!TutorialManager.isInTut && Singleton<GameDataManager>.Instance.CouldShowSale() && !Singleton<GameDataManager>.Instance.HaveShowSaleGarage())

    {

      Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);

    }

  }

  

  /// <summary>
  /// Escape leaves the garage exactly like the match button.
  /// </summary>
  public override void OnEscape()
  
  {

    Match(null);

  }

  

  /// <summary>
  /// Previews the item at itemIdx in the active tab, which must be inside that tab's carItems
  /// array, and adjusts the scroll. Index 0 resets the scroll to its start, indices above 5 spring
  /// the panel so the item lands on a target point, and indices 1 to 5 leave the scroll where it
  /// is.
  /// </summary>
  public void SelectItem(int itemIdx)
  
  {

    Debug.LogError("Select Item: " + itemIdx);

    ShopItem_final item = gameView.itemsCollects[currentTab].carItems[itemIdx];

    item.ShowItem();

    

    if (itemIdx == 0)
    
    {

      UIScrollView scroll = gameView.itemsCollects[currentTab].GetComponent<UIScrollView>();

      scroll.ResetPosition();

    }

    

    if (itemIdx > 5)
    
    {

      var scroll = gameView.itemsCollects[currentTab].GetComponent<UIScrollView>();   

      

      Transform panelTrans = scroll.panel.cachedTransform;  

      

      // Item position in the panel's local space, so it can be compared with the target point
      // below.
      Vector3 pos = panelTrans.InverseTransformPoint(item.transform.position);     

      

      // Calculate the position we want to be in  

      Vector3[] corners = scroll.panel.worldCorners;  

      

      // Target point: the midpoint of panel corners 0 and 3, raised by half the item widget's
      // height plus 2 units, also in panel space.
      Vector3 cp = (corners[0] + corners[3]) * 0.5f;               

      Vector3 cc = panelTrans.InverseTransformPoint(cp) + new Vector3(0, item.GetComponent<UIWidget>().height / 2 + 2, 0);



      // How far the panel must shift so the item lands on the target; axes the scroll view cannot
      // move along are zeroed so the spring only moves along allowed axes.
      Vector3 offs = pos - cc;           

      

      if (!scroll.canMoveHorizontally) offs.x = 0f;            

      if (!scroll.canMoveVertically) offs.y = 0f;                   

      offs.z = 0f;                        



      // Spring the panel to itselft - cc + offs      

      SpringPanel.Begin(scroll.panel.cachedGameObject, panelTrans.localPosition - offs, 16);  

    }
  }

  

  /// <summary>
  /// Steps the preview one item left or right with wrap-around, starting from the preview ID that
  /// UIScene holds for the active tab. On tabs whose GarageTab value lies between rockets and
  /// ornaments, those IDs are one above the item index, so an extra decrement converts them.
  /// Example on such a tab with 6 items: ID 1 going left gives 1-1-1 = -1, which wraps to item 5;
  /// ID 6 going right gives 6, and 6 % 6 wraps to item 0. An unmatched tab leaves the index at -1
  /// and nothing is selected.
  /// </summary>
  public void ChangeItem(bool isLeft)
  
  {

    int currentIdx = -1;



    if (currentTab == (int)GarageTab.cars)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentCarID;

    }
    
    else if (currentTab == (int)GarageTab.rockets)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentVentID;

    }
    
    else if (currentTab == (int)GarageTab.wheels)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentWheelID;

    }
    
    else if (currentTab == (int)GarageTab.ornaments)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentOrID;

    }
    
    else if (currentTab == (int)GarageTab.fires)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentFireID;

    }
    
    else if (currentTab == (int)GarageTab.weapon)
    
    {

      currentIdx = Singleton<UIScene>.Instance.currentWeaponID;

    }

    

    Debug.LogError("CurrTab: " + currentTab);

    Debug.LogError("CurrIdx before: " + currentIdx);

    

    if (currentIdx != -1)
    
    {

      if (isLeft)
      
      {

        Debug.LogError("Change left");

        currentIdx--;



        if (currentTab <= (int)GarageTab.ornaments && currentTab >= (int)GarageTab.rockets)
        
        {

          currentIdx--;

        }

        

        // Below zero wraps to the last item of the tab.
        if (currentIdx < 0)
        
          currentIdx = gameView.itemsCollects[currentTab].carItems.Length - 1;

      }

      else
      
      {

        Debug.LogError("Change right");

        currentIdx++;



        if (currentTab <= (int)GarageTab.ornaments && currentTab >= (int)GarageTab.rockets)
        
        {

          currentIdx--;

        }

        

        currentIdx %= gameView.itemsCollects[currentTab].carItems.Length;

      }



      Debug.LogError("CurrIdx after: " + currentIdx);

      SelectItem(currentIdx);

    }

  }

  

  /// <summary>
  /// Shows only the active tab's content and big button, and the small buttons of all other tabs
  /// stacked 62 units apart; buttons after the active tab sit a further 18 units lower. Example
  /// with currentTab 2: small buttons 0, 1 and 3 land at y 0, -62 and -204. After that it turns the
  /// car for the tab and shows either the weapon with its description or the car, with the boost
  /// fire only on the fires tab.
  /// </summary>
  public void ShowTab()
  
  {

    for (int i = 0; i < gameView.content.Length; ++i)
    
    {

      if (i != currentTab)
      
      {

        gameView.content[i].SetActiveRecursively(false);

        

        gameView.bigBt[i].SetActiveRecursively(false);

        gameView.smallBt[i].SetActiveRecursively(true);

        

        if (i < currentTab)
        
        {

          gameView.smallBt[i].transform.SetLocalPositionY(-i * 62);

        }
        
        else
        
        {

          gameView.smallBt[i].transform.SetLocalPositionY(-i * 62 - 18);

        }

      }
      
      else
      
      {

        gameView.content[i].SetActiveRecursively(true);

        

        gameView.bigBt[i].SetActiveRecursively(true);

        gameView.smallBt[i].SetActiveRecursively(false);

      }

    }

    

    if (currentTab == (int)GarageTab.cars || currentTab == (int)GarageTab.wheels || currentTab == (int)GarageTab.ornaments)
    
    {

      Singleton<UIScene>.Instance.carRotation.MoveForwardRotation();

    }
    
    else if (currentTab == (int)GarageTab.rockets || currentTab == (int)GarageTab.fires)
    
    {

      Singleton<UIScene>.Instance.carRotation.MoveBackRotation();

    }
    
    else if (currentTab == (int)GarageTab.weapon)
    
    {
      

      Singleton<UIScene>.Instance.carRotation.RotationToTarget(10f);

    }

    

    if (currentTab == (int)GarageTab.weapon)
    
    {

      Singleton<UIScene>.Instance.ShowWeapon();

      

      ShowWeaponInfo();

    }
    
    else
    
    {

      ShowSpecialPower();

      gameView.ShowItemInfo(false);

      Singleton<UIScene>.Instance.ShowCar();

      if (currentTab == (int)GarageTab.fires)
      
      {

        Singleton<UIScene>.Instance.ShowBoostFire(true);

      }
      
      else
      
      {

        Singleton<UIScene>.Instance.ShowBoostFire(false);

      }

    }

  }

  

  /// <summary>
  /// Weapon IDs index weaponData directly, without the one-based offset used for rockets, wheels
  /// and ornaments.
  /// </summary>
  public void ShowWeaponInfo()
  
  {

    WeaponData data = CSVData.instance.weaponData[Singleton<UIScene>.Instance.currentWeaponID];

    

    gameView.ShowItemInfo(data.describe);

  }

  

  /// <summary>
  /// Finds special text for the few previewed items that have one: car ID 5, rocket ID 6 and wheel
  /// ID 6 (row 5 of their tables, because rocket and wheel IDs are one-based), and ornament IDs 8
  /// and up (row ID-1). Any other item, including every fire, leaves the text empty and hides the
  /// info panel. On the weapon tab it does nothing.
  /// </summary>
  public void ShowSpecialPower()
  
  {

    if(currentTab != (int)GarageTab.weapon)
    
    {

      string special = string.Empty;

      

      switch(currentTab)
      
      {

        case (int)GarageTab.cars:

          

          if(Singleton<UIScene>.Instance.currentCarID == 5)
          
          {

            special = CSVData.instance.carItemData[5].special;

          }
          
          

          break;

          

        case (int)GarageTab.rockets:

          

          if(Singleton<UIScene>.Instance.currentVentID == 6)
          
          {

            special = CSVData.instance.rocketData[5].special;

          }



          break;

          



        case (int)GarageTab.wheels:



          if(Singleton<UIScene>.Instance.currentWheelID == 6)
          
          {

            special = CSVData.instance.tyreData[5].special;

          }



          break;





        case (int)GarageTab.ornaments:



          if(Singleton<UIScene>.Instance.currentOrID >= 8)
          
          {

            special = CSVData.instance.decorData[Singleton<UIScene>.Instance.currentOrID - 1].special;

          }



          break;

      }

      

      if(special != string.Empty)
      
      {

        gameView.ShowItemInfo(special);

      }
      
      else
      
      {

        gameView.ShowItemInfo(false);

      }

    }

  }

  

  /// <summary>
  /// Redraws everything that depends on preview and equipped state: BP numbers, the tab's item list
  /// and the stat sliders.
  /// </summary>
  public void ShowSelectTabItem()
  
  {

    SetBPScore();

    gameView.itemsCollects[currentTab].ShowItem();

    

    ShowSlides();

  }

  

  /// <summary>
  /// Compares the equipped BP with the BP the previewed car, wheel, rocket and ornament would give;
  /// fire and weapon enter neither value. Relies on carBp being current, so GetCarBP must run after
  /// any equip.
  /// </summary>
  public void SetBPScore()
  
  {

    int newBp = Singleton<GameDataManager>.Instance.GetBPValue(Singleton<UIScene>.Instance.currentCarID, Singleton<UIScene>.Instance.currentWheelID, Singleton<UIScene>.Instance.currentVentID, Singleton<UIScene>.Instance.currentOrID);

    gameView.SetBPValue(carBp, newBp);

  }

  

  /// <summary>
  /// Recomputes carBp from the parts equipped in playerData and raises playerData.maxBP when it is
  /// exceeded, so maxBP only grows here.
  /// </summary>
  public void GetCarBP()
  
  {

    PlayerData data = Singleton<GameDataManager>.Instance.playerData;

    carBp = Singleton<GameDataManager>.Instance.GetBPValue(data.carID, data.wheelID, data.ventID, data.orID);
    if (carBp > data.maxBP) data.maxBP = carBp;

  }

  

  /// <summary>
  /// Binds the view and button handlers; all tab buttons share ItemButtonClick, which finds the tab
  /// by its position in smallBt. CalcCurrentV runs here so the sliders have totals before the first
  /// Show.
  /// </summary>
  protected override void Register()
  
  {

    gameView = (GarageView_fianl)view;

    gameView.Window = this;



    UIEventListener.Get(gameView.matchBt).onClick += Match;

    UIEventListener.Get(gameView.buyBt).onClick += BuyBtClick;

    UIEventListener.Get(gameView.ownBt).onClick += OwnBtClick;



    for (int i = 0; i < gameView.smallBt.Length; ++i)
    
    {

      UIEventListener.Get(gameView.smallBt[i]).onClick += ItemButtonClick;

    }

    

    CalcCurrentV();

  }

  

  /// <summary>
  /// Switches to the clicked tab and re-runs the full Show, which reloads the car and recomputes
  /// BP; a GameObject not found in smallBt leaves currentTab unchanged.
  /// </summary>
  void ItemButtonClick(GameObject go)
  
  {

    for (int i = 0; i < gameView.smallBt.Length; ++i)
    
    {

      if (gameView.smallBt[i] == go)
      
      {

        currentTab = i;

        

        break;

      }

    }



    Show();

  }



  /// <summary>
  /// Returns to the main window; the parameter is not read, which lets OnEscape pass null.
  /// </summary>
  public void Match(GameObject go)
  
  {

    Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);



    Singleton<UIScene>.Instance.ShowMainWin();

  }



  /// <summary>
  /// Buy mode: only the buy button is visible, and the view shows the currency unit and cost.
  /// </summary>
  public void ShowBuy(int unit, int cost)
  
  {

    if (!gameView.buyBt.active)
    
    {

      gameView.buyBt.SetActiveRecursively(true);

    }

    

    gameView.equipBt.SetActiveRecursively(false);

    gameView.ownBt.SetActiveRecursively(false);

    

    gameView.ShowBuy(unit, cost);

  }



  /// <summary>
  /// Owned mode: buy and equip are hidden, and because buy was just hidden the own button is then
  /// shown.
  /// </summary>
  public void ShowOwn()
  
  {

    gameView.buyBt.SetActiveRecursively(false);

    gameView.equipBt.SetActiveRecursively(false);



    if (!gameView.buyBt.active)
    
    {

      gameView.ownBt.SetActiveRecursively(true);

    }

  }



  /// <summary>
  /// Equip mode: only the equip button is visible.
  /// </summary>
  public void ShowEquip()
  
  {

    gameView.buyBt.SetActiveRecursively(false);

    

    if (!gameView.equipBt.active)
    
    {

      gameView.equipBt.SetActiveRecursively(true);

    }



    gameView.ownBt.SetActiveRecursively(false);

  }



  /// <summary>
  /// Clears the bottom bar in Show and ShowOwningCar before the tab and item are chosen.
  /// </summary>
  public void HideAllBts()
  
  {

    gameView.buyBt.SetActiveRecursively(false);

    gameView.equipBt.SetActiveRecursively(false);

    gameView.ownBt.SetActiveRecursively(false);

  }



  /// <summary>
  /// Buys the previewed item of the active tab. Cars, fires and weapons read their price row by ID;
  /// rockets, wheels and ornaments read it by ID-1. Unit 0 charges coins and any other unit charges
  /// gems, and only when the balance covers the cost is it deducted, the item marked bought and
  /// equipped. Example: a 500-coin item with 600 held leaves 100 and equips it; with 400 held
  /// nothing changes and the shop opens on the coin tab.
  /// </summary>
  void BuyBtClick(GameObject go)
  
  {

    bool isCanBuy = false;

    bool isCoin = true;



    if (currentTab == (int)GarageTab.cars)
    
    {

      int carID = Singleton<UIScene>.Instance.currentCarID;

      CarItemData data = CSVData.instance.carItemData[carID];

      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.carID = carID;

        Singleton<GameDataManager>.Instance.playerData.BoughtCar(carID);

        

        Singleton<AudioManager>.Instance.PlayUnlock();

        

        Singleton<UIScene>.Instance.PlayBuyCarEffect();

      }

    }
    
    else if (currentTab == (int)GarageTab.rockets)
    
    {

      int ventID = Singleton<UIScene>.Instance.currentVentID;

      RocketData data = CSVData.instance.rocketData[ventID - 1];



      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.ventID = ventID;

        Singleton<GameDataManager>.Instance.playerData.BoughtRocket(ventID);

      }

    }
    
    else if (currentTab == (int)GarageTab.wheels)
    
    {

      int wheelID = Singleton<UIScene>.Instance.currentWheelID;

      TyreData data = CSVData.instance.tyreData[wheelID - 1];



      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.wheelID = wheelID;

        Singleton<GameDataManager>.Instance.playerData.BoughtTyre(wheelID);

      }

    }
    
    else if (currentTab == (int)GarageTab.ornaments)
    
    {

      int orID = Singleton<UIScene>.Instance.currentOrID;

      DecorData data = CSVData.instance.decorData[orID - 1];



      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.orID = orID;

        Singleton<GameDataManager>.Instance.playerData.BoughtOr(orID);

      }

    }
    
    else if (currentTab == (int)GarageTab.fires)
    
    {

      int fireID = Singleton<UIScene>.Instance.currentFireID;

      FireData data = CSVData.instance.fireData[fireID];



      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.fireID = fireID;

        Singleton<GameDataManager>.Instance.playerData.hasBoughtFire[fireID] = true;

      }

    }
    
    else if (currentTab == (int)GarageTab.weapon)
    
    {

      int weaponID = Singleton<UIScene>.Instance.currentWeaponID;

      WeaponData data = CSVData.instance.weaponData[weaponID];



      if (data.unit == 0)
      
      {

        isCoin = true;



        if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.CoinNum -= data.cost;

          isCanBuy = true;

        }

      }
      
      else
      
      {

        isCoin = false;



        if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
        
        {

          Singleton<GameDataManager>.Instance.GemNum -= data.cost;

          isCanBuy = true;

        }

      }



      if (isCanBuy)
      
      {

        Singleton<GameDataManager>.Instance.playerData.weaponID = weaponID;

        Singleton<GameDataManager>.Instance.playerData.BoughtWeapon(weaponID);

      }

    }



    // isCoin picks the shop tab for the currency the item needed; with no matching tab it stays
    // true, so the coin tab opens.
    if (!isCanBuy)
    
    {

      if (isCoin)
      
      {

        ShopWin_final.SetCoinTab();

      }
      
      else
      
      {

        ShopWin_final.SetGemTab();

      }

      

      Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, true);

    }
    else
    
    {

      // A purchase changes the equipped loadout, so BP and maxBP are refreshed before the tab is
      // redrawn.
      GetCarBP();
      
      if (currentTab == (int)GarageTab.cars)
      {
        Singleton<AudioManager>.Instance.PlayUnlock();
      }
      else
      {
        Singleton<AudioManager>.Instance.Equip();
      }

    }



    // Runs whether or not the purchase succeeded, so the stats and tab are redrawn either way.
    CalcCurrentV();

    ShowSelectTabItem();

  }



  /// <summary>
  /// Equips an owned preview by copying the active tab's UIScene ID into playerData. It then
  /// refreshes BP, stat totals and the tab in that order, because SetBPScore reads carBp and the
  /// sliders read the totals.
  /// </summary>
  void OwnBtClick(GameObject go)
  
  {

    if (currentTab == (int)GarageTab.cars)
    
    {

      Singleton<GameDataManager>.Instance.playerData.carID = Singleton<UIScene>.Instance.currentCarID;

    }
    
    else if (currentTab == (int)GarageTab.rockets)
    
    {

      Singleton<GameDataManager>.Instance.playerData.ventID = Singleton<UIScene>.Instance.currentVentID;

    }
    
    else if (currentTab == (int)GarageTab.wheels)
    
    {

      Singleton<GameDataManager>.Instance.playerData.wheelID = Singleton<UIScene>.Instance.currentWheelID;

    }
    
    else if (currentTab == (int)GarageTab.ornaments)
    
    {

      Singleton<GameDataManager>.Instance.playerData.orID = Singleton<UIScene>.Instance.currentOrID;

    }
    
    else if (currentTab == (int)GarageTab.fires)
    
    {

      Singleton<GameDataManager>.Instance.playerData.fireID = Singleton<UIScene>.Instance.currentFireID;

    }
    
    else if (currentTab == (int)GarageTab.weapon)
    
    {

      Singleton<GameDataManager>.Instance.playerData.weaponID = Singleton<UIScene>.Instance.currentWeaponID;

    }



    GetCarBP();

    CalcCurrentV();

    ShowSelectTabItem();

  }



  /// <summary>
  /// Sums HP, speed and max_fuel over the equipped car, rocket, wheel and, if any, ornament, then
  /// caps each sum. Car IDs index carItemData directly, while rocket, wheel and ornament IDs are
  /// one-based; ornament ID 0 becomes -1 and means no ornament, so its row is skipped. Example: HP
  /// 3000 + 1000 + 800 = 4800 is capped to 4500.
  /// </summary>
  public void CalcCurrentV()
  
  {

    int carID = Singleton<GameDataManager>.Instance.playerData.carID;

    int ventID = Singleton<GameDataManager>.Instance.playerData.ventID - 1;

    int wheelID = Singleton<GameDataManager>.Instance.playerData.wheelID - 1;


    int orID = Singleton<GameDataManager>.Instance.playerData.orID - 1;



    int hp = CSVData.instance.carItemData[carID].hp;

    hp += CSVData.instance.rocketData[ventID].hp;

    hp += CSVData.instance.tyreData[wheelID].hp;



    if (orID >= 0)
    
    {

      hp += CSVData.instance.decorData[orID].hp;

    }



    currentHP = Mathf.Min(hp, MAX_HP);



    int v = CSVData.instance.carItemData[carID].speed;

    v += CSVData.instance.rocketData[ventID].speed;

    v += CSVData.instance.tyreData[wheelID].speed;



    if (orID >= 0)
    
    {

      v += CSVData.instance.decorData[orID].speed;

    }



    currentV = Mathf.Min(v, MAX_V);



    int no2 = CSVData.instance.carItemData[carID].max_fuel;

    no2 += CSVData.instance.rocketData[ventID].max_fuel;

    no2 += CSVData.instance.tyreData[wheelID].max_fuel;



    if (orID >= 0)
    
    {

      no2 += CSVData.instance.decorData[orID].max_fuel;

    }



    currentNo2 = Mathf.Min(no2, MAX_N2O);

  }



  /// <summary>
  /// Sets the three sliders (0 HP, 1 speed, 2 max_fuel) for the active tab. Each bar is the capped
  /// equipped total over its maximum, and the second value is the previewed item's stat minus the
  /// equipped item's in the same slot, over the same maximum. Example: previewed car HP 1200
  /// against equipped 900 gives 300 / 4500 ≈ 0.067. Fire and weapon tabs leave the sliders
  /// untouched.
  /// </summary>
  public void ShowSlides()
  
  {

    switch (currentTab)
    
    {

      case (int)GarageTab.cars:



        int carID = Singleton<GameDataManager>.Instance.playerData.carID;

        int cID = Singleton<UIScene>.Instance.currentCarID;



        float hpPer = CSVData.instance.carItemData[cID].hp - CSVData.instance.carItemData[carID].hp;

        gameView.SetSlider(0, currentHP / MAX_HP, hpPer / MAX_HP);



        float vcPer = CSVData.instance.carItemData[cID].speed - CSVData.instance.carItemData[carID].speed;

        gameView.SetSlider(1, currentV / MAX_V, vcPer / MAX_V);



        float no2Per = CSVData.instance.carItemData[cID].max_fuel - CSVData.instance.carItemData[carID].max_fuel;

        gameView.SetSlider(2, currentNo2 / MAX_N2O, no2Per / MAX_N2O);



        break;



      case (int)GarageTab.rockets:



        int ventID = Singleton<GameDataManager>.Instance.playerData.ventID - 1;

        int vID = Singleton<UIScene>.Instance.currentVentID - 1;



        float hpPer1 = CSVData.instance.rocketData[vID].hp - CSVData.instance.rocketData[ventID].hp;

        gameView.SetSlider(0, currentHP / MAX_HP, hpPer1 / MAX_HP);



        float vcPer1 = CSVData.instance.rocketData[vID].speed - CSVData.instance.rocketData[ventID].speed;

        gameView.SetSlider(1, currentV / MAX_V, vcPer1 / MAX_V);



        float no2Per1 = CSVData.instance.rocketData[vID].max_fuel - CSVData.instance.rocketData[ventID].max_fuel;

        gameView.SetSlider(2, currentNo2 / MAX_N2O, no2Per1 / MAX_N2O);



        break;



      case (int)GarageTab.wheels:



        int wheelID = Singleton<GameDataManager>.Instance.playerData.wheelID - 1;

        int wID = Singleton<UIScene>.Instance.currentWheelID - 1;



        float hpPer2 = CSVData.instance.tyreData[wID].hp - CSVData.instance.tyreData[wheelID].hp;

        gameView.SetSlider(0, currentHP / MAX_HP, hpPer2 / MAX_HP);



        float vcPer2 = CSVData.instance.tyreData[wID].speed - CSVData.instance.tyreData[wheelID].speed;

        gameView.SetSlider(1, currentV / MAX_V, vcPer2 / MAX_V);



        float no2Per2 = CSVData.instance.tyreData[wID].max_fuel - CSVData.instance.tyreData[wheelID].max_fuel;

        gameView.SetSlider(2, currentNo2 / MAX_N2O, no2Per2 / MAX_N2O);



        break;



      case (int)GarageTab.ornaments:



        int orID = Singleton<GameDataManager>.Instance.playerData.orID - 1;

        int oID = Singleton<UIScene>.Instance.currentOrID - 1;



        // Ornament ID 0 means none, giving three cases: neither side has one, so no change is
        // shown. With an equipped ornament, the preview counts as 0 when it is none, so removing
        // it shows a loss. With only a preview, its full stats are the gain.
        if (orID < 0 && oID < 0)
        
        {

          gameView.SetSlider(0, currentHP / MAX_HP, 0);

          gameView.SetSlider(1, currentV / MAX_V, 0);

          gameView.SetSlider(2, currentNo2 / MAX_N2O, 0);

        }
        else if (orID >= 0)
        
        {

          float hpPer3 = (oID >= 0 ? CSVData.instance.decorData[oID].hp : 0) - CSVData.instance.decorData[orID].hp;

          gameView.SetSlider(0, currentHP / MAX_HP, hpPer3 / MAX_HP);



          float vcPer3 = (oID >= 0 ? CSVData.instance.decorData[oID].speed : 0) - CSVData.instance.decorData[orID].speed;

          gameView.SetSlider(1, currentV / MAX_V, vcPer3 / MAX_V);



          float no2Per3 = (oID >= 0 ? CSVData.instance.decorData[oID].max_fuel : 0) - CSVData.instance.decorData[orID].max_fuel;

          gameView.SetSlider(2, currentNo2 / MAX_N2O, no2Per3 / MAX_N2O);

        }
        else
        
        {

          float hpPer3 = CSVData.instance.decorData[oID].hp;

          gameView.SetSlider(0, currentHP / MAX_HP, hpPer3 / MAX_HP);



          float vcPer3 = CSVData.instance.decorData[oID].speed;

          gameView.SetSlider(1, currentV / MAX_V, vcPer3 / MAX_V);



          float no2Per3 = CSVData.instance.decorData[oID].max_fuel;

          gameView.SetSlider(2, currentNo2 / MAX_N2O, no2Per3 / MAX_N2O);

        }



        break;

    }

  }

  

  /// <summary>
  /// Runs only while isShowBoost is set, then clears it. It checks cars, then rockets, then wheels
  /// for an unbought upgrade above the equipped one. The first slot that has one becomes currentTab
  /// and its item index is returned, or -1 when none do.
  /// </summary>
  public int CheckBoost()
  
  {

    if (!isShowBoost)
    return -1;

    isShowBoost = false;

    

    int idx = CheckCar();

    

    if (idx != -1)
    
    {

      currentTab = (int)GarageTab.cars;

      return idx;

    }

    

    idx = CheckVent();

    

    if (idx != -1)
    
    {

      currentTab = (int)GarageTab.rockets;

      return idx;

    }

    

    idx = CheckWheel();

    

    if (idx != -1)
    
    {

      currentTab = (int)GarageTab.wheels;

      return idx;

    }

    

    return -1;

  }

  

  /// <summary>
  /// Returns the first unbought car ID above the equipped one, scanning only up to ID 5; an
  /// equipped car of 5 or more gives -1. Example: equipped 2, car 3 bought and car 4 not gives 4.
  /// </summary>
  public int CheckCar()
  
  {

    PlayerData data = Singleton<GameDataManager>.Instance.playerData;

    

    if (data.carID >= 5)
    
    return -1;



    for (int i = data.carID + 1; i < 6; ++i)
    
    {

      if (!data.hasBoughtCar[i])
      
      return i;

    }

    

    return -1;

  }

  

  /// <summary>
  /// Same scan for rockets over one-based IDs up to 6, returning the item index ID-1. Example:
  /// equipped rocket 2 with rocket 3 unbought gives 2.
  /// </summary>
  public int CheckVent()
  
  {

    PlayerData data = Singleton<GameDataManager>.Instance.playerData;



    if (data.ventID >= 6)
    
    return -1;



    for (int i = data.ventID + 1; i <= 6; ++i)
    
    {

      if (!data.hasBoughtVent[i])
      
      return i - 1;

    }



    return -1;

  }



  /// <summary>
  /// Same scan as CheckVent, over hasBoughtWheel.
  /// </summary>
  public int CheckWheel()
  
  {

    PlayerData data = Singleton<GameDataManager>.Instance.playerData;

    

    if (data.wheelID >= 6)
    
    return -1;



    for (int i = data.wheelID + 1; i <= 6; ++i)
    
    {

      if (!data.hasBoughtWheel[i])
      
      return i - 1;

    }



    return -1;

  }

}
