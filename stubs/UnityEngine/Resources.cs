// Stand-in for the Unity engine: UnityEngine.Resources (text files under <app>/Resources, prefabs from the host's builders,
// else a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			GameObject prefab = Engine.Prefab(path);
			if ((object)prefab != null && type.IsAssignableFrom(typeof(GameObject)))
				return prefab;
			string key = path + "|" + type.FullName;
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && !Object.IsNull(asset))
				return asset;
			string file = FindFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset { m_Bytes = File.ReadAllBytes(file) };
			else
				asset = Placeholder(path, type);
			if ((object)asset == null)
				return null;
			asset.m_Name = path.Substring(path.LastIndexOf('/') + 1);
			s_Loaded[key] = asset;
			return asset;
		}

		// Unity 5 returns an AsyncOperation here; nothing is held that could be unloaded.
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { m_Done = true };
		}

		// A blank object of the asked type. Asked for no type, a path under a "Texture" folder gives a texture, any
		// other path an empty inactive GameObject (the art is not here).
		static Object Placeholder(string path, Type type)
		{
			if (type == typeof(Object))
			{
				bool texture = path.Split('/').Reverse().Skip(1).Any(part => part.StartsWith("Texture", StringComparison.OrdinalIgnoreCase));
				type = texture ? typeof(Texture2D) : typeof(GameObject);
			}
			if (type == typeof(GameObject))
			{
				Engine.s_AssetDepth++;
				try
				{
					GameObject go = new GameObject();
					go.m_ActiveSelf = false;
					return go;
				}
				finally
				{
					Engine.s_AssetDepth--;
				}
			}
			if (type == typeof(Texture))
				type = typeof(Texture2D);
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
				return null;
			return (Object)Activator.CreateInstance(type, true);
		}

		// <AppContext.BaseDirectory>/Resources/<path>.<any extension>, folder and file names matched without regard to case.
		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir))
					return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
				if (dir == null)
					return null;
			}
			if (!Directory.Exists(dir))
				return null;
			string name = parts[parts.Length - 1];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.HasExtension(f) && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
		}

		internal static void Clear()
		{
			s_Loaded.Clear();
		}
	}
}
