using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HelpersTests
{
	[Fact]
	public void StaticData_TheAccountsFileGivesTheBotsTheirAccounts()
	{
		TestWorld.Fresh();
		// The bot accounts as the server exports them (ids and languages quoted), under Resources/Json.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Json", "account.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "[{\"id\":\"9\",\"leap_leaf\":\"bot9\",\"password\":\"pw9\",\"fb\":\"\",\"twitter\":\"\",\"lang\":\"1\",\"create_time\":\"2015-06-01\"}, " +
			"{\"id\":\"10\",\"leap_leaf\":\"bot10\",\"password\":\"pw10\",\"fb\":\"\",\"twitter\":\"\",\"lang\":\"2\",\"create_time\":\"2015-06-02\"}]");
		FieldInfo once = typeof(StaticData).GetField("alreadyInit", BindingFlags.NonPublic | BindingFlags.Static);
		FieldInfo table = typeof(StaticDataContainer<HttpAccount>).GetField("data", BindingFlags.NonPublic | BindingFlags.Static);
		object wasOnce = once.GetValue(null), wasTable = table.GetValue(null);
		once.SetValue(null, false);
		try
		{
			foreach (string bot in new string[] { "bot9", "bot10" })
				TestWorld.Send<RegisterAccount>(HttpRequestInfoTYPE.RegisterAccount, new PRegisterAccount { account = bot, password = "pw" + bot.Substring(3) });
			// The load-test scene (the "HttpScript" the registrations went through is gone).
			Scenes.Register(2);
			EngineHost.LoadScene("Bot");
			SceneBot bots = UnityEngine.Object.FindObjectOfType(typeof(SceneBot)) as SceneBot;

			HttpAccount nine = StaticDataContainer<HttpAccount>.get(9);
			Assert.Equal(new object[] { "bot9", "pw9", 1, "2015-06-01" }, new object[] { nine.leap_leaf, nine.password, nine.lang, nine.create_time });
			Assert.Equal(2, StaticDataContainer<HttpAccount>.get(10).lang);
			Assert.Null(StaticDataContainer<HttpAccount>.get(11));
			Assert.True(EngineHost.StepUntil(() => bots.loginSuccessCount == 2, 100));
			Assert.Equal(2, TestWorld.Server.Accounts.Count);
			Assert.All(TestWorld.Server.Accounts.Values, a => Assert.NotNull(a.Token));
		}
		finally
		{
			File.Delete(file);
			once.SetValue(null, wasOnce);
			table.SetValue(null, wasTable);
		}
	}

	[Fact]
	public void InitAllButton_WiresEveryTaggedButtonToTheLatestHandler_WithOneColliderAndSound()
	{
		Church.Enter("Tester");
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("btn");

		// The church wired its buttons as it woke; the staff panel, opened later, wires them again to its own handler.
		Transform staff = Church.Tappable("Pastor");
		Church.Hit(staff, staff.position);
		EngineHost.Step(3);

		UIPastor panel = (UIPastor)UnityEngine.Object.FindObjectOfType(typeof(UIPastor));
		Assert.All(buttons, go =>
		{
			Assert.Same(panel, go.GetComponent<UIEventListener>().onClick.Target);
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)), c => ((BoxCollider)c).gameObject == go);
			Assert.NotNull(go.GetComponent<UIPlaySound>());
			Assert.NotNull(go.GetComponent<UIEventListener>());
		});
		Assert.Null(GameObject.Find("Floor").GetComponent<UIEventListener>());
	}

	[Fact]
	public void RandomHelpers_DrawDistinctValuesInTheirRanges()
	{
		TestWorld.Fresh();
		for (int draw = 0; draw < 50; draw++)
		{
			// Drops, rewards, pastors and prayers draw k distinct indexes of n.
			int[] drawn = UtilsScript.Array_RandomNoRepeatElement(12, 4);
			Assert.Equal(4, drawn.Distinct().Count());
			Assert.All(drawn, i => Assert.InRange(i, 0, 11));
			Assert.Equal(Enumerable.Range(0, 4), UtilsScript.Array_RandomNoRepeatElement(4, 4).OrderBy(i => i));
			// The believers' walk, the bots' nicknames.
			Vector3 near = Utility.addRandomXZOffset(new Vector3(1f, 2f, 3f), 0.4f);
			Assert.True(Math.Abs(near.x - 1f) <= 0.4f && near.y == 2f && Math.Abs(near.z - 3f) <= 0.4f);
			Assert.Matches("^[a-z]{12}$", Utility.getRandomString(12, true));
		}
		// More than there are: nothing is drawn.
		Assert.Null(UtilsScript.Array_RandomNoRepeatElement(3, 4));
	}
}
