using System;
using System.IO;
using UnityEngine;
using Xunit;
using static ChurchPanels9b;
using static ChurchPanels9a;

public class J21_NewsTests
{
	// Another player prays (the one logged in stays so).
	static void Pray(string nickname, string content)
	{
		string token = HttpCache.Instance.token;
		TestWorld.NewPlayer(nickname);
		TestWorld.Send<Pray>(HttpRequestInfoTYPE.Pray, new PPray { church_id = 1, content = content, language = "en" });
		HttpCache.Instance.token = token;
	}

	// The HUD's two tickers (clipped 800 wide, a label each) under a UI root scaled as NGUI scales it for a 720-high
	// screen, and ADControl, which SceneChurch adds to itself.
	static ADControl News()
	{
		GameObject root = GameObject.Find("UI Root");
		Ticker<ADMarquee>("Panel_AD", "Label_AD", root);
		Ticker<PrayListMarquee>("Panel_prayList", "Label_pray", root);
		root.transform.localScale = Vector3.one * (2f / 720f);
		return Obj("SceneChurch").AddComponent<ADControl>();
	}

	static void Ticker<T>(string panel, string label, GameObject parent) where T : Component
	{
		GameObject go = Obj(panel, parent);
		go.SetActive(false);
		go.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 800f, 40f);
		Label(label, go);
		go.AddComponent<T>();
		go.SetActive(true);
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	[Fact]
	public void J21_TickersShowTheServersNewsAndWhoPraysNow_TheNoticePicturesPopUpOnceADay()
	{
		TestWorld.Fresh();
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
			TestWorld.NewPlayer("Lydia");
			Pray("Paul", "For the sick.");
			Hud();
			ADControl news = News();
			Assert.True(EngineHost.StepUntil(() => news.WebTexturList.Count == 2 && news.getMarqueebool, 20));
			EngineHost.Step();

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
			EngineHost.Reset();
			Activator.CreateInstance(typeof(PlayerData), true);
			Hud();
			news = News();
			Assert.True(EngineHost.StepUntil(() => news.WebTexturList.Count == 2, 20));
			EngineHost.Step();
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
		TestWorld.Fresh();
		TestWorld.NewPlayer("Dorcas");
		Hud();
		ADControl news = News();
		GameObject line = Obj("Label_Slide", GameObject.Find("UI Root"));
		line.transform.localPosition = new Vector3(0f, 100f, 0f);
		line.AddComponent<UILabel>();
		line.AddComponent<TweenPosition>().duration = 0.5f;
		ADChange slide = Obj("ADChange").AddComponent<ADChange>();
		slide.m_MarqueeLabel = line.GetComponent<UILabel>();
		slide.m_ADControl = news;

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
