// Stand-in for the Unity engine: UnityEngine.Application, Caching and Screen.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static string s_LoadedLevelName = "";

		Application()
		{
		}

		public static string loadedLevelName
		{
			get { return s_LoadedLevelName; }
		}

		// The folder named by the setting GAME_DATA_PATH, else ~/.game-data.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestScene(levelName, operation);
			return operation;
		}

		public static void OpenURL(string url)
		{
			Engine.s_OpenedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.s_QuitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public sealed class Caching
	{
		Caching()
		{
		}

		public static bool ready
		{
			get { return true; }
		}

		// Nothing is kept in a cache here: downloads are read again each time.
		public static long spaceOccupied
		{
			get { return 0L; }
		}
	}

	public sealed class Screen
	{
		internal const int Width = 1280;
		internal const int Height = 720;

		Screen()
		{
		}

		public static int height
		{
			get { return Height; }
		}

		public static int width
		{
			get { return Width; }
		}
	}
}
