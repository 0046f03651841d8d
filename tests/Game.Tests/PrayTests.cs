using System.Linq;
using UnityEngine;
using Xunit;

public class PrayTests
{
	// Walking up to the prayer spot opens the prayer window.
	static UIPray Open()
	{
		Player_Move.OpenUI = true;
		Player_Move.UIName = "Pray";
		EngineHost.Step(3);
		return Church.Get<UIPray>("AnchorCenter/UIPray(Clone)");
	}

	[Fact]
	public void Pray_DefaultPrayerCostsSpiritIsStoredRewardsAndCoolsDown()
	{
		Church.Enter("Abel");
		PlayerData.s_PlayerData.Spirit = 25;
		UIPray pray = Open();
		Assert.Equal("10", pray.m_ShowNeedCost.text);
		Church.Tap("Test003");
		string text = pray.m_Inputpray.value;
		Assert.Equal(Localization.Get(GameObject.Find("Test003/Label_DefaultPray").GetComponent<UILocalize>().key), text);
		Assert.Contains("Lord", text);

		Church.Tap("BtnSend");
		EngineHost.Step(2);
		Assert.Null(GameObject.Find("AnchorCenter/UIPray(Clone)"));
		GameServer.Prayer stored = Assert.Single(TestWorld.Server.Prayers);
		Assert.Equal(new[] { "Abel", text, "en" }, new[] { stored.Author.Nickname, stored.Content, stored.Language });
		Assert.Equal(15, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal(1, (int)PlayerData.s_PlayerData.PrayerCount);
		Assert.Equal("19", Church.Get<UILabel>("GetItemCount").text);
		Assert.NotEmpty(PlayerData.s_PlayerData.ItemList);

		pray = Open();
		pray.m_Inputpray.value = "Lord, keep my friends safe";
		Church.Tap("BtnSend");
		Assert.Equal(Localization.Get("210084"), Church.Message);
		EngineHost.StepSeconds(60);
		Church.Tap("BtnSend");
		EngineHost.Step(2);
		Assert.Equal("Lord, keep my friends safe", TestWorld.Server.Prayers.Last().Content);
		Assert.Equal(5, (int)PlayerData.s_PlayerData.Spirit);
	}

	[Fact]
	public void PrayerRefused_TooLittleSpiritEmptyOrFiltered_CostsAndStoresNothing()
	{
		Church.Enter("Abel");
		PlayerData.s_PlayerData.Spirit = 9;
		UIPray pray = Open();
		pray.m_Inputpray.value = "Lord, hear us";
		Church.Tap("BtnSend");
		Assert.Equal(Localization.Get("210088"), Church.Message);
		PlayerData.s_PlayerData.Spirit = 50;
		pray.m_Inputpray.value = "  ";
		Church.Tap("BtnSend");
		Assert.Equal(Localization.Get("210075"), Church.Message);
		pray.m_Inputpray.value = "You idiot";
		Church.Tap("BtnSend");
		Assert.Equal(Localization.Get("210072"), Church.Message);
		EngineHost.Step(2);
		Assert.Empty(TestWorld.Server.Prayers);
		Assert.Equal(50, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal("20", Church.Get<UILabel>("GetItemCount").text);
		Assert.NotNull(GameObject.Find("AnchorCenter/UIPray(Clone)"));
	}
}
