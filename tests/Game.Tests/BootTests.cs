using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstScene_SplashSteps_ThenServerCheckAndDownload_ThenLogin()
	{
		TestWorld.Fresh();
		Scenes.Register();
		EngineHost.LoadScene("FirstScene");
		FirstSceneControl splash = (FirstSceneControl)Object.FindObjectOfType(typeof(FirstSceneControl));
		TweenAlpha[] steps = splash.m_theAllStepTextureList.ToArray();
		GameObject bar = splash.m_LoadingBarObj;
		UILabel progress = bar.transform.Find("Progress").GetComponent<UILabel>();
		Assert.Equal(new[] { true, false, false }, steps.Select(s => s.gameObject.activeSelf));

		// Each step fades for its tween's second, then the next one shows, fading the other way.
		Assert.True(EngineHost.StepUntil(() => steps[1].gameObject.activeSelf, 22));
		Assert.Equal(new[] { false, true, false }, steps.Select(s => s.gameObject.activeSelf));
		Assert.Equal(new[] { 0f, 1f }, new[] { steps[1].from, steps[1].to });
		Assert.True(EngineHost.StepUntil(() => steps[2].gameObject.activeSelf, 22));
		Assert.Equal(new[] { false, false, true }, steps.Select(s => s.gameObject.activeSelf));
		Assert.Equal(new[] { 1f, 0f }, new[] { steps[2].from, steps[2].to });
		Assert.False(bar.activeSelf);

		// After the last step the loading bar replaces the splash, checks the server and downloads the bundles.
		Assert.True(EngineHost.StepUntil(() => bar.activeSelf, 40));
		Assert.False(splash.gameObject.activeSelf);
		Assert.True(EngineHost.StepUntil(() => progress.text == "100.00%", 100));
		Assert.Equal(1f, bar.GetComponent<UISlider>().value);
		Assert.True(Church.StepUntilScene("Login", 20));
	}

	[Fact]
	public void ServerStateClosed_ShowsTheClosedMessage_OpensTheNewsAndQuits()
	{
		string patches = TestWorld.Server.PatchesFolder;
		string closed = Path.Combine(Path.GetTempPath(), "thechurch-tests", "closed-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(closed);
		File.WriteAllText(Path.Combine(closed, "Version.txt"), "2.0.6");
		File.WriteAllText(Path.Combine(closed, "ServerState.txt"), "0\n");
		TestWorld.Fresh();
		TestWorld.Server.PatchesFolder = closed;
		try
		{
			Scenes.Register();
			EngineHost.LoadScene("FirstScene");

			Assert.True(EngineHost.StepUntil(() => Church.Message != null, 200));
			Assert.Equal(Localization.Get("210138"), Church.Message);
			EngineHost.Step(20);
			Assert.Equal("FirstScene", Application.loadedLevelName);
			Assert.False(EngineHost.QuitRequested);
			Church.Tap("BtnYes");
			Assert.Single(EngineHost.OpenedUrls);
			Assert.True(EngineHost.QuitRequested);
		}
		finally
		{
			TestWorld.Server.PatchesFolder = patches;
		}
	}
}
