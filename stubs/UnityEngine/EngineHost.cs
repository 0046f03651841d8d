// Stand-in for the Unity engine: EngineHost, what only a host calls (scene and prefab builders, frames, input, reset).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float DeltaTime = 0.05f;

		// Builder for Application.LoadLevel(name): the objects it creates get Awake/OnEnable once it has returned.
		public static void RegisterScene(string name, Action build)
		{
			Engine.s_Scenes[name] = build;
		}

		// Builder for Resources.Load(path); objects created inside build are assets (no messages, not found by Find).
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			Engine.s_PrefabBuilders[path] = build;
			Engine.s_Prefabs.Remove(path);
		}

		public static void LoadScene(string name)
		{
			Engine.LoadScene(name);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Engine.Step();
		}

		public static bool StepUntil(Func<bool> done, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done())
					return true;
				Engine.Step();
			}
			return done();
		}

		public static void StepSeconds(float seconds)
		{
			Step((int)Math.Ceiling(Math.Round(seconds / (double)DeltaTime, 4)));
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_PressedKeys.Add(key);
		}

		public static void SetMouse(Vector3 position, bool buttonDown)
		{
			Input.s_MousePosition = position;
			Input.s_MouseButton = buttonDown;
		}

		public static void Reset()
		{
			Engine.Reset();
		}

		public static event Action<string> SceneLoaded
		{
			add { Engine.s_SceneLoaded += value; }
			remove { Engine.s_SceneLoaded -= value; }
		}

		public static bool QuitRequested
		{
			get { return Engine.s_QuitRequested; }
		}

		public static List<string> OpenedUrls
		{
			get { return Engine.s_OpenedUrls; }
		}
	}
}
