using System.Linq;
using UnityEngine;
using Xunit;

public class FriendsTests
{
	[Fact]
	public void Friends_AddShowProfileStatsPrayersCareEditDelete()
	{
		Church.Enter("Abel");
		string bob = Church.Other("Bob");
		TestWorld.Send<SavePersonalInfo>(HttpRequestInfoTYPE.SavePersonalInfo, new PSavePersonalInfo { token = bob, church_name = "Grace", group_name = "Choir", self_introduction = "I sing" });
		TestWorld.Send<SetCharacter>(HttpRequestInfoTYPE.SetCharacter, new PSetCharacter { token = bob, spirit = 30, total_spirit = 600, medal = 3, prayer = 2, use_model = 2 });
		TestWorld.Send<Pray>(HttpRequestInfoTYPE.Pray, new PPray { token = bob, content = "Bless our choir", language = "en" });

		Church.Tap("Btnfriend");
		EngineHost.Step();
		UIFriendControl friends = Church.Get<UIFriendControl>("AnchorCenter/UIFriend(Clone)");
		Assert.True(friends.m_TipLabel.gameObject.activeSelf);
		Assert.True(friends.NoFriendLabel.gameObject.activeSelf && !friends.FriendInfos.activeSelf);
		Church.Tap("UIFriend(Clone)/BtnAddFriend");
		friends.m_InputFriendName.value = "Nobody";
		Church.Tap("AddFriend/BtnOK");
		EngineHost.Step(2);
		Assert.Equal(Localization.Get("210119"), Church.Message);
		Church.Tap("UIFriend(Clone)/BtnAddFriend");
		friends.m_InputFriendName.value = "Bob";
		Church.Tap("AddFriend/BtnOK");
		EngineHost.Step(8);
		Assert.Equal("Bob", TestWorld.Server.FindNickname("Abel").Friends.Single().Nickname);
		Assert.Equal("1", friends.m_NowCount.text);
		Assert.Equal("Bob", friends.m_FriendClickList.Single().m_FriendName.text);
		Assert.Equal(new[] { "Grace", "Choir", "I sing", "30", "600", "2", Localization.Get("201066") },
			new[] { friends.m_FriendunionLabel, friends.m_FriendteamLabel, friends.m_FriendinfoLabel, friends.m_FriendSpirit, friends.m_FriendTotalSpiit, friends.m_FriendPrayCount, friends.m_BadgeLv }.Select(l => l.text));
		Assert.Equal("Avatar-Purple Sheep", friends.m_FriendUseModel.spriteName);
		FriendPrayListClick prayer = friends.m_PrayGrid.GetComponentInChildren<FriendPrayListClick>();
		Assert.Equal("Bless our choir", prayer.m_FriendContent.text);

		Church.Tap("FriendPrayTitle");
		UICamera.Notify(prayer.m_BtnCare, "OnClick", null);
		// A second tap before the reply gives no second reward.
		UICamera.Notify(prayer.m_BtnCare, "OnClick", null);
		EngineHost.Step(2);
		Assert.Equal(1, TestWorld.Server.Prayers.Single().CareTimes);
		Assert.Equal("19", Church.Get<UILabel>("GetItemCount").text);
		UICamera.Notify(prayer.m_BtnCare, "OnClick", null);
		Assert.Equal(Localization.Get("202019"), Church.Message);
		EngineHost.Step(2);
		Assert.Equal(1, TestWorld.Server.Prayers.Single().CareTimes);

		Church.Tap("SelfTitle");
		Assert.False(friends.m_FriendClickList.Single().GetComponent<UIToggle>().value);
		Church.Tap("Self/BtnEditinfo");
		Church.Get<UIInput>("EditInfo/Church").value = "Hope";
		Church.Get<UIInput>("EditInfo/Team").value = "Youth";
		Church.Get<UIInput>("EditInfo/Info").value = "I pray";
		Church.Tap("EditInfo/BtnOK");
		EngineHost.Step(2);
		Assert.Equal(Localization.Get("210131"), Church.Message);
		GameServer.Account abel = TestWorld.Server.FindNickname("Abel");
		Assert.Equal(new[] { "Hope", "Youth", "I pray" }, new[] { abel.ChurchName, abel.GroupName, abel.SelfIntroduction });
		Assert.Equal("I pray", friends.m_SelfinfoLabel.text);

		// Reopened, the friend's-info tab shows the first friend's profile.
		Church.Tap("UIFriend(Clone)/BtnClose");
		EngineHost.Step();
		Church.Tap("Btnfriend");
		EngineHost.Step(8);
		friends = Church.Get<UIFriendControl>("AnchorCenter/UIFriend(Clone)");
		Assert.Equal("Grace", friends.m_FriendunionLabel.text);

		Church.Tap("FriendInfos/BtnDelete");
		UICamera.Notify(UIMsgControl.s_UIMsgControl.m_BtnYes, "OnClick", null);
		EngineHost.Step(3);
		Assert.Equal(Localization.Get("210132"), Church.Message);
		Assert.Empty(abel.Friends);
		Assert.Equal("0", friends.m_NowCount.text);
		Assert.Equal(0, friends.m_UIGrid.transform.childCount);
	}

	[Fact]
	public void AddFriendRefused_SelfAndAFriendAlreadyListed()
	{
		Church.Enter("Abel");
		Church.Other("Bob");
		Church.Tap("Btnfriend");
		EngineHost.Step();
		UIFriendControl friends = Church.Get<UIFriendControl>("AnchorCenter/UIFriend(Clone)");

		foreach (string name in new[] { "Abel", "Bob", "Bob" })
		{
			Church.Tap("UIFriend(Clone)/BtnAddFriend");
			friends.m_InputFriendName.value = name;
			Church.Tap("AddFriend/BtnOK");
			EngineHost.Step(4);
		}
		Assert.Equal(Localization.Get("210144"), Church.Message);
		Assert.Equal(new[] { "Bob" }, TestWorld.Server.FindNickname("Abel").Friends.Select(f => f.Nickname));
		Assert.Single(friends.m_FriendClickList);
	}
}
