using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NewsTests
{
	// Another player prays (the one logged in stays so).
	static void Pray(string nickname, string content)
	{
		string token = HttpCache.Instance.token;
		TestWorld.NewPlayer(nickname);
		TestWorld.Send<Pray>(HttpRequestInfoTYPE.Pray, new PPray { church_id = 1, content = content, language = "en" });
		HttpCache.Instance.token = token;
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	[Fact]
	public void TickersShowTheServersNewsAndWhoPraysNow_TheNoticePicturesPopUpOnceADay()
	{
		Church.Boot();
		string patches = TestWorld.Server.PatchesFolder;
		TestWorld.Server.PatchesFolder = Path.Combine(TestWorld.DataPath, "server");
		try
		{
			Directory.CreateDirectory(TestWorld.Server.PatchesFolder);
			foreach (string picture in new[] { "notice1.png", "notice2.png" })
			{
				File.WriteAllBytes(Path.Combine(TestWorld.Server.PatchesFolder, picture), new byte[] { 137, 80, 78, 71 });
				TestWorld.Server.BroadcastImages.Add("patches/" + picture);
			}
			TestWorld.Server.Marquee["en"] = "Sunday service at ten.|Bring a friend.";
			TestWorld.Server.Broadcast["en"] = "Choir practice tonight.";
			Pray("Paul", "For the sick.");
			Church.Play("Lydia");
			ADControl news = UnityEngine.Object.FindObjectOfType(typeof(ADControl)) as ADControl;
			Assert.Equal(2, news.WebTexturList.Count);

			Assert.Equal(new[] { "Sunday service at ten.", "Bring a friend.", "Choir practice tonight." }, news.MarqueeList);
			Assert.Equal("Sunday service at ten.", Text("Label_AD"));
			Assert.Equal("[ffff00]Paul[-]" + Localization.Get("210143"), Text("Label_pray"));
			// The notice pages through the pictures, one per close; it is shown once a day.
			GameObject notice = GameObject.Find("AnchorCenter/UISystemNotice(Clone)");
			Assert.Same(news.WebTexturList[0], notice.transform.Find("Grid/0/TextureInfo").GetComponent<UITexture>().mainTexture);
			Click(notice.transform.Find("BtnClose").gameObject);
			Assert.Same(news.WebTexturList[1], notice.transform.Find("Grid/1/TextureInfo").GetComponent<UITexture>().mainTexture);
			Click(notice.transform.Find("BtnClose").gameObject);
			EngineHost.Step();
			Assert.True(notice == null);
			Assert.Equal(DateTime.Now.ToString("d"), PlayerData.s_PlayerData.FirstTime);

			// The ticker scrolls its line out of sight, then shows the next.
			EngineHost.StepSeconds(20f);
			Assert.Equal("Sunday service at ten.", Text("Label_AD"));
			EngineHost.StepSeconds(3f);
			Assert.Equal("Bring a friend.", Text("Label_AD"));
			// Who prays now is asked again every minute.
			Pray("Silas", "For peace.");
			EngineHost.StepSeconds(37.5f);
			Assert.Equal(new[] { "[ffff00]Silas[-]" + Localization.Get("210143"), "[ffff00]Paul[-]" + Localization.Get("210143") }, news.PrayList);
			Assert.Equal(news.PrayList[0], Text("Label_pray"));

			// The next start the same day: the pictures come, the notice does not pop up.
			Church.Restart();
			Church.Tap("BtnLogin");
			Assert.True(Church.StepUntilScene("Church"));
			EngineHost.Step(5);
			news = UnityEngine.Object.FindObjectOfType(typeof(ADControl)) as ADControl;
			Assert.Equal(2, news.WebTexturList.Count);
			Assert.Null(GameObject.Find("AnchorCenter/UISystemNotice(Clone)"));
		}
		finally
		{
			TestWorld.Server.PatchesFolder = patches;
		}
	}

	[Fact]
	public void SlidingTickerShowsEachLineFiveSecondsComingFromBelowAndLeavingUpwards()
	{
		Church.Boot();
		Church.Play("Dorcas", 0);
		ADChange slide = UnityEngine.Object.FindObjectOfType(typeof(ADChange)) as ADChange;
		GameObject line = slide.m_MarqueeLabel.gameObject;

		Assert.True(EngineHost.StepUntil(() => slide.m_MarqueeLabel.text != string.Empty, 20));
		Assert.Equal("Welcome to the church!", slide.m_MarqueeLabel.text);
		Assert.Equal(70f, line.transform.localPosition.y, 3);
		EngineHost.StepSeconds(1f);
		Assert.Equal(100f, line.transform.localPosition.y, 3);
		EngineHost.StepSeconds(4.6f);
		Assert.Equal(130f, line.transform.localPosition.y, 3);
		EngineHost.StepSeconds(1.5f);
		Assert.Equal("Pray for one another.", slide.m_MarqueeLabel.text);
	}
}
