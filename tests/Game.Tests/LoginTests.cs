using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void FreshDataFolder_RegistersThenLogsIn_ReachesSelectPlayer()
	{
		Church.Boot();
		Church.Tap("BtnLogin");

		Assert.True(Church.StepUntilScene("SelectPlayer"));
		Account account = Assert.Single(TestWorld.Server.Accounts.Values);
		Assert.Equal(account.Token, HttpCache.Instance.token);
		Assert.Equal(new[] { account.Name, account.Password }, new string[] { PlayerData.s_PlayerData.Account, PlayerData.s_PlayerData.Password });
	}

	[Fact]
	public void StoredAccountWithNickname_GoesStraightToTheChurch()
	{
		TestWorld.Fresh();
		string[] player = TestWorld.NewPlayer("Bob");
		PlayerData.s_PlayerData.Account = player[0];
		PlayerData.s_PlayerData.Password = player[1];
		List<string> scenes = new List<string>();
		Action<string> entered = scenes.Add;
		EngineHost.SceneLoaded += entered;
		try
		{
			Church.Restart();
			Church.Tap("BtnLogin");

			Assert.True(Church.StepUntilScene("Church"));
			Assert.Equal(new[] { "FirstScene", "Login", "LoadBarScene", "Church" }, scenes);
		}
		finally
		{
			EngineHost.SceneLoaded -= entered;
		}
		Assert.Equal("Bob", PlayerData.s_PlayerData.Name);
		Assert.Single(TestWorld.Server.Accounts);
		Assert.Equal(TestWorld.Server.Accounts[player[0]].Token, HttpCache.Instance.token);
	}

	[Fact]
	public void WrongPasswordShows210108_BlockedAccountShows210104_BothStayOnLogin()
	{
		TestWorld.Fresh();
		string[] player = TestWorld.NewPlayer("Carol");
		PlayerData.s_PlayerData.Account = player[0];
		PlayerData.s_PlayerData.Password = "wrong";
		Church.Restart();
		Church.Tap("BtnLogin");

		Assert.True(EngineHost.StepUntil(() => Church.Message != null, 50));
		Assert.Equal(Localization.Get("210108"), Church.Message);
		EngineHost.Step(50);
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.True(string.IsNullOrEmpty(HttpCache.Instance.token));

		PlayerData.s_PlayerData.Password = player[1];
		TestWorld.Server.Accounts[player[0]].CanLogin = false;
		Church.Restart();
		Church.Tap("BtnLogin");

		Assert.True(EngineHost.StepUntil(() => Church.Message != null, 50));
		Assert.Equal(Localization.Get("210104"), Church.Message);
		EngineHost.Step(50);
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.False(PlayerData.s_PlayerData.canLogin);
	}

	[Fact]
	public void LoginFromElsewhere_NextRequestShows210139_AndReturnsToFirstScene()
	{
		Church.Enter("Dave");
		string ownToken = HttpCache.Instance.token;
		// The same account logs in on another device; this game still holds its own token.
		TestWorld.LogIn(PlayerData.s_PlayerData.Account, PlayerData.s_PlayerData.Password);
		HttpCache.Instance.token = ownToken;

		Assert.True(EngineHost.StepUntil(() => Church.Message != null, 200));
		Assert.Equal(Localization.Get("210139"), Church.Message);
		Church.Tap("BtnOK");
		Assert.True(Church.StepUntilScene("FirstScene", 100));
	}
}
