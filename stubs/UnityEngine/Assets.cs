// Stand-in for the Unity engine: the asset types UnityEngine.AssetBundle, AudioClip, Material, TextAsset, Texture, Texture2D.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	// The engine's bundle format is not read here: a bundle is a zip archive of text files (WWW.assetBundle), and each
	// entry is a TextAsset asked for by its entry name.
	public class AssetBundle : Object
	{
		readonly ZipArchive m_Archive;

		internal AssetBundle(ZipArchive archive)
		{
			m_Archive = archive;
		}

		public Object mainAsset
		{
			get { return null; }
		}

		// The entry of that name as a TextAsset; null when there is none.
		public Object LoadAsset(string name)
		{
			ZipArchiveEntry entry = m_Archive.GetEntry(name);
			if (entry == null)
				return null;
			MemoryStream bytes = new MemoryStream();
			using (Stream stream = entry.Open())
				stream.CopyTo(bytes);
			return new TextAsset { m_Bytes = bytes.ToArray() };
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
