// The host's part of a start, on the engine stand-in: registers the scenes, loads "FirstScene" and steps frames, taps
// where the player would, prints each scene it enters, what the labels and the message box show; in the church it taps
// each HUD button and walks up to each object that opens a panel, printing what opens, then plays the card game's
// scene and the space scene. With --bots N it starts the bot scene instead and prints each bot's login; with --api the
// API smoke run (HttpUnitTest), printing each answer; with --store the store's scene, tapping each category and
// printing the items it lists.
//   dotnet run --project example -- NICKNAME        (GAME_SERVER_URL and GAME_DATA_PATH set)
//   dotnet run --project example -- --bots N
//   dotnet run --project example -- --api
//   dotnet run --project example -- --store
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int bots = 0;
		bool api = false, store = false;
		string nickname = string.Empty;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--bots" && i + 1 < args.Length)
				bots = int.Parse(args[++i]);
			else if (args[i] == "--api")
				api = true;
			else if (args[i] == "--store")
				store = true;
			else
				nickname = args[i];
		}
		Scenes.Register(bots);
		EngineHost.SceneLoaded += name => Console.WriteLine("== scene " + name);
		return api ? Api() : store ? Store() : bots > 0 ? Bots(bots) : Start(nickname);
	}

	// One request through the game's HttpCache; the answer as the game parsed it, or null.
	static IDynamicData Ask(HttpRequestInfoTYPE type, Param param)
	{
		IDynamicData answer = null;
		HttpCache.Instance.request(type, param, (t, data) => answer = data, false);
		EngineHost.StepUntil(() => answer != null, 100);
		return answer;
	}

	// HttpUnitTest logs in with the account that AccountLogin.test names, and the requests' test() methods name its
	// character "tester". The server stand-in starts empty, so the host first registers that account and names it (a
	// second run finds it there); then the smoke run starts logged out and prints each answer (HttpConfig's log).
	static int Api()
	{
		HttpCache.Instance.init();
		GameObject host = new GameObject();
		host.name = "HttpScript";
		host.AddComponent<HttpRequestUtil>();
		RegisterAccount registered = (RegisterAccount)Ask(HttpRequestInfoTYPE.RegisterAccount, new PRegisterAccount { account = "testuser1", password = "YOUR_PASSWORD" });
		if (registered != null && registered.err_code == "0")
		{
			Ask(HttpRequestInfoTYPE.AccountLogin, new PAccountLogin { account = "testuser1", password = "YOUR_PASSWORD", platform = Utility.getPlatform() });
			Ask(HttpRequestInfoTYPE.SetCharacterName, new PSetCharacterName { nickname = "tester" });
			Console.WriteLine("registered testuser1, named tester");
		}
		HttpCache.Instance.token = string.Empty;
		HttpConfig.enableProcessResponse = true;
		EngineHost.LoadScene("ApiTest");
		EngineHost.Step(100);
		return HttpCache.Instance.token != string.Empty ? 0 : 1;
	}

	static int Bots(int count)
	{
		EngineHost.LoadScene("Bot");
		List<HttpBot> loggedIn = new List<HttpBot>();
		EngineHost.StepUntil(() =>
		{
			foreach (HttpBot bot in UnityEngine.Object.FindObjectsOfType(typeof(HttpBot)))
			{
				if (bot.token != string.Empty && !loggedIn.Contains(bot))
				{
					loggedIn.Add(bot);
					Console.WriteLine("bot " + loggedIn.Count + ": " + bot.account + " logged in, token " + bot.token);
				}
			}
			return loggedIn.Count == count;
		}, 1000);
		return loggedIn.Count == count ? 0 : 1;
	}

	// The store's StaticDataManage reads the tables from the StaticData bundle that LoadPatch downloads at the boot: the
	// host downloads it first. Then it taps each category, prints each cell the list shows (item, name, price, sale
	// badge), and returns to the menu.
	static int Store()
	{
		DownloadManager.Instance.StartDownload("StaticData.assetBundle");
		EngineHost.StepUntil(() => DownloadManager.Instance.GetWWW("StaticData.assetBundle") != null, 100);
		EngineHost.LoadScene("Store");
		EngineHost.Step();
		foreach (string category in new[] { "BtnGoldLeaf", "BtnSpecialMaterial", "BtnTreasureToken", "BtnDecoration", "BtnTool", "BtnEquipment", "BtnThemePackage", "BtnLimitedTimeSpecial" })
		{
			Console.WriteLine("tap " + category);
			UICamera.Notify(GameObject.Find(category), "OnClick", null);
			EngineHost.Step(2);
			Transform grid = GameObject.Find("UIContent(Clone)/Grid").transform;
			for (int i = 0; i < grid.childCount; i++)
			{
				Transform cell = grid.GetChild(i);
				Console.WriteLine("  " + cell.name + ": " + cell.Find("Label_GoldLeafCup").GetComponent<UILabel>().text + ", price "
					+ cell.Find("Label_Price").GetComponent<UILabel>().text + (cell.Find("Icon_Discount").gameObject.activeSelf ? ", on sale" : ""));
			}
			UICamera.Notify(GameObject.Find("BtnReturn"), "OnClick", null);
			EngineHost.Step();
		}
		return 0;
	}

	static int Start(string nickname)
	{
		Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
		string scene = null;
		int framesInScene = 0;
		EngineHost.LoadScene("FirstScene");
		for (int frame = 0; frame < 6000; frame++)
		{
			EngineHost.Step();
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				framesInScene = 0;
			}
			framesInScene++;
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			{
				string text;
				if (label.gameObject.activeInHierarchy && label.text != string.Empty && (!shown.TryGetValue(label, out text) || text != label.text))
				{
					shown[label] = label.text;
					Console.WriteLine("  " + label.name + ": " + label.text);
				}
			}
			// A message waits for the player's answer: the start ends there.
			UIMsgControl box = UIMsgControl.s_UIMsgControl;
			if (box != null && box.m_MsgBox != null && box.m_MsgBox.activeInHierarchy)
			{
				Console.WriteLine("message: " + box.m_MsgLabel.text);
				return 1;
			}
			// Where the player taps, once the scene has run its first frame.
			if (framesInScene == 2 && scene == "Login")
			{
				Console.WriteLine("tap BtnLogin");
				UICamera.Notify(GameObject.Find("BtnLogin"), "OnClick", null);
			}
			if (framesInScene == 2 && scene == "SelectPlayer")
			{
				Console.WriteLine("enter nickname \"" + nickname + "\", tap BtnStart");
				GameObject.Find("InputName").GetComponent<UIInput>().value = nickname;
				UICamera.Notify(GameObject.Find("BtnStart"), "OnClick", null);
			}
			if (framesInScene == 40 && scene == "Church")
			{
				Console.WriteLine("in the church: " + PlayerData.s_PlayerData.Name + " (" + PlayerData.s_PlayerData.Modelfile + ")");
				return Tour();
			}
		}
		Console.WriteLine("the church was not reached");
		return 1;
	}

	// The labels under an object that its scripts filled.
	static void Print(GameObject under, string indent)
	{
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			for (Transform t = label.transform; t != null; t = t.parent)
			{
				if (t.gameObject == under)
				{
					if (label.gameObject.activeInHierarchy && label.text != string.Empty)
						Console.WriteLine(indent + label.name + ": " + label.text);
					break;
				}
			}
		}
	}

	// Answers the message shown, if any: OK, or No where it asks.
	static void Answer()
	{
		UIMsgControl box = UIMsgControl.s_UIMsgControl;
		if (box.m_MsgBox.activeInHierarchy)
		{
			Console.WriteLine("  message: " + box.m_MsgLabel.text);
			UICamera.Notify(box.m_BtnOK.activeSelf ? box.m_BtnOK : box.m_BtnNo, "OnClick", null);
		}
	}

	// Does what the player does, then prints what opened under AnchorCenter (and closes it with its close button, where
	// it has one) and answers the message shown.
	static void Opens(Action act)
	{
		Transform center = GameObject.Find("AnchorCenter").transform;
		HashSet<Transform> before = new HashSet<Transform>();
		for (int i = 0; i < center.childCount; i++)
			before.Add(center.GetChild(i));
		act();
		EngineHost.Step(5);
		for (int i = 0; i < center.childCount; i++)
		{
			Transform panel = center.GetChild(i);
			if (!before.Contains(panel) && panel.gameObject.activeSelf)
			{
				Console.WriteLine("  opens " + panel.name);
				Print(panel.gameObject, "    ");
				if (panel.Find("BtnClose") != null)
					UICamera.Notify(panel.Find("BtnClose").gameObject, "OnClick", null);
			}
		}
		Answer();
		EngineHost.Step();
	}

	// The tutorial and its gift; the church's HUD buttons and the objects a tap walks the player up to (Player_Move sets
	// what a hit on one sets; the stand-in's raycast hits nothing), and the staff panel's hire page; then the card game
	// (its first round declined, then left) and space.
	static int Tour()
	{
		// The day's notice pops up on entering; the player pages through it to close it.
		for (GameObject notice; (notice = GameObject.Find("AnchorCenter/UISystemNotice(Clone)")) != null; EngineHost.Step())
		{
			Console.WriteLine("close UISystemNotice");
			UICamera.Notify(notice.transform.Find("BtnClose").gameObject, "OnClick", null);
		}
		// The tutorial's three steps, then its gift (spirit and ten items, which the treasury then lists).
		for (int i = 1; i <= 3; i++)
		{
			Console.WriteLine("tap Tutorial/Step" + i + "/BtnNext");
			UICamera.Notify(GameObject.Find("AnchorCenter/Tutorial/Step" + i + "/BtnNext"), "OnClick", null);
		}
		EngineHost.Step(5);
		Console.WriteLine("tap the gift's BtnGet");
		UICamera.Notify(GameObject.Find("TeachingReward(Clone)/BtnGet"), "OnClick", null);
		EngineHost.Step(5);
		foreach (string button in new[] { "BtnMails", "Btnfriend", "BtnChat", "BtnOptions", "HeadIcon", "MainUICenter", "BtnPrayT", "BtnStaffT", "BtnTreasuryT", "BtnChurchT" })
		{
			Console.WriteLine("tap " + button);
			Opens(() => UICamera.Notify(GameObject.Find(button), "OnClick", null));
		}
		foreach (string tappable in new[] { "Bible", "Spirit", "Pastor", "Member", "OpenTreasuryUI", "Pray", "PrayList" })
		{
			Console.WriteLine("walk up to " + tappable);
			Opens(() =>
			{
				Player_Move.UIName = tappable;
				Player_Move.OpenUI = true;
			});
		}
		Console.WriteLine("walk up to Pastor, tap BtnChange");
		Opens(() =>
		{
			Player_Move.UIName = "Pastor";
			Player_Move.OpenUI = true;
			EngineHost.Step(5);
			UICamera.Notify(GameObject.Find("BtnChange"), "OnClick", null);
		});
		Console.WriteLine("tap Btngame");
		UICamera.Notify(GameObject.Find("Btngame"), "OnClick", null);
		if (!EngineHost.StepUntil(() => Application.loadedLevelName == "FlopGame", 200))
			return 1;
		EngineHost.Step(5);
		Print(GameObject.Find("FlopGame"), "  ");
		Answer();
		Console.WriteLine("tap BtnLeave");
		UICamera.Notify(GameObject.Find("BtnLeave"), "OnClick", null);
		if (!EngineHost.StepUntil(() => Application.loadedLevelName == "Church", 200))
			return 1;
		EngineHost.Step(5);
		Console.WriteLine("tap BtnSpace");
		UICamera.Notify(GameObject.Find("BtnSpace"), "OnClick", null);
		if (!EngineHost.StepUntil(() => Application.loadedLevelName == "Space", 200))
			return 1;
		EngineHost.StepSeconds(2.5f);
		Console.WriteLine("  Space: " + GameObject.Find("Space").GetComponent<UISprite>().spriteName);
		return 0;
	}
}
