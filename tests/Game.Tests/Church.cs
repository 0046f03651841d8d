// Brings a player through the game's own start, on the example's scenes: boot, login, character creation, church.
// The tests of the church start from Church.Enter; the rest does what the player, the engine or another player does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Church
{
	// A fresh world (TestWorld.Fresh), then the game's start until Login has run its first frame.
	public static void Boot()
	{
		TestWorld.Fresh();
		Start();
	}

	// A new start of the game on the same data folder and server: the engine and PlayerData read the saved prefs again.
	public static void Restart()
	{
		EngineHost.Reset();
		Activator.CreateInstance(typeof(PlayerData), true);
		HttpCache.Instance.token = string.Empty;
		Start();
	}

	// The game's start on the example's scenes, until Login has run its first frame.
	public static void Start()
	{
		Scenes.Register();
		EngineHost.LoadScene("FirstScene");
		if (!StepUntilScene("Login"))
			throw new InvalidOperationException("Login not reached: " + Message);
		EngineHost.Step();
	}

	// Steps until the scene is loaded (its first frame not yet run); false when it did not come within maxFrames.
	public static bool StepUntilScene(string scene, int maxFrames = 400)
	{
		return EngineHost.StepUntil(() => Application.loadedLevelName == scene, maxFrames);
	}

	// Taps the object of that name as the player would (its button handler or listener runs).
	public static void Tap(string name)
	{
		UICamera.Notify(GameObject.Find(name), "OnClick", null);
	}

	// The text of the message box while it shows, else null.
	public static string Message
	{
		get
		{
			UIMsgControl box = UIMsgControl.s_UIMsgControl;
			return box != null && box.m_MsgBox != null && box.m_MsgBox.activeInHierarchy ? box.m_MsgLabel.text : null;
		}
	}

	// On SelectPlayer: types the nickname and taps Start.
	public static void Name(string nickname)
	{
		GameObject.Find("InputName").GetComponent<UIInput>().value = nickname;
		Tap("BtnStart");
	}

	// From Login: taps login (a fresh data folder registers first), names the sheep at the front, and stands in the
	// church once its first requests are answered (frames after it loaded); returns the scene's SceneChurch.
	public static SceneChurch Play(string nickname, int frames = 5)
	{
		Tap("BtnLogin");
		if (!StepUntilScene("SelectPlayer"))
			throw new InvalidOperationException("SelectPlayer not reached: " + Message);
		EngineHost.Step();
		Name(nickname);
		if (!StepUntilScene("Church"))
			throw new InvalidOperationException("Church not reached: " + Message);
		EngineHost.Step(frames);
		return UnityEngine.Object.FindObjectOfType(typeof(SceneChurch)) as SceneChurch;
	}

	// A fresh registered player with that nickname, in the church.
	public static SceneChurch Enter(string nickname = "Churchgoer")
	{
		Boot();
		return Play(nickname);
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	// Another registered player (as on another device); HttpCache keeps the church player's token. Returns his token.
	public static string Other(string nickname)
	{
		string mine = HttpCache.Instance.token;
		TestWorld.NewPlayer(nickname);
		string token = HttpCache.Instance.token;
		HttpCache.Instance.token = mine;
		return token;
	}

	// What the engine itself calls on a script (a trigger, a message): its method, private ones too.
	public static void Call(Component script, string method, params object[] args)
	{
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(script, args);
	}

	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// The object of that name that a tap opens (tagged OpenUI; the HUD has a "Spirit" too).
	public static Transform Tappable(string name)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("OpenUI"))
			if (go.name == name)
				return go.transform;
		return null;
	}

	// The tap's raycast hits nothing on the engine stand-in: this does what Player_Move.OnHitObj does with the hit on
	// target (tag Floor, OpenUI or Npc) at point; Player_Move.PlayerMove then walks there each frame.
	public static void Hit(Transform target, Vector3 point)
	{
		Player_Move move = UnityEngine.Object.FindObjectOfType(typeof(Player_Move)) as Player_Move;
		move.Pos = point;
		if (target.tag == "OpenUI")
		{
			SetField(move, "m_Switch", point);
			Player_Move.UIName = target.name;
			SetField(move, "isHitObject", true);
		}
		else if (target.tag == "Npc")
		{
			SetField(move, "m_hitNpcPos", point);
			Player_Move.UIName = target.name;
			SetField(move, "isHitNpc", true);
		}
		move.isMoving = true;
	}

	// The active audio sources spawned under an object (the sounds that play).
	public static List<string> Playing(GameObject under, List<string> names = null)
	{
		names = names ?? new List<string>();
		for (int i = 0; i < under.transform.childCount; i++)
		{
			GameObject child = under.transform.GetChild(i).gameObject;
			if (child.activeSelf && child.GetComponent<AudioSource>() != null)
				names.Add(child.name);
			Playing(child, names);
		}
		return names;
	}
}
