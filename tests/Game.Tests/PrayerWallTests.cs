using System.Linq;
using UnityEngine;
using Xunit;

public class PrayerWallTests
{
	static string[] Names(UIPrayList wall, string label)
	{
		return Enumerable.Range(0, wall.m_prayGrid.transform.childCount).Select(i => wall.m_prayGrid.transform.GetChild(i).Find(label).GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void PrayerWall_PagesCareOnceAndMailTheAuthor()
	{
		Church.Enter("Abel");
		string bob = Church.Other("Bob");
		for (int i = 1; i <= 7; i++)
			TestWorld.Send<Pray>(HttpRequestInfoTYPE.Pray, new PPray { token = bob, content = "Prayer " + i, language = "en" });

		Player_Move.OpenUI = true;
		Player_Move.UIName = "PrayList";
		EngineHost.Step(3);
		UIPrayList wall = Church.Get<UIPrayList>("AnchorCenter/UIPrayList(Clone)");
		UILabel page = wall.transform.Find("Page").GetComponent<UILabel>();
		Assert.Equal(new[] { "Prayer 7", "Prayer 6", "Prayer 5", "Prayer 4", "Prayer 3" }, Names(wall, "LabelContent"));
		Church.Tap("UIPrayList(Clone)/BtnNext");
		EngineHost.Step(2);
		Assert.Equal("2", page.text);
		Assert.Equal(new[] { "Prayer 2", "Prayer 1" }, Names(wall, "LabelContent"));
		Church.Tap("UIPrayList(Clone)/BtnNext");
		EngineHost.Step(2);
		Assert.Equal(Localization.Get("210092"), Church.Message);
		Assert.Equal("2", page.text);
		Church.Tap("UIPrayList(Clone)/BtnBack");
		EngineHost.Step(2);
		Assert.Equal("1", page.text);
		Assert.Equal("Prayer 7", Names(wall, "LabelContent")[0]);

		UICamera.Notify(GameObject.Find("UIPrayList(Clone)/Grid/0"), "OnClick", null);
		EngineHost.Step();
		UIPrayLook look = Church.Get<UIPrayLook>("AnchorCenter/UIPrayLook(Clone)");
		Assert.Equal(new[] { "Bob", "Prayer 7" }, new[] { look.nickName.text, look.Content.text });
		Church.Tap("UIPrayLook(Clone)/BtnCare");
		// A second tap before the reply gives nothing more.
		Church.Tap("UIPrayLook(Clone)/BtnCare");
		EngineHost.Step(2);
		GameServer.Prayer seventh = TestWorld.Server.Prayers.Single(p => p.Content == "Prayer 7");
		Assert.Equal(1, seventh.CareTimes);
		Assert.Equal("1", Names(wall, "LabelTimes")[0]);
		Assert.Equal("19", Church.Get<UILabel>("GetItemCount").text);
		EngineHost.StepSeconds(0.5f);
		Assert.Null(GameObject.Find("AnchorCenter/UIPrayLook(Clone)"));

		UICamera.Notify(GameObject.Find("UIPrayList(Clone)/Grid/0"), "OnClick", null);
		EngineHost.Step();
		look = Church.Get<UIPrayLook>("AnchorCenter/UIPrayLook(Clone)");
		Church.Tap("UIPrayLook(Clone)/BtnCare");
		EngineHost.Step(2);
		Assert.Equal(Localization.Get("202019"), Church.Message);
		Assert.Equal(1, seventh.CareTimes);
		Assert.Equal("19", Church.Get<UILabel>("GetItemCount").text);

		Church.Tap("UIPrayLook(Clone)");
		EngineHost.Step(2);
		UIMailControl mail = Church.Get<UIMailControl>("AnchorCenter/UIMail(Clone)");
		Assert.True(mail.m_UIMailSendControl.gameObject.activeSelf);
		Assert.Equal("Bob", mail.m_UIMailSendControl.Name_Input.value);

		Church.Tap("UIPrayLook(Clone)/BtnClose");
		Church.Tap("UIPrayList(Clone)/BtnClose");
		EngineHost.Step();
		Assert.True(look == null && wall == null);
	}
}
