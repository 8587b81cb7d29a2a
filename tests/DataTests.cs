/*
 * Checks the data layer without driving any windows: a new record saved and reloaded through
 * TestWorld.Boot, the CSV tables' row counts and column mapping, the running totals
 * PlayerLevelData.LoadData builds, number parsing under another culture, quoted-cell splitting and
 * the BP sum. Tests that read tables first set the current directory to TestWorld.Root, because
 * the paths they pass, such as "Assets/csv/playerlevel.csv", are relative.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void NewRecordAndItsPurchasesSurviveARestart()
	{
		TestWorld.Boot();
		GameDataManager manager = Singleton<GameDataManager>.Instance;
		Assert.Equal(2000, manager.playerData.coin);
		Assert.True(manager.playerData.hasBoughtCar[0]);
		manager.playerData.BoughtTyre(3);
		// Spending goes through the CoinNum property, so the reload below expects 2000 - 500 =
		// 1500 coins and both wheel 1 and the wheel 3 bought here.
		manager.CoinNum -= 500;

		string saved = TestWorld.DataPath;
		// Booting again from the first run's DataPath makes the asserts read what was stored, not
		// the objects still held from the first boot.
		TestWorld.Boot(saved);
		PlayerData loaded = Singleton<GameDataManager>.Instance.playerData;
		Assert.Equal(1500, loaded.coin);
		Assert.True(loaded.hasBoughtWheel[1]);
		Assert.True(loaded.hasBoughtWheel[3]);
	}

	[Fact]
	public void EveryTableLoadsWithEachColumnAField()
	{
		Directory.SetCurrentDirectory(TestWorld.Root);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the asserts after the finally can look for the loader's
		// "no such field" and "csv not exists" messages; the writer is restored first, so a
		// failing count still leaves the console as it was.
		Console.SetOut(log);
		try
		{
			CSVData data = new CSVData();
			Assert.Equal(8, data.carItemData.Length);
			Assert.Equal(25, data.playerLevelData.Length);
			Assert.Equal(50, data.levelData.Length);
			Assert.Equal(10, data.chapterData.Length);
			Assert.Equal(21, data.achievementData.Length);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("no such field", log.ToString());
		Assert.DoesNotContain("csv not exists", log.ToString());
	}

	[Fact]
	public void PlayerLevelsKeepRunningTotals()
	{
		Directory.SetCurrentDirectory(TestWorld.Root);
		PlayerLevelData[] raw = (PlayerLevelData[])CSVReader.GetObects(typeof(PlayerLevelData), "Assets/csv/playerlevel.csv");
		PlayerLevelData[] levels = PlayerLevelData.LoadData();
		// levels[2] must hold the sum of raw rows 0 to 2; each row's v goes into typeValue at
		// index tpye - 1, so a row of type 1 feeds slot 0 of eight.
		Assert.Equal(raw[0].bp + raw[1].bp + raw[2].bp, levels[2].bp);
		float[] expected = new float[8];
		for (int i = 0; i < 3; i++)
			expected[raw[i].tpye - 1] += raw[i].v;
		Assert.Equal(expected, levels[2].typeValue);
	}

	[Fact]
	public void DecimalsReadTheSameUnderACommaLocale()
	{
		Directory.SetCurrentDirectory(TestWorld.Root);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so a culture-following parse would misread "0.5";
		// the test expects the same values as under the invariant culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PlayerLevelData[] raw = (PlayerLevelData[])CSVReader.GetObects(typeof(PlayerLevelData), "Assets/csv/playerlevel.csv");
			Assert.Equal(-0.5f, raw[2].v);
			Assert.Equal(new[] { 0.5f, 1.25f }, CSVReader.StringToFloats("0.5,1.25"));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void QuotedCellsKeepTheirCommasAndQuotes()
	{
		// A doubled quote inside quotes reads as one quote, a comma inside quotes stays in its
		// cell, and a trailing comma yields a last empty cell.
		Assert.Equal(new[] { "1", "a,b", "say \"hi\"", "" }, CSVReader.AddNewDataLine("1,\"a,b\",\"say \"\"hi\"\"\","));
	}

	[Fact]
	public void BPAddsCarLevelTyreRocketAndOrnament()
	{
		TestWorld.Boot();
		GameDataManager manager = Singleton<GameDataManager>.Instance;
		CSVData data = CSVData.instance;
		// The sum takes one row each from the car, player-level, tyre and rocket tables; an
		// ornament argument of 0 adds nothing, while 5 adds decor row 4.
		int withoutOrnament = data.carItemData[2].bp + data.playerLevelData[0].bp + data.tyreData[2].bp + data.rocketData[0].bp;
		Assert.Equal(withoutOrnament, manager.GetBPValue(2, 3, 1, 0));
		Assert.Equal(withoutOrnament + data.decorData[4].bp, manager.GetBPValue(2, 3, 1, 5));
	}
}
