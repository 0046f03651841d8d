using System;
using UnityEngine;
using Xunit;

public class EnterChurchTests
{
	[Fact]
	public void EnterChurch_NewDayResetsRewardsSyncsCharacterShowsHudAndOpensPanels()
	{
		Church.Enter("Abel");
		PlayerData player = PlayerData.s_PlayerData;
		player.FirstTime = DateTime.Now.AddDays(-1).ToString("d");
		player.GetrewardCount = 3;
		player.Spirit = 40;
		player.TotalSpirit = 750;
		player.Medal = 2;
		player.PrayerCount = 4;

		// The next day the game starts again with the stored account and goes straight to the church.
		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(5);

		Assert.Equal("20", Church.Get<UILabel>("GetItemCount").text);
		RoleHeadControl head = UnityEngine.Object.FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
		Assert.Equal("Avatar-Green Sheep", head.m_PlayerHead.spriteName);
		Assert.Equal("750", head.NowSpiritText.text);
		Assert.Equal("50%", head.m_SpiritLabel.text);
		Assert.Equal("2", head.m_BadgeLabel.text);
		Assert.Equal("Gem_LV2", head.m_Badge.spriteName);
		GameServer.Account stored = TestWorld.Server.FindNickname("Abel");
		Assert.Equal(new[] { 40, 750, 2, 4, 1 }, new[] { stored.Spirit, stored.TotalSpirit, stored.Medal, stored.Prayer, stored.UseModel });

		Church.Tap("BtnMails");
		Assert.NotNull(GameObject.Find("AnchorCenter/UIMail(Clone)"));
		Player_Move.OpenUI = true;
		Player_Move.UIName = "Pray";
		EngineHost.Step();
		Assert.NotNull(GameObject.Find("AnchorCenter/UIPray(Clone)"));
		Assert.False(Player_Move.OpenUI);
	}

	[Fact]
	public void BlockedPlayer_MailChatAndPrayShowTheirMessageAndOpenNothing()
	{
		Church.Enter("Abel");
		PlayerData.s_PlayerData.canSendMail = false;
		PlayerData.s_PlayerData.canSpeak = false;
		PlayerData.s_PlayerData.canPray = false;

		Church.Tap("BtnMails");
		Assert.Equal(Localization.Get("210105"), Church.Message);
		Church.Tap("BtnChat");
		Assert.Equal(Localization.Get("210106"), Church.Message);
		Player_Move.OpenUI = true;
		Player_Move.UIName = "Pray";
		EngineHost.Step();
		Assert.Equal(Localization.Get("210107"), Church.Message);
		foreach (string panel in new[] { "UIMail(Clone)", "UIChatRoom(Clone)", "UIPray(Clone)" })
			Assert.Null(GameObject.Find("AnchorCenter/" + panel));
	}
}
