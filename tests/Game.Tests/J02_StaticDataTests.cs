using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Assets.Project.Script.Util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class J02_StaticDataTests
	{
		// The tables load once per process (each map, and StaticDataManage's own flag); a test starts as a new process does.
		static void ForgetTables()
		{
			typeof(StaticDataManage).GetField("IsInitAllStaticData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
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
		public void J02_StaticDataManage_FillsEveryTable_AndAnotherServerVersionAsksForTheUpdate()
		{
			TestWorld.Fresh();
			ForgetTables();
			// The boot downloads the bundles, then Login's StaticDataManage reads the StaticData bundle, which the engine
			// stand-in can't open, so the tables come from Resources/Txt.
			Church.Start();
			UIMsgControl box = UIMsgControl.s_UIMsgControl;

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
			Assert.False(box.m_MsgBox.activeSelf);

			// What the bundle's Version.txt would give when the server has a newer version than the game.
			GameObject.Find("StaticData").GetComponent<StaticDataManage>().SetVersionNum("2.0.7\n");

			Assert.True(box.m_MsgBox.activeSelf);
			Assert.Equal("A new version is available. Please update the game.", box.m_MsgLabel.text);
			Assert.False(box.m_BtnYes.activeSelf);
			UICamera.Notify(box.m_BtnOK, "OnClick", null);
			Assert.Equal(new[] { HttpConfig.apiURL + "system/store_location_android.php" }, EngineHost.OpenedUrls);
			Assert.True(EngineHost.QuitRequested);
			Assert.False(box.m_MsgBox.activeSelf);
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
