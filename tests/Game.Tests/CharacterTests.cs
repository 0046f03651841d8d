using UnityEngine;
using Xunit;

public class CharacterTests
{
	static RoleControl s_Role;

	static GameObject Find(string path)
	{
		return s_Role.transform.Find(path).gameObject;
	}

	[Fact]
	public void CharacterPanelShowsStats_AnOutfitChangeTakesItsSpiritAndTheNextEntryStoresTheModel()
	{
		Church.Enter("Joseph");
		PlayerData player = PlayerData.s_PlayerData;
		player.Spirit = 800;
		player.TotalSpirit = 1200;
		player.PrayerCount = 7;

		Church.Tap("HeadIcon");
		EngineHost.Step();
		RoleControl role = s_Role = GameObject.Find("AnchorCenter/UIRole(Clone)").GetComponent<RoleControl>();
		Assert.Equal(new[] { "1", "Joseph", "800", "1200", "7" }, new[] { role.m_PCLevel.text, role.m_PCName.text, role.m_Info02PCNowSpirit.text, role.m_Info02PCTotalSpirit.text, role.m_PrayerCount.text });
		Assert.True(Find("Models/1").activeSelf && !Find("Models/3").activeSelf);
		Assert.Equal("1", role.BadgePeople[0].text);

		// The rank tab shows the level, and no outfit to pick; the outfit page (its tab marked): the next change costs 500
		// (ChangeModelTable); the player picks the red sheep and pays.
		Church.Tap("Model3");
		Assert.True(Find("Models/1").activeSelf && !Find("Models/3").activeSelf);
		Church.Tap("BtnBadge");
		Assert.Equal("1", role.m_BadgePCLevel.text);
		Church.Tap("BtnOutfit");
		Assert.Equal((Color)new Color32(255, 85, 0, 255), Find("BtnOutfit/Title").GetComponent<UILabel>().color);
		Assert.Equal("500", role.m_PriceLabel.text);
		Assert.Equal(Localization.Get("201064"), role.m_BadgeName.text);
		Assert.True(Find("ChangeModelUI/Model1/Checkmark").activeSelf);
		Church.Tap("Model3");
		Assert.Equal(Localization.Get("207006"), role.m_ModelInfo.text);
		Assert.True(Find("Models/3").activeSelf && !Find("Models/1").activeSelf);
		Assert.True(Find("ChangeModelUI/Model3/Checkmark").activeSelf && !Find("ChangeModelUI/Model1/Checkmark").activeSelf);
		Church.Tap("BtnChangeModel");
		Assert.Equal(new[] { 300, 3, 2 }, new[] { (int)player.Spirit, (int)player.UseModel, (int)player.ChangeModelCount });
		Assert.Equal(Localization.Get("210113"), Church.Message);
		EngineHost.Step();
		Assert.True(role == null);
		Assert.Equal("Sheep_Red(Clone)", GameObject.Find("Player").transform.GetChild(0).name);
		Assert.Equal("Avatar-Red Sheep", GameObject.Find("HeadIcon").GetComponent<UISprite>().spriteName);

		// The church sends the character to the server as it opens: the next start stores the new outfit.
		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(5);
		GameServer.Account stored = TestWorld.Server.FindNickname("Joseph");
		Assert.Equal(new[] { 3, 300, 1200 }, new[] { stored.UseModel, stored.Spirit, stored.TotalSpirit });
	}

	[Fact]
	public void CharacterPanelAtMedal10_BadgeEffectSwitchesTheSheepsEffect_TooLittleSpiritHidesTheChange_DragTurnsTheSheep()
	{
		Church.Enter("Miriam");
		PlayerData.s_PlayerData.Medal = 10;
		PlayerData.s_PlayerData.Spirit = 499;
		GameObject effect = GameObject.Find("Player").transform.GetChild(0).Find("Owen_07").gameObject;

		Church.Tap("HeadIcon");
		EngineHost.Step();
		RoleControl role = s_Role = GameObject.Find("AnchorCenter/UIRole(Clone)").GetComponent<RoleControl>();
		Assert.True(effect.activeSelf);
		Assert.True(role.BadgeEffectButtonOpen.GetComponent<UIToggle>().value);
		Church.Tap("BtnOutfit");
		Assert.False(role.m_ChangeModelBtn.activeSelf);
		Assert.True(role.BadgeEffectButton.activeSelf);
		Church.Tap("BtnEffectClose");
		Assert.False(PlayerData.s_PlayerData.Effectswitch);
		Assert.False(effect.activeSelf);
		Church.Tap("BtnEffectOpen");
		Assert.True(effect.activeSelf);

		UICamera.Notify(Find("Models"), "OnDrag", new Vector2(-4f, 0f));
		Assert.Equal(25f, Find("Models").transform.eulerAngles.y, 3);
		Church.Tap("UIRole(Clone)/BtnClose");
		EngineHost.Step();
		Assert.True(role == null);
	}

	[Fact]
	public void HeadIconFlipsEvery10s_ItsTwoIconsCrossFadeOneWayThenBack()
	{
		Church.Enter("Martha");
		TweenRotation turn = GameObject.Find("RoleHead").GetComponent<TweenRotation>();
		UIWidget avatar = GameObject.Find("HeadIcon").GetComponent<UIWidget>(), badge = GameObject.Find("Badge").GetComponent<UIWidget>();

		// Ten seconds after the church opened the head turns (2 s); a quarter in, the icons cross-fade.
		float entered = Time.time;
		Assert.False(turn.enabled);
		Assert.True(EngineHost.StepUntil(() => turn.enabled, 201));
		Assert.InRange(Time.time - entered, 9.5f, 10f);
		EngineHost.StepSeconds(1.6f);
		Assert.Equal(new[] { 0f, 1f }, new[] { avatar.color.a, badge.color.a });
		EngineHost.StepSeconds(10.5f);
		Assert.Equal(new[] { 1f, 0f }, new[] { avatar.color.a, badge.color.a });
	}
}
