using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardGameTests
{
	// A registered player in the church taps "Btngame": the church hands the card game to LoadSceneTool.
	static string[] Enter(int spirit, int best = 0)
	{
		Church.Enter("Ruth");
		if (best > 0)
			SendScore(best);
		PlayerData.s_PlayerData.Spirit = spirit;
		Church.Tap("Btngame");
		Assert.True(Church.StepUntilScene("FlopGame", 100));
		EngineHost.Step(2);
		return new string[] { PlayerData.s_PlayerData.Account, PlayerData.s_PlayerData.Password };
	}

	// A score sent as the game sends it, with a key from MtGetKey.
	static void SendScore(int score)
	{
		MtGetKey key = TestWorld.Send<MtGetKey>(HttpRequestInfoTYPE.MtGetKey, new PMtGetKey());
		TestWorld.Send<MtSetHighestScore>(HttpRequestInfoTYPE.MtSetHighestScore, new PMtSetHighestScore { key = key.key, score = score });
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	static string Message()
	{
		return GameObject.Find("MsgBox") == null ? null : Text("MsgLabel");
	}

	static List<FlopGameItem> Cards()
	{
		Transform grid = GameObject.Find("CardGrid").transform;
		List<FlopGameItem> cards = new List<FlopGameItem>();
		for (int i = 0; i < grid.childCount; i++)
			cards.Add(grid.GetChild(i).GetComponent<FlopGameItem>());
		return cards;
	}

	// What the duel beside the board plays.
	static bool Playing(string model, string clip)
	{
		return GameObject.Find(model).GetComponent<Animation>().IsPlaying(clip);
	}

	static void Tap(Component card)
	{
		UICamera.Notify(card.gameObject, "OnClick", null);
	}

	static void Click(string button)
	{
		UICamera.Notify(GameObject.Find(button), "OnClick", null);
	}

	// Taps both cards of each pair still face down.
	static void MatchAll(List<FlopGameItem> cards)
	{
		foreach (IGrouping<int, FlopGameItem> pair in cards.Where(c => c.getBoxColliderStage()).GroupBy(c => c.getItemID()).ToList())
		{
			Tap(pair.First());
			Tap(pair.Last());
		}
	}

	[Fact]
	public void CardGame_NormalMode_PayFlipPairsAndOpenARewardBox()
	{
		Enter(2500);
		Assert.Equal("Challenge mode", Text("ModeLabel"));
		Assert.Equal("Start a new round?\nCost: [FF0000]2000[-]", Message());
		Click("BtnNo");
		Click("ToggleNormal");
		Assert.Equal("Normal mode", Text("ModeLabel"));
		Assert.Equal("∞", Text("CountdownLabel"));
		Assert.False(GameObject.Find("MonsterMain"));
		Click("BtnStart");
		Click("BtnYes");
		Assert.Equal(500, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal("Stop", Text("StartLabel"));
		EngineHost.Step();
		Assert.Equal("5", Text("TipLabel"));
		EngineHost.StepSeconds(6f);
		Assert.False(GameObject.Find("CountdownTip"));

		// Twenty cards face down, ten items twice each.
		List<FlopGameItem> cards = Cards();
		Assert.Equal(20, cards.Count);
		Assert.All(cards.GroupBy(c => c.getItemID()), pair => Assert.Equal(2, pair.Count()));
		Assert.Equal(10, cards.Select(c => c.getItemID()).Distinct().Count());
		Assert.All(cards, c => Assert.False(c.getUIToggleStage()));
		// Two different cards turn face down again after half a second.
		FlopGameItem first = cards[0], other = cards.First(c => c.getItemID() != first.getItemID());
		Tap(first);
		Tap(other);
		Assert.True(first.getUIToggleStage() && other.getUIToggleStage());
		Assert.True(EngineHost.StepUntil(() => Playing("DuelUgly", "attack"), 5));
		Assert.True(EngineHost.StepUntil(() => Playing("DuelWatie", "hit"), 10));
		Assert.False(first.getUIToggleStage() || other.getUIToggleStage());
		Assert.Equal("0", Text("ScoreLabel"));
		// A matched pair stays face up; the board cleared, the cards become reward boxes.
		MatchAll(cards);
		Assert.True(EngineHost.StepUntil(() => Playing("DuelUgly", "hit") && GameObject.Find("UglyHit"), 15));
		Assert.All(cards, c => Assert.True(c.getUIToggleStage() && !c.getBoxColliderStage()));
		Assert.Equal("500", Text("ScoreLabel"));
		Assert.Equal("Game over", Text("TipLabel"));
		EngineHost.StepSeconds(2f);
		Assert.Equal("Open your reward boxes!", Text("TipLabel"));
		EngineHost.StepSeconds(2f);
		Assert.All(cards, c => Assert.Equal("NewHeadGift", c.GetComponent<UISprite>().spriteName));
		Assert.Equal("Start", Text("StartLabel"));

		// A box gives three to five of the board's items, which fly to the start button; then it asks for a new round.
		Tap(cards[3]);
		Dictionary<string, int> items = PlayerData.s_PlayerData.ItemList;
		Assert.InRange(items.Values.Sum(), 3, 5);
		Assert.All(items.Keys, id => Assert.Contains(int.Parse(id), cards.Select(c => c.getItemID())));
		Assert.Equal(items.Values.Sum(), GameObject.Find("PointParent").transform.childCount);
		Assert.True(EngineHost.StepUntil(() => Message() != null, 200));
		Assert.Equal("You do not have enough spirit.\nCost: [FF0000]2000[-]", Message());
		Assert.Equal(500, (int)PlayerData.s_PlayerData.Spirit);
		Click("BtnOK");
		Click("BtnLeave");
		Assert.Equal("LoadBarScene", Application.loadedLevelName);
		Assert.Equal("Church", LoadSceneTool.m_NextScene);
	}

	[Fact]
	public void CardGame_ChallengeMode_TimerMonsterBonusTimeAndTheHighScore()
	{
		// The best of an earlier round, 100, comes with the friends' ranking as the game opens.
		string[] account = Enter(3000, 100);
		Click("BtnYes");
		EngineHost.StepSeconds(6f);
		Assert.Equal("90", Text("CountdownLabel"));
		Assert.Equal("20", Text("MonsterCD"));

		// A cleared board: Watie's victory adds 10 s and deals again; a pair is now worth 70.
		List<FlopGameItem> cards = Cards();
		MatchAll(cards);
		Assert.Equal("500", Text("ScoreLabel"));
		EngineHost.Step();
		Assert.True(GameObject.Find("Watie") && !GameObject.Find("CardGrid/CardItem1"));
		Assert.True(EngineHost.StepUntil(() => !GameObject.Find("Watie"), 100));
		Assert.Equal("100", Text("CountdownLabel"));
		Assert.All(cards, c => Assert.False(c.getUIToggleStage()));
		IGrouping<int, FlopGameItem> pair = cards.GroupBy(c => c.getItemID()).First();
		Tap(pair.First());
		Tap(pair.Last());
		Assert.Equal("570", Text("ScoreLabel"));

		// 20 s of play later the monster turns the other cards down and swaps their places.
		string[] names = cards.Select(c => c.name).ToArray();
		Assert.True(EngineHost.StepUntil(() => GameObject.Find("Monster"), 405));
		Assert.Equal("0", Text("MonsterCD"));
		Assert.True(EngineHost.StepUntil(() => !GameObject.Find("Monster"), 100));
		EngineHost.StepSeconds(1.5f);
		for (int i = 0; i < cards.Count; i++)
		{
			Assert.Equal(pair.Contains(cards[i]), cards[i].name == names[i]);
			Assert.Equal(pair.Contains(cards[i]), cards[i].getUIToggleStage());
		}

		// Time out: the score becomes spirit and, above the best, goes to the server with the key from MtGetKey.
		Assert.True(EngineHost.StepUntil(() => Message() != null, 2000));
		Assert.Equal("0", Text("CountdownLabel"));
		Assert.Equal("Your score: [FFFF00]570[-]", Message());
		Assert.True(Playing("DuelWatie", "victory"));
		Assert.Equal(1000 + 570, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal(570, (int)PlayerData.s_PlayerData.TotalSpirit);
		Click("BtnOK");
		GameServer.Account player = TestWorld.Server.Accounts[account[0]];
		Assert.True(EngineHost.StepUntil(() => player.HighestScore == 570, 20));
		Assert.Null(player.GameKey);
		Assert.All(cards, c => Assert.Equal("NewHeadGift", c.GetComponent<UISprite>().spriteName));
	}

	static string Row(Transform row)
	{
		return string.Join(" ", new string[] { "RankLabel", "NameLabel", "ValueLabel" }.Select(l => row.Find(l).GetComponent<UILabel>().text));
	}

	[Fact]
	public void Ranking_FriendsBestScoresInOrder_AloneTheTip_AskedAtMostEvery30Seconds()
	{
		string[] ruth = Enter(0, 300);
		Click("BtnOK");
		Click("BtnRank");
		EngineHost.Step(2);
		Assert.Equal("- Ruth 300", Row(GameObject.Find("PlayerRow").transform));
		Assert.True(GameObject.Find("RankTip"));

		// Boaz and Naomi play and become Ruth's friends.
		TestWorld.NewPlayer("Boaz");
		SendScore(800);
		TestWorld.NewPlayer("Naomi");
		SendScore(120);
		TestWorld.LogIn(ruth[0], ruth[1]);
		TestWorld.Send<NewFriend>(HttpRequestInfoTYPE.NewFriend, new PNewFriend { nickname = "Boaz" });
		TestWorld.Send<NewFriend>(HttpRequestInfoTYPE.NewFriend, new PNewFriend { nickname = "Naomi" });
		Click("BtnRank");
		Click("BtnRank");
		EngineHost.Step(2);
		Assert.True(GameObject.Find("RankTip"));
		Click("BtnRank");
		EngineHost.StepSeconds(30f);
		Click("BtnRank");
		EngineHost.Step(2);
		Transform grid = GameObject.Find("RankGrid").transform;
		Assert.Equal(new string[] { "1 Boaz 800", "2 Ruth 300", "3 Naomi 120" }, Enumerable.Range(0, grid.childCount).Select(i => Row(grid.GetChild(i))));
		Assert.Equal("2 Ruth 300", Row(GameObject.Find("PlayerRow").transform));
		Assert.False(GameObject.Find("RankTip"));
	}

	[Fact]
	public void Challenge_ACheatToolFound_TellsAndQuits_WithoutTheScore()
	{
		Enter(3000);
		Click("BtnYes");
		EngineHost.StepSeconds(6f);
		IGrouping<int, FlopGameItem> pair = Cards().GroupBy(c => c.getItemID()).First();
		Tap(pair.First());
		Tap(pair.Last());
		Assert.Equal("50", Text("ScoreLabel"));
		// The speed-hack detector reports.
		CheckCheatingTools.IsCrackSpeed = true;
		try
		{
			Assert.True(EngineHost.StepUntil(() => Message() != null, 3000));
			Assert.Equal("A cheat tool was found. The game will close.", Message());
			Assert.Equal(1000, (int)PlayerData.s_PlayerData.Spirit);
			Click("BtnOK");
			Assert.True(EngineHost.QuitRequested);
		}
		finally
		{
			CheckCheatingTools.IsCrackSpeed = false;
		}
	}
}
