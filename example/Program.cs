// The host's part of a start, on the engine stand-in: registers the scenes, loads "FirstScene" and steps frames, taps
// where the player would, prints each scene it enters, what the labels and the message box show, and stops in the
// church. With --bots N it starts the bot scene instead and prints each bot's login.
//   dotnet run --project example -- NICKNAME        (GAME_SERVER_URL and GAME_DATA_PATH set)
//   dotnet run --project example -- --bots N
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int bots = 0;
		string nickname = string.Empty;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--bots" && i + 1 < args.Length)
				bots = int.Parse(args[++i]);
			else
				nickname = args[i];
		}
		Scenes.Register(bots);
		EngineHost.SceneLoaded += name => Console.WriteLine("== scene " + name);
		return bots > 0 ? Bots(bots) : Start(nickname);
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
				return 0;
			}
		}
		Console.WriteLine("the church was not reached");
		return 1;
	}
}
