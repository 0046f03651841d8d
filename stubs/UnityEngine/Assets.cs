// Stand-in for the Unity engine: the asset types UnityEngine.AssetBundle, AudioClip, Material, TextAsset, Texture, Texture2D.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// The engine's bundle format is not read here: no bundle is ever made (WWW.assetBundle is null).
	public class AssetBundle : Object
	{
		internal AssetBundle()
		{
		}

		public Object mainAsset
		{
			get { return null; }
		}

		public Object LoadAsset(string name)
		{
			return null;
		}

		public Object LoadAsset(string name, Type type)
		{
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Destroyed = true;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
	}
}
