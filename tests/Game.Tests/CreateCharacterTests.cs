using GameServer;
using UnityEngine;
using Xunit;

public class CreateCharacterTests
{
	static readonly string[] Sheep = { "Sheep_Green", "Sheep_Purple", "Sheep_Red", "Sheep_Blue", "Sheep_Yellow" };

	static void ToSelectPlayer()
	{
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("SelectPlayer"));
		EngineHost.Step();
	}

	[Fact]
	public void ValidNickname_IsSetOnTheServer_AndTheChurchLoadsWithThePickedSheep()
	{
		Church.Boot();
		ToSelectPlayer();
		// The player drags the disc round and lets go: the sheep then standing nearest the front is picked.
		SelectPlayerControl disc = (SelectPlayerControl)Object.FindObjectOfType(typeof(SelectPlayerControl));
		UICamera.Notify(disc.gameObject, "OnPress", true);
		for (int x = 0; x < 60; x++)
		{
			float turned = disc.m_DiscFloor.transform.localEulerAngles.y;
			EngineHost.SetMouse(new Vector3(-10f * x, 0f, 0f), true);
			EngineHost.Step();
			// Each frame of the drag turns the disc by the same angle.
			if (x > 0)
				Assert.Equal(Time.deltaTime * disc.speed, disc.m_DiscFloor.transform.localEulerAngles.y - turned, 3);
		}
		EngineHost.SetMouse(new Vector3(-600f, 0f, 0f), false);
		UICamera.Notify(disc.gameObject, "OnPress", false);
		int front = (int)System.Math.Round(disc.m_DiscFloor.transform.localEulerAngles.y / 72f) % 5;
		Assert.NotEqual(0, front);
		EngineHost.Step(60);
		Assert.Equal(Localization.Get(new[] { "207001", "207003", "207005", "207007", "207009" }[front]), disc.m_NameLabel.text);
		// A tap on the disc shows the sheep's info; its close button hides it.
		Church.Tap("SelectPlayer");
		Assert.True(disc.UIPlayerInfo2.activeSelf);
		Church.Tap("PlayerInfo2/BtnClose");
		Assert.False(disc.UIPlayerInfo2.activeSelf);

		Church.Name("Frank");
		// The avatar request names the picked sheep (the church sends it again later).
		EngineHost.Step(2);
		Assert.Equal(front + 1, TestWorld.Server.FindNickname("Frank").UseModel);

		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(5);
		Assert.NotNull(TestWorld.Server.FindNickname("Frank"));
		Assert.Equal("Frank", PlayerData.s_PlayerData.Name);
		SceneChurch church = (SceneChurch)Object.FindObjectOfType(typeof(SceneChurch));
		Assert.Equal(Sheep[front] + "(Clone)", church.player.name);
		Assert.Same(GameObject.Find("Player").transform, church.player.transform.parent);
	}

	[Fact]
	public void EmptyTooLongFilteredOrTakenName_ShowsItsMessage_AndNoNameIsSet()
	{
		Church.Boot();
		TestWorld.NewPlayer("Grace");
		ToSelectPlayer();
		Account own = TestWorld.Server.Accounts[PlayerData.s_PlayerData.Account];

		string[][] cases =
		{
			new[] { "   ", "210075" },
			new[] { "abcdefghijklmnopqrs", "210080" },
			new[] { "TheAdmin", "210072" },
			new[] { "two words", "210072" },
			new[] { "Grace", "210086" },
		};
		foreach (string[] c in cases)
		{
			Church.Name(c[0]);
			// A request sent would be answered within these frames and change the message or the name.
			EngineHost.Step(10);
			Assert.Equal(Localization.Get(c[1]), Church.Message);
			Church.Tap("BtnOK");
			Assert.Equal(string.Empty, own.Nickname);
			Assert.Equal("SelectPlayer", Application.loadedLevelName);
		}
	}
}
