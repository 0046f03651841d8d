// Stand-in for the Unity engine: UnityEngine.WWW (real HTTP GET/POST, file:// read; done once the answer has come; the
// asset bundle of a zip archive).
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		// Requests go out one after another in the order they were made, so the server sees them in that order.
		static Task s_Last = Task.CompletedTask;

		readonly Task m_Task;
		bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;
		AssetBundle m_Bundle;

		public WWW(string url)
			: this(url, null)
		{
		}

		// POST when postData is given (the raw bytes, as a form), else GET.
		public WWW(string url, byte[] postData)
		{
			m_Task = s_Last = s_Last.ContinueWith(_ => Run(url, postData), TaskScheduler.Default).Unwrap();
			Engine.s_Requests.Add(this);
		}

		async Task Run(string url, byte[] postData)
		{
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					string path = "/" + url.Substring(5).TrimStart('/');
					if (!File.Exists(path))
					{
						m_Error = "Couldn't open file " + path;
						return;
					}
					m_Bytes = File.ReadAllBytes(path);
					return;
				}
				HttpResponseMessage response;
				if (postData == null)
					response = await s_Client.GetAsync(url).ConfigureAwait(false);
				else
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					response = await s_Client.PostAsync(url, content).ConfigureAwait(false);
				}
				using (response)
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		// At the start of a frame: waits up to 30 s for the answer.
		internal bool Complete()
		{
			if (!m_Task.IsCompleted)
				m_Task.Wait(TimeSpan.FromSeconds(30));
			m_Done = m_Task.IsCompleted;
			return m_Done;
		}

		// The downloaded bytes as a bundle when they form a zip archive, else null (an empty scene bundle).
		public AssetBundle assetBundle
		{
			get
			{
				if ((object)m_Bundle == null && m_Done)
				{
					try
					{
						m_Bundle = new AssetBundle(new ZipArchive(new MemoryStream(m_Bytes)));
					}
					catch (InvalidDataException)
					{
						return null;
					}
				}
				return m_Bundle;
			}
		}

		public byte[] bytes
		{
			get { return m_Done ? m_Bytes : new byte[0]; }
		}

		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public bool isDone
		{
			get { return m_Done; }
		}

		public string text
		{
			get
			{
				if (!m_Done)
					return "";
				using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), System.Text.Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		public Texture2D texture
		{
			get
			{
				if ((object)m_Texture == null)
					m_Texture = new Texture2D();
				return m_Texture;
			}
		}

		public void Dispose()
		{
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}
	}
}
