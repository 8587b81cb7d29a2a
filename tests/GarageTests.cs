/*
 * Drives the garage, the shop and quick play's weapon and boost pickers by clicking named scene
 * objects, then checks the player record and the labels after each step. OpenGarage clears the
 * static flags GarageWin_final.isShowBoost, currentTab and TutorialManager.isInTut before booting,
 * since statics live for the whole process and a value left by an earlier test would change which
 * tab opens. OpenPicker reaches a picker from the pre-match screen instead. Data and Win read
 * through the singletons on every use, so they follow each new boot.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
	static PlayerData Data { get { return Singleton<GameDataManager>.Instance.playerData; } }

	/// <summary>
	/// A window of another type throws InvalidCastException here rather than returning null.
	/// </summary>
	static T Win<T>(WindowName name) where T : WindowBase
	{
		return (T)Singleton<UIManager>.Instance.GetWindowByName(name);
	}

	/// <summary>Boots to the menu and clicks the showroom car; the first visit of the day brings the sale pop-up.</summary>
	static GarageWin_final OpenGarage(bool closeSale = true)
	{
		GarageWin_final.isShowBoost = true;
		GarageWin_final.currentTab = 0;
		TutorialManager.isInTut = false;
		TestWorld.BootMenu();
		Assert.True(EngineLoop.Click("UIScene/carRotation"));
		// The sale pop-up test passes false to inspect the pop-up before closing it itself.
		if (closeSale)
			Assert.True(EngineLoop.Click("SaleWin/view/closeBt"));
		return Win<GarageWin_final>(WindowName.GarageWin);
	}

	/// <summary>A picker opened as a pop-up from quick play's pre-match screen.</summary>
	static T OpenPicker<T>(WindowName name, string button) where T : WindowBase
	{
		TestWorld.BootMenu();
		Assert.True(EngineLoop.Click("MainWin/view/quickPlayBt"));
		Assert.True(EngineLoop.Click("QuickPlayWin/view/playBt"));
		Assert.True(EngineLoop.Click("QuickPlayInfoWin/view/" + button));
		return Win<T>(name);
	}

	static QuickPlayInfoView_final PreMatch { get { return Win<QuickPlayInfoWin_final>(WindowName.QuickPlayInfoWin).gameView; } }

	/// <summary>
	/// Used for picker rows reached through the view's arrays; the frame lets the rows and labels
	/// refresh before the asserts read them.
	/// </summary>
	static void Click(GameObject go)
	{
		go.SendMessage("OnClick");
		EngineLoop.Frame();
	}

	[Fact]
	public void GarageBuysAndEquipsATyreAfterTheUnpaidSalePopUp()
	{
		GarageWin_final garage = OpenGarage(false);
		Assert.NotNull(EngineLoop.Find("SaleWin/view/packs0"));
		// Pressing buy with no purchase completed leaves car 3 unowned, and closing returns to the
		// garage underneath.
		Assert.True(EngineLoop.Click("SaleWin/view/buyBt"));
		Assert.False(Data.hasBoughtCar[3]);
		Assert.True(EngineLoop.Click("SaleWin/view/closeBt"));
		Assert.Same(garage, Singleton<UIManager>.Instance.currentWin);
		// The sale is offered for 48 hours from the first entry that PlayerPrefs keeps.
		PlayerPrefs.SetString("EnterTick", System.DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss"));
		// The stored tick uses the yyyy-MM-dd HH:mm:ss format; three days back is past the window,
		// so CouldShowSale must return false.
		Assert.False(Singleton<GameDataManager>.Instance.CouldShowSale());

		Assert.True(EngineLoop.Click("GarageWin/view/smallBt2"));
		Assert.True(EngineLoop.Click("wheels/items/item2"));
		Assert.Equal("500", garage.gameView.buyNumTxt.text);
		Data.dailyQuestType[0] = 10; // row 10 of quest-daily.csv: spend 500 coins
		Data.dailyQuestNum[0] = 0;
		// Quest slot 0 is set to spending coins with no progress just before this buy, so the 500
		// spent counts toward it; the header badge check at the end of the test depends on this.
		Assert.True(EngineLoop.Click("GarageWin/view/buyBt"));
		Assert.True(Data.hasBoughtWheel[2]);
		Assert.Equal(2, Data.wheelID);
		// Starting coins 2000 minus the shown price 500.
		Assert.Equal(1500, Data.coin);
		Assert.NotNull(EngineLoop.Find("GarageWin/view/equipBt"));
		// The price and its currency icon go with the buy button.
		Assert.False(garage.gameView.buyNumTxt.gameObject.activeInHierarchy);
		Assert.False(garage.gameView.unitGO[0].activeInHierarchy);

		Assert.True(EngineLoop.Click("wheels/items/item1"));
		// Tyre 1 is already owned, so the own button equips it and wheelID goes back to 1.
		Assert.True(EngineLoop.Click("GarageWin/view/ownBt"));
		Assert.Equal(1, Data.wheelID);

		Assert.True(EngineLoop.Click("GarageWin/view/matchBt"));
		Assert.Same(Win<MainWin>(WindowName.MainWin), Singleton<UIManager>.Instance.currentWin);
		// The main menu's header reads the quest spent in the garage as it shows.
		Assert.True(EngineLoop.Find("CommonHead/quesetNewSprite").GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void ShortFundsOpenTheShopOnTheCoinOrGemTab()
	{
		OpenGarage();
		// Coins are cut below the 500 price only after the garage is open, so the buy goes to the
		// shop and the record is left unchanged.
		Data.coin = 400;
		ShopWin_final shop = Win<ShopWin_final>(WindowName.ShopWin);
		Assert.True(EngineLoop.Click("GarageWin/view/smallBt2"));
		Assert.True(EngineLoop.Click("wheels/items/item2"));
		Assert.True(EngineLoop.Click("GarageWin/view/buyBt"));
		Assert.Same(shop, Singleton<UIManager>.Instance.currentWin);
		Assert.True(shop.IsShowingCoinTab());
		Assert.False(Data.hasBoughtWheel[2]);
		Assert.Equal(400, Data.coin);

		Assert.True(EngineLoop.Click("ShopWin/view/closeBt"));
		Assert.True(EngineLoop.Click("GarageWin/view/smallBt3"));
		// Ornament 6 is priced in the other currency, and with no gems held the same shop opens
		// away from the coin tab.
		Assert.True(EngineLoop.Click("ornaments/items/item6"));
		Assert.True(EngineLoop.Click("GarageWin/view/buyBt"));
		Assert.Same(shop, Singleton<UIManager>.Instance.currentWin);
		Assert.False(shop.IsShowingCoinTab());
	}

	[Fact]
	public void WeaponPickerBuysAndEquips()
	{
		SelectWeaponWin_final picker = OpenPicker<SelectWeaponWin_final>(WindowName.SelectWeapon, "selectWeapon");
		WeaponItem_final[] rows = ((SelectWeaponView_final)picker.view).weaponItems;
		// Ten weapon rows; buying row 1 takes 2000 down to 1700, so it costs 300, and equips it
		// straight away.
		Assert.Equal(10, rows.Length);

		Click(rows[1].buyBt);
		Assert.True(Data.hasBoughtWeapon[1]);
		Assert.Equal(1, Data.weaponID);
		Assert.Equal(1700, Data.coin);
		Assert.True(rows[1].equipBt.activeSelf);
		// Once owned, the row hides its price and shows the equip button.
		Assert.False(rows[1].buyNumLabel.gameObject.activeInHierarchy);

		Click(rows[0].ownBt);
		// Equipping row 0 turns row 1 back to an own button that can equip it again.
		Assert.Equal(0, Data.weaponID);
		Assert.True(rows[1].ownBt.activeSelf);

		Click(rows[1].ownBt);
		Assert.True(EngineLoop.Click("SelectWeapon/view/closeBt"));
		Assert.Same(Win<QuickPlayInfoWin_final>(WindowName.QuickPlayInfoWin), Singleton<UIManager>.Instance.currentWin);
		// After the picker closes, the pre-match screen's prop icon follows the equipped weapon 1.
		Assert.Equal("hudun_anniu", PreMatch.prop.spriteName);
	}

	[Fact]
	public void BoostPickerBuysChoosesAndAVideoGivesOne()
	{
		SelectItemWin_final picker = OpenPicker<SelectItemWin_final>(WindowName.SelectItem, "selectBoost");
		BoostItem_final[] rows = ((SelectItemView_final)picker.view).weaponItems;
		Assert.Equal(6, rows.Length);

		Click(rows[2].useBt);
		// Using a boost with none held does nothing, so boostID stays -1 until one is bought.
		Assert.Equal(-1, Data.boostID);
		Click(rows[2].buyBt);
		Assert.Equal(1, Data.boostNum[2]);
		// Buying adds one to boostNum[2] and takes BoostItem_final.COST from the starting 2000
		// coins.
		Assert.Equal(2000 - BoostItem_final.COST, Data.coin);
		Click(rows[2].useBt);
		Assert.Equal(2, Data.boostID);
		Assert.True(rows[2].chosenSprite.enabled);
		Assert.Equal("1", rows[2].numLabel.text);
		Assert.True(EngineLoop.Click("SelectItem/view/closeBt"));
		Assert.Equal("boost03", PreMatch.boostSprite.spriteName);

		// The close above dismissed the picker, so it is opened again; the video button grants one
		// boost without spending coins, bringing the total held across all boosts to 2.
		Assert.True(EngineLoop.Click("QuickPlayInfoWin/view/selectBoost"));

		Assert.True(EngineLoop.Click("SelectItem/view/videoBtn"));
		int held = 0;
		foreach (int n in Data.boostNum)
			held += n;
		Assert.Equal(2, held);
		Assert.Equal(2000 - BoostItem_final.COST, Data.coin);
	}

	[Fact]
	public void GarageOpensOnceOnTheSuggestedPartAndOnceOnTheTutorialOrnament()
	{
		GarageWin_final garage = OpenGarage();
		// The showroom car shows the owned car; the main menu's garage button keeps Show's choice.
		Assert.Equal(0, Singleton<UIScene>.Instance.currentCarID);
		Assert.True(EngineLoop.Click("GarageWin/view/matchBt"));
		// isShowBoost is raised again before each check so that CheckBoost may choose a tab on
		// every call.
		GarageWin_final.isShowBoost = true;
		Assert.True(EngineLoop.Click("MainWin/view/garageBt"));
		Assert.Equal((int)GarageTab.cars, GarageWin_final.currentTab);
		Assert.Equal(1, Singleton<UIScene>.Instance.currentCarID);
		// -1 means no part is suggested and the cars tab stays.
		Assert.Equal(-1, garage.CheckBoost());

		for (int i = 1; i < 6; i++)
			Data.hasBoughtCar[i] = true;
		Data.hasBoughtVent[2] = true;
		GarageWin_final.isShowBoost = true;
		// With cars 1 to 5 and rocket 2 owned, CheckBoost returns 2 and switches to the rockets
		// tab.
		Assert.Equal(2, garage.CheckBoost());
		Assert.Equal((int)GarageTab.rockets, GarageWin_final.currentTab);

		Data.ventID = 6;
		GarageWin_final.isShowBoost = true;
		// Equipping rocket 6 changes the result to 1 and the wheels tab.
		Assert.Equal(1, garage.CheckBoost());
		Assert.Equal((int)GarageTab.wheels, GarageWin_final.currentTab);

		// After the tutorial match the garage opens once on the first ornament, then tabs switch.
		Data.tutorialState = 2;
		Assert.True(EngineLoop.Click("GarageWin/view/matchBt"));
		Assert.True(EngineLoop.Click("MainWin/view/garageBt"));
		Assert.Equal((int)GarageTab.ornaments, GarageWin_final.currentTab);
		Assert.Equal(1, Singleton<UIScene>.Instance.currentOrID);
		// The opening moves tutorialState from 2 to 3, and a later tab click switches to wheels as
		// usual.
		Assert.Equal(3, Data.tutorialState);
		Assert.True(EngineLoop.Click("GarageWin/view/smallBt2"));
		Assert.Equal((int)GarageTab.wheels, GarageWin_final.currentTab);
	}

	[Fact]
	public void LeftAndRightWrapAroundEachTab()
	{
		// Left from car 0 wraps to 7 and right brings it back to 0.
		OpenGarage();
		UIScene scene = Singleton<UIScene>.Instance;
		Assert.True(EngineLoop.Click("GarageWin/view/leftBt"));
		Assert.Equal(7, scene.currentCarID);
		Assert.True(EngineLoop.Click("GarageWin/view/rightBt"));
		Assert.Equal(0, scene.currentCarID);

		Assert.True(EngineLoop.Click("GarageWin/view/smallBt2"));
		Assert.True(EngineLoop.Click("GarageWin/view/leftBt"));
		// On the wheels tab, left from the equipped tyre 1 gives 6, and right then steps 6 to 1 to
		// 2, so tyres wrap over 1 to 6 with no 0.
		Assert.Equal(6, scene.currentWheelID);
		Assert.True(EngineLoop.Click("GarageWin/view/rightBt"));
		Assert.Equal(1, scene.currentWheelID);
		Assert.True(EngineLoop.Click("GarageWin/view/rightBt"));
		Assert.Equal(2, scene.currentWheelID);
	}

	[Fact]
	public void BPAndSlidersCompareTheChosenPartWithTheEquippedOne()
	{
		GarageWin_final.isShowBoost = true;
		TestWorld.BootMenu();
		Data.hasBoughtOrnament[1] = true;
		Data.orID = 1;
		Assert.True(EngineLoop.Click("UIScene/carRotation"));
		GarageView_fianl view = Win<GarageWin_final>(WindowName.GarageWin).gameView;
		Assert.True(EngineLoop.Click("GarageWin/view/smallBt2"));

		// Car 1 (hp 1000) with ornament 1 (hp 50) and tyre 1; tyre 4 adds 300 hp and 15 BP.
		Assert.True(EngineLoop.Click("wheels/items/item4"));
		Assert.Equal("27(+15)", view.bpLabel.text);
		// Slider values are hp divided by 4500: yellow holds what the chosen and equipped parts
		// share, 1050 = 1000 + 50, blue reaches 1350 for the gain, and red, which marks a loss,
		// stays 0.
		Assert.Equal(1050f / 4500, view.slider_yellow[0].value, 4);
		Assert.Equal(1350f / 4500, view.slider_blue[0].value, 4);
		Assert.Equal(0f, view.slider_red[0].value);

		Assert.True(EngineLoop.Click("GarageWin/view/buyBt"));
		Assert.True(EngineLoop.Click("wheels/items/item1"));
		// After buying, tyre 4 is equipped at 27 + 15 = 42 BP, so viewing tyre 1 again shows -15,
		// and its missing 300 hp now appear in red.
		Assert.Equal("42(-15)", view.bpLabel.text);
		Assert.Equal(1050f / 4500, view.slider_yellow[0].value, 4);
		Assert.Equal(1350f / 4500, view.slider_red[0].value, 4);
		Assert.Equal(0f, view.slider_blue[0].value);

		// No ornament, with ornament 1 equipped, takes its 50 hp off.
		Assert.True(EngineLoop.Click("GarageWin/view/smallBt3"));
		Singleton<UIScene>.Instance.ChangeOrnament(0);
		Win<GarageWin_final>(WindowName.GarageWin).ShowSlides();
		// Yellow drops to 1300 = 1350 - 50, while red still marks the equipped total of 1350.
		Assert.Equal(1300f / 4500, view.slider_yellow[0].value, 4);
		Assert.Equal(1350f / 4500, view.slider_red[0].value, 4);
	}
}
