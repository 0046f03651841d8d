using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LocalStorageTests
{
	// A second start of the game on the same device: the engine and PlayerData begin again, the database is opened anew.
	static void Restart()
	{
		EngineHost.Reset();
		Activator.CreateInstance(typeof(PlayerData), true);
		typeof(TheChurchSqlite).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void LocalStorage_OptionsVersionsAndPrefsSurviveARestart_AndTheDeleteToolsClearThem()
	{
		TestWorld.Fresh();
		Restart();
		TheChurchSqlite db = TheChurchSqlite.getInstance();
		Assert.True(File.Exists(Path.Combine(TestWorld.DataPath, "TheChurch.db")));
		Assert.Equal("1", db.queryOption(OptionType.Music));
		Assert.Equal(0, db.queryLocalVersion());
		db.test();
		((SqliteHelper)db).test();
		db.updateLocalVersion(206);
		db.updateDownloadDataVersion("Church", 3);
		db.updateDownloadDataVersion("Church", 4);
		db.updateSceneAssetBundle("patches/Church.assetBundle", 3);
		db.updateSceneAssetBundle("patches/Church.assetBundle", 4);
		PlayerData player = PlayerData.s_PlayerData;
		player.Name = "Ruth";
		player.Spirit = 1500;
		player.AddItem("1001", 2);
		player.AddItem("1001", 1);
		player.AddItem("1005", 1);
		player.PrayerList = new List<string> { "7", "9" };
		player.Music = false;
		LocalHostDB.saveJson("{\"name\":\"Ruth\"}");

		Restart();
		db = TheChurchSqlite.getInstance();
		Assert.Equal("0", db.queryOption(OptionType.Music));
		Assert.Equal("CN", db.queryOption(OptionType.Lang));
		Assert.Equal("1", db.queryOption(OptionType.Sound));
		Assert.Equal(206, db.queryLocalVersion());
		Assert.Equal(4, db.queryDownloadDataVersion("Church"));
		Assert.Equal(0, db.queryDownloadDataVersion("Space"));
		Assert.Equal(4, db.querySceneAssetBundleBuildNum("Church"));
		player = PlayerData.s_PlayerData;
		Assert.Equal("Ruth", player.Name);
		Assert.Equal(1500, (int)player.Spirit);
		Assert.Equal(new Dictionary<string, int> { { "1001", 3 }, { "1005", 1 } }, player.ItemList);
		Assert.Equal(new List<string> { "7", "9" }, player.PrayerList);
		Assert.False(player.Music);
		LocalHostDB.enableLog = true;
		Assert.Contains("{\"name\":\"Ruth\"}", Printed(LocalHostDB.load));
		Assert.Contains("null", Printed(() => LocalHostDB.load("nothing")));
		LocalHostDB.enableLog = false;

		// The developers' tools on the login screen: K forgets the items, a button sets the total spirit, the delete button
		// forgets every saved value.
		Church.Start();
		EngineHost.PressKey(KeyCode.K);
		EngineHost.Step();
		Restart();
		Assert.Empty(PlayerData.s_PlayerData.ItemList);
		Assert.Equal(1500, (int)PlayerData.s_PlayerData.Spirit);
		Church.Start();
		Church.Tap("BtnSetSpirit");
		Assert.Equal(500000, (int)PlayerData.s_PlayerData.TotalSpirit);
		Church.Tap("BtnDeleteData");
		Restart();
		Assert.Equal(string.Empty, PlayerData.s_PlayerData.Name);
		Assert.Equal(0, (int)PlayerData.s_PlayerData.Spirit);
		Assert.True(PlayerData.s_PlayerData.Music);
		Assert.Equal("0", TheChurchSqlite.getInstance().queryOption(OptionType.Music));
		// The next test's game opens its own database.
		Restart();
	}
}
