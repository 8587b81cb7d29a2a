using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void NewRecordIsCreatedAndReadBackFromTheSaveFile()
	{
		TestWorld.Boot();
		PlayerData made = Singleton<GameDataManager>.Instance.playerData;
		Assert.Equal(2000, made.coin);

		string path = Path.Combine(TestWorld.DataPath, "abf2e34b");
		PlayerData read = (PlayerData)DataHelper_final.Load(path);
		Assert.Equal(2000, read.coin);
		Assert.True(read.hasBoughtCar[0]);
		Assert.True(read.hasBoughtWheel[1]);
	}
}
