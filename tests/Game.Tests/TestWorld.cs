// The fixture every test uses: the server stand-in (one per test run), a fresh data folder and a reset engine per test,
// and a helper that sends one request through the game's own HttpCache.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class TestWorld
{
	static GameServer.Server s_Server;

	// What the server stored; a test may also set what only an operator sets (Marquee, Broadcast, account flags, ...).
	public static GameServer.Server Server { get { return s_Server; } }

	// The game's persistentDataPath (GAME_DATA_PATH) of this test.
	public static string DataPath { get; private set; }

	// Starts the server once per run and points GAME_SERVER_URL at it; then, for each test: the server forgets
	// everything, a new empty data folder (the previous one is deleted), EngineHost.Reset(), a new PlayerData (it
	// caches the prefs it read), HttpCache without a token and no sound cached, as at a first start of the game.
	public static void Fresh()
	{
		if (s_Server == null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			s_Server = new GameServer.Server(port);
			s_Server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", s_Server.Url);
		}
		s_Server.Clear();
		if (DataPath != null && Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		EngineHost.Reset();
		Activator.CreateInstance(typeof(PlayerData), true);
		HttpCache.Instance.token = string.Empty;
		HttpCache.Instance.account = string.Empty;
		SelectPlayerControl.m_ShowPlayerindex = 0;
		SoundManageTools.s_SoundManageTools.OnClearAll();
	}

	// Sends one request through HttpCache.request (as the game's callers do) and steps frames until its callback ran;
	// returns the answer as the game parsed it. Makes an object "HttpScript" with HttpRequestUtil when none is alive.
	public static T Send<T>(HttpRequestInfoTYPE type, Param param) where T : class, IDynamicData
	{
		HttpCache.Instance.init();
		if (HttpRequestUtil.instance == null)
		{
			GameObject script = new GameObject();
			script.name = "HttpScript";
			script.AddComponent<HttpRequestUtil>();
		}
		T answer = null;
		HttpCache.Instance.request(type, param, (t, data) => answer = (T)data, false);
		if (!EngineHost.StepUntil(() => answer != null, 100))
		{
			throw new TimeoutException(type + " got no answer");
		}
		return answer;
	}

	// Logs in through the game's request; on success HttpCache keeps the token.
	public static AccountLogin LogIn(string account, string password)
	{
		return Send<AccountLogin>(HttpRequestInfoTYPE.AccountLogin, new PAccountLogin { account = account, password = password, platform = Utility.getPlatform() });
	}

	// A new player: registers a generated account, logs in and names the character; returns { account, password }.
	public static string[] NewPlayer(string nickname)
	{
		RegisterAccount registered = Send<RegisterAccount>(HttpRequestInfoTYPE.RegisterAccount, new PRegisterAccount { account = string.Empty, password = string.Empty });
		LogIn(registered.account, registered.password);
		SetCharacterName named = Send<SetCharacterName>(HttpRequestInfoTYPE.SetCharacterName, new PSetCharacterName { nickname = nickname });
		if (named.err_code != "0")
		{
			throw new InvalidOperationException("nickname " + nickname + ": err_code " + named.err_code);
		}
		return new string[] { registered.account, registered.password };
	}
}
