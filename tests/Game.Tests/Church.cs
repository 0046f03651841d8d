// Brings a player through the game's own start, on the example's scenes: boot, login, character creation, church.
// The church jobs' tests start from Church.Enter.
using System;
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

	static void Start()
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
	// church once its first requests are answered; returns the scene's SceneChurch.
	public static SceneChurch Play(string nickname)
	{
		Tap("BtnLogin");
		if (!StepUntilScene("SelectPlayer"))
			throw new InvalidOperationException("SelectPlayer not reached: " + Message);
		EngineHost.Step();
		Name(nickname);
		if (!StepUntilScene("Church"))
			throw new InvalidOperationException("Church not reached: " + Message);
		EngineHost.Step(5);
		return UnityEngine.Object.FindObjectOfType(typeof(SceneChurch)) as SceneChurch;
	}

	// A fresh registered player with that nickname, in the church.
	public static SceneChurch Enter(string nickname = "Churchgoer")
	{
		Boot();
		return Play(nickname);
	}
}
