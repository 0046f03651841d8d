using System.Linq;
using UnityEngine;
using Xunit;
using static Church;

public class BadgeTests
{
	static BadgeControl Open()
	{
		Hit(Tappable("Member"), Tappable("Member").position);
		EngineHost.Step(3);
		return Object.FindObjectOfType(typeof(BadgeControl)) as BadgeControl;
	}

	// Each icon: claimed (lit, still), claimable (glowing) or locked (no background).
	static string States(BadgeControl badges)
	{
		return string.Concat(badges.BadgeIconList.Select(icon => !icon.transform.Find("Bg").gameObject.activeSelf ? "-"
			: icon.transform.Find("Gem light").gameObject.activeSelf ? "*" : "o"));
	}

	static void Player(string name, int medal)
	{
		TestWorld.Server.Accounts[name] = new GameServer.Account { Name = name, Nickname = name, Medal = medal };
	}

	[Fact]
	public void BadgesShowPlayersPerLevel_TheNextBadgeIsClaimedWhenTheSpiritSuffices()
	{
		Church.Enter("Climber");
		PlayerData.s_PlayerData.Spirit = 300;
		PlayerData.s_PlayerData.TotalSpirit = 1600;
		Player("Anna", 2);
		Player("Simeon", 2);
		Player("Lydia", 5);

		// Medal 1 with 1600 spirit: badge 2 (500) may be claimed, not yet 3 (1500), one level at a time.
		BadgeControl badges = Open();
		Assert.Equal("1600", badges.m_Info02PCTotalSpirit.text);
		Assert.Equal("2", badges.m_BadgePCLevel.text);
		Assert.Equal("500", badges.m_BadgeNeedSpirit.text);
		Assert.Equal("o*--------", States(badges));
		Assert.True(badges.m_ReceiveBtn.activeSelf);
		Assert.Equal("1", badges.BadgePeople[0].text);
		Assert.Equal(new Vector3(-196f, 1348f, 0f), badges.BadgeScrollview.GetComponent<SpringPanel>().target);

		// A locked badge shows what it needs; the claimable one brings the claim button back.
		Church.Tap("Badge5");
		Assert.Equal("5000", badges.m_BadgeNeedSpirit.text);
		Assert.False(badges.m_ReceiveBtn.activeSelf);
		Church.Tap("Badge2");
		Assert.True(badges.m_ReceiveBtn.activeSelf);

		// Claiming: medal 2 on the HUD, the name tag and the server (the spirit stays), the level-up message and
		// picture, the panel closes; the counts are asked again.
		Church.Tap("BtnReviceBadge");
		Assert.Equal(2, (int)PlayerData.s_PlayerData.Medal);
		Assert.Equal("You have received a new medal!", Church.Message);
		Assert.Equal("2", GameObject.Find("BadgeLabel").GetComponent<UILabel>().text);
		Assert.Equal("Gem_LV2", GameObject.Find("Badge").GetComponent<UISprite>().spriteName);
		Assert.Equal("Gem_LV2", GameObject.Find("playerName").GetComponentInChildren<UISprite>().spriteName);
		EngineHost.Step(2);
		Assert.Null(Object.FindObjectOfType(typeof(BadgeControl)));
		GameServer.Account me = TestWorld.Server.FindNickname("Climber");
		Assert.Equal(new[] { 2, 300, 1600 }, new[] { me.Medal, me.Spirit, me.TotalSpirit });
		UICamera.Notify(UIMsgControl.s_UIMsgControl.m_BtnOK, "OnClick", null);
		Assert.NotNull(GameObject.Find("AnchorCenter/Level2(Clone)"));
		EngineHost.StepSeconds(1.1f);
		Assert.Null(GameObject.Find("AnchorCenter/Level2(Clone)"));

		// Opened again: the players per level as the server counts them now; badge 3 is claimable.
		badges = Open();
		Assert.Equal(new[] { "0", "3", "0", "0", "1" }, badges.BadgePeople.Take(5).Select(l => l.text));
		Assert.Equal("oo*-------", States(badges));
		Church.Tap("BtnReviceBadge");
		EngineHost.Step(2);
		UICamera.Notify(UIMsgControl.s_UIMsgControl.m_BtnOK, "OnClick", null);

		// Medal 3: badge 4 needs 3000, so nothing can be claimed.
		badges = Open();
		Assert.Equal("ooo-------", States(badges));
		Assert.False(badges.m_ReceiveBtn.activeSelf);
		Assert.Equal("4", badges.m_BadgePCLevel.text);
		Assert.Equal(3, (int)PlayerData.s_PlayerData.Medal);
	}
}
