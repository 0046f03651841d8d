using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HttpToolsTests
{
	[Fact]
	public void SceneBot_BotsRegisterThenLogIn()
	{
		TestWorld.Fresh();
		Scenes.Register(3);
		EngineHost.LoadScene("Bot");
		SceneBot bots = Object.FindObjectOfType(typeof(SceneBot)) as SceneBot;

		Assert.True(EngineHost.StepUntil(() => bots.loginSuccessCount == 3, 100));
		EngineHost.Step(10);

		Assert.Equal(3, bots.loginSuccessCount);
		Assert.Equal(3, TestWorld.Server.Accounts.Count);
		Assert.All(TestWorld.Server.Accounts.Values, a => Assert.NotNull(a.Token));
	}

	[Fact]
	public void HttpUnitTest_LogsInThenEveryRequestIsAnswered()
	{
		TestWorld.Fresh();
		// The account and character that the requests' test() methods name, as the developers' server held them.
		TestWorld.Send<RegisterAccount>(HttpRequestInfoTYPE.RegisterAccount, new PRegisterAccount { account = "testuser1", password = "YOUR_PASSWORD" });
		TestWorld.LogIn("testuser1", "YOUR_PASSWORD");
		TestWorld.Send<SetCharacterName>(HttpRequestInfoTYPE.SetCharacterName, new PSetCharacterName { nickname = "tester" });
		// The smoke run starts on a new scene, logged out.
		EngineHost.Reset();
		HttpCache.Instance.token = string.Empty;

		// HttpCache keeps the last answer of each request type.
		Dictionary<HttpRequestInfoTYPE, HttpRequestData> data = (Dictionary<HttpRequestInfoTYPE, HttpRequestData>)typeof(HttpCache)
			.GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HttpCache.Instance);
		Dictionary<HttpRequestInfoTYPE, IDynamicData> before = data.ToDictionary(item => item.Key, item => item.Value.responseData);
		Scenes.Register();
		EngineHost.LoadScene("ApiTest");

		EngineHost.StepUntil(() => data.All(item => item.Value.responseData != before[item.Key]), 50);

		foreach (KeyValuePair<HttpRequestInfoTYPE, HttpRequestData> item in data)
		{
			string code = item.Value.responseData == before[item.Key] ? "no answer" : ((dynamic)item.Value.responseData).err_code;
			// Its test() sends the placeholder key, which no MtGetKey gave out.
			Assert.True(code == (item.Key == HttpRequestInfoTYPE.MtSetHighestScore ? "904" : "0"), item.Key + ": " + code);
		}
	}
}
