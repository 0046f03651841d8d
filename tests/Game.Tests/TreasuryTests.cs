using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Church;

public class TreasuryTests
{
	// The rows the treasury lists: item id (its icon's name), name label, stock.
	static List<string> Rows()
	{
		List<string> rows = new List<string>();
		Transform list = GameObject.Find("ItemlLsit").transform;
		for (int i = 0; i < list.childCount; i++)
		{
			Transform row = list.GetChild(i);
			rows.Add(row.GetChild(2).name + " " + row.FindChild("NameLabel").GetComponent<UILabel>().text + " " + row.FindChild("Value").GetComponent<UILabel>().text);
		}
		return rows;
	}

	static void Tap(string name)
	{
		Church.Tap(name);
		EngineHost.Step();
	}

	[Fact]
	public void TreasuryListsItemsByType_CountIsPicked_DedicatingGivesSpirit()
	{
		Church.Enter("Giver");
		PlayerData.s_PlayerData.AddItem("1001", 5);
		PlayerData.s_PlayerData.AddItem("1005", 3);
		PlayerData.s_PlayerData.AddItem("1002", 2);
		GameObject treasure = GameObject.Find("OpenTreasuryUI");
		Hit(treasure.transform, treasure.transform.position);
		EngineHost.Step(3);

		UITreasuryGetItem window = Object.FindObjectOfType(typeof(UITreasuryGetItem)) as UITreasuryGetItem;
		Assert.Equal(new[] { "1001 Gold Leaf Cup 5", "1002 Gold Leaf Candlestick 2" }, Rows());
		Assert.False(window.m_ItemTip.gameObject.activeSelf);
		Tap("BtnType2");
		Assert.Equal(new[] { "1005 Olive Oil 3" }, Rows());
		// The chosen tab's title is tinted, the first one's whitened.
		Assert.Equal((Color)new Color32(255, 85, 0, 255), GameObject.Find("BtnType2/Title").GetComponent<UILabel>().color);
		Assert.Equal(Color.white, GameObject.Find("BtnType1/Title").GetComponent<UILabel>().color);
		Tap("BtnType3");
		Assert.Empty(Rows());
		Assert.True(window.m_ItemTip.gameObject.activeSelf);
		Tap("BtnType1");

		// Plus, plus, minus, max, plus (stays at the stock), minus twice: 3 of the 5 gold leaf cups.
		UITreasuryItem row = GameObject.Find("ItemlLsit/0").GetComponent<UITreasuryItem>();
		Tap("ItemlLsit/0/BtnAdd");
		Tap("ItemlLsit/0/BtnAdd");
		Tap("ItemlLsit/0/BtnReduce");
		Assert.Equal("1", row.m_ItemNum.text);
		Tap("ItemlLsit/0/BtnMax");
		Tap("ItemlLsit/0/BtnAdd");
		Assert.Equal("5", row.m_ItemNum.text);
		Tap("ItemlLsit/0/BtnReduce");
		Tap("ItemlLsit/0/BtnReduce");

		// Dedicating them: 3 x 10 spirit, shown as the digits "3" "0" flying to the head icon; the stock goes down,
		// the HUD shows the total, the window closes and the treasure glows.
		int spirit = PlayerData.s_PlayerData.Spirit, total = PlayerData.s_PlayerData.TotalSpirit;
		Church.Tap("ItemlLsit/0/BtnDedicate");
		Assert.Equal(spirit + 30, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal(total + 30, (int)PlayerData.s_PlayerData.TotalSpirit);
		Assert.Equal(2, PlayerData.s_PlayerData.ItemList["1001"]);
		Assert.Equal((total + 30).ToString(), GameObject.Find("NowSpiritText").GetComponent<UILabel>().text);
		EngineHost.Step();
		GameObject digits = GameObject.Find("DedicateItemEffect(Clone)");
		Assert.Equal("3", digits.transform.GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.Equal("0", digits.transform.GetChild(1).GetComponent<UISprite>().spriteName);
		Assert.Null(GameObject.Find("UITreasury(Clone)"));
		Assert.Equal(1, treasure.transform.childCount);
		EngineHost.StepSeconds(4.1f);
		Assert.Equal(GameObject.Find("HeadIcon").transform.position, digits.transform.position);
		EngineHost.StepSeconds(2.1f);
		Assert.Null(GameObject.Find("GetEffectControl(Clone)"));

		// Dedicating the whole stock takes the row away.
		Hit(treasure.transform, treasure.transform.position);
		EngineHost.Step(3);
		Tap("ItemlLsit/1/BtnMax");
		Church.Tap("ItemlLsit/1/BtnDedicate");
		Assert.False(PlayerData.s_PlayerData.ItemList.ContainsKey("1002"));
		Assert.Equal(spirit + 70, (int)PlayerData.s_PlayerData.Spirit);

		// The server has the spirit when the player next enters the church.
		Assert.Equal(0, TestWorld.Server.FindNickname("Giver").Spirit);
		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(3);
		Assert.Equal(spirit + 70, TestWorld.Server.FindNickname("Giver").Spirit);
		Assert.Equal(total + 70, TestWorld.Server.FindNickname("Giver").TotalSpirit);
	}
}
