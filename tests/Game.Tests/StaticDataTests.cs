using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Project.Script.Util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StaticDataTests
	{
		// The tables load once per process (each map, and StaticDataManage's own flag), and DownloadManager keeps the
		// bundles it downloaded; a test starts as a new process does.
		static void ForgetTables()
		{
			typeof(StaticDataManage).GetField("IsInitAllStaticData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			typeof(DownloadManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			ChurchSettingStaticData.s_ChurchSettingMap.Clear();
			DropTableStaticData.s_DropTableMap.Clear();
			ExperienceTableStaticData.s_ExperienceTableMap.Clear();
			FilterTableStaticData.s_FilterWordList.Clear();
			NameFilterTableStaticData.s_NameFilterWordList.Clear();
			PastorTableStaticData.s_PastorTableMap.Clear();
			ItemTableStaticData.s_ItemTableMap.Clear();
			StoreTableStaticData.s_StoreTableMap.Clear();
			QuestSettingTableStaticData.s_QuestSettingTableMap.Clear();
			BibleTableStaticData.s_BibleTableMap.Clear();
			ChangeModelTableStaticData.s_ChangeModelTableMap.Clear();
			LoadSenceTableStaticData.s_LoadSenceTableMap.Clear();
			VersionStaticData.s_VersionTableMap = null;
		}

		[Fact]
		public void StaticDataManage_FillsEveryTable_AndAnotherServerVersionAsksForTheUpdate()
		{
			TestWorld.Fresh();
			ForgetTables();
			// The boot downloads the bundles, then Login's StaticDataManage reads every table and text from the StaticData
			// bundle, which the server makes of the game's tables and its own patches/Version.txt.
			Church.Start();

			Assert.Equal(4, ChurchSettingStaticData.s_ChurchSettingMap.Count);
			Assert.Equal(3, DropTableStaticData.s_DropTableMap.Count);
			Assert.Equal(10, ExperienceTableStaticData.s_ExperienceTableMap.Count);
			Assert.True(FilterTableStaticData.IsFilterWord("what a SCAM"));
			Assert.True(NameFilterTableStaticData.IsFilterWord("TheAdmin"));
			Assert.Equal(200, PastorTableStaticData.s_PastorTableMap.Count);
			Assert.Equal(1.5f, ItemTableStaticData.s_ItemTableMap[1009].SpiritAmount);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, StoreTableStaticData.s_StoreTableMap.Values.Select(s => s.StoreType).Distinct().OrderBy(t => t));
			Assert.Equal(500, StoreTableStaticData.s_StoreTableMap[2009].NeedItemcount);
			Assert.Equal(4, QuestSettingTableStaticData.s_QuestSettingTableMap.Count);
			Assert.Equal(2000, ChangeModelTableStaticData.s_ChangeModelTableMap[3].Price);
			foreach (LoadSceneTool.SceneList scene in Enum.GetValues(typeof(LoadSceneTool.SceneList)))
			{
				Assert.Equal(0, LoadSenceTableStaticData.s_LoadSenceTableMap[scene.ToString()]);
			}
			foreach (BibleTableStaticData verse in BibleTableStaticData.s_BibleTableMap.Values)
			{
				Assert.StartsWith(Localization.Get(verse.VolumeNameID.ToString()) + " " + verse.Chapter + ":", LocalizationBible.Get(verse.ContentID.ToString()));
			}
			Assert.StartsWith("Teaching 404: ", LocalizationBible.Get("103404"));
			Assert.Equal("Pastor John Lee", Localization.Get(PastorTableStaticData.s_PastorTableMap[106001].NameID.ToString()));
			Assert.Equal("2.0.6", VersionStaticData.s_VersionTableMap.Trim());
			Assert.Equal("2.0.6", GameObject.Find("Version").GetComponent<UILabel>().text);
			Assert.Null(Church.Message);

			// A server started with a newer patches/Version.txt than the game's: the version comes to the table from its
			// bundle (the game's own Resources say 2.0.6), and the game asks for the update.
			string patches = TestWorld.Server.PatchesFolder;
			TestWorld.Server.PatchesFolder = Path.Combine(TestWorld.DataPath, "server");
			Directory.CreateDirectory(TestWorld.Server.PatchesFolder);
			File.WriteAllText(Path.Combine(TestWorld.Server.PatchesFolder, "Version.txt"), "2.0.7\n");
			TestWorld.Server.Stop();
			TestWorld.Server.Start();
			try
			{
				ForgetTables();
				Church.Restart();

				Assert.Equal("2.0.7", VersionStaticData.s_VersionTableMap.Trim());
				Assert.Equal("A new version is available. Please update the game.", Church.Message);
				UIMsgControl box = UIMsgControl.s_UIMsgControl;
				Assert.False(box.m_BtnYes.activeSelf);
				UICamera.Notify(box.m_BtnOK, "OnClick", null);
				Assert.Equal(new[] { HttpConfig.apiURL + "system/store_location_android.php" }, EngineHost.OpenedUrls);
				Assert.True(EngineHost.QuitRequested);
				Assert.Null(Church.Message);
			}
			finally
			{
				TestWorld.Server.PatchesFolder = patches;
				TestWorld.Server.Stop();
				TestWorld.Server.Start();
			}
		}

		// The tables' numbers read alike on a device whose culture writes "1,5"; an empty cell (a store item with no
		// drop) leaves the field as the row class sets it.
		[Fact]
		public void DataTable_ReadsNumbersInAnyCulture_AndSkipsEmptyCells()
		{
			CultureInfo before = CultureInfo.CurrentCulture;
			CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			comma.NumberFormat.NumberGroupSeparator = ".";
			CultureInfo.CurrentCulture = comma;
			try
			{
				StoreTableStaticData[] rows = new DataTable("ItemID\tDropID\tBuyPrice\n2007\t\t2.99\n").CreateDataObjectByTable<StoreTableStaticData>();

				Assert.Equal(2.99f, rows[0].BuyPrice);
				Assert.Equal(0, rows[0].DropID);
			}
			finally
			{
				CultureInfo.CurrentCulture = before;
			}
		}
	}
}
