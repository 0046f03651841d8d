using UnityEngine;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void FirstLoginLanguageButton_SetsTheLanguageTheChurchAsksTheServerFor()
	{
		Church.Boot();
		TestWorld.Server.Marquee["tw"] = "歡迎來到教會";
		GameObject panel = GameObject.Find("FirstLogin");
		Assert.NotNull(panel);

		Church.Tap("BtnTw");
		Assert.Equal("繁體中文", panel.GetComponent<UIFirstLogin>().m_langlist.value);
		Church.Play("Eve");

		Assert.Equal("歡迎來到教會", GameObject.Find("Label_AD").GetComponent<UILabel>().text);
	}
}
