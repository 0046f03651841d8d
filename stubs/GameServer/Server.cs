// Stands in for the game's server: listens on 127.0.0.1, answers the game's API (api/...) and serves its patch files (patches/...), with
// the static-data bundle it makes at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public partial class Server
	{
		// The game's ERROR_CODE values this server answers with.
		public const int SUCCESS = 0;
		public const int ACCOUNT_EXIST = 101;
		public const int ACCOUNT_NOT_EXIST = 102;
		public const int ACCOUNT_OR_PASSWORD_FAIL = 105;
		public const int FROZEN_ACCOUNT = 107;
		public const int ROLE_STATUS_NOT_VALID = 108;
		public const int ACCOUNT_TOO_LONG = 110;
		public const int NICK_NAME_NOT_EXIST = 140;
		public const int NICK_NAME_IS_IN = 141;
		public const int FRIEND_NAME_NOT_EXIST = 142;
		public const int TOKEN_ERROR_OR_EXPIRE = 901;
		public const int INPUT_DATA_FIELD_ERROR = 904;
		public const int INPUT_DATA_FORMAT_ERROR = 905;
		public const int USER_FROM_MULTI_DEVICE_LOGIN = 906;

		public readonly int Port;
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
		// Read at each request, so a test may point it at another folder.
		public string PatchesFolder;

		// What earlier requests stored.
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		public readonly List<Mail> Mails = new List<Mail>();
		public readonly List<ChatLine> ChatLines = new List<ChatLine>();
		public readonly List<Prayer> Prayers = new List<Prayer>();
		public readonly List<Notification> Notifications = new List<Notification>();
		// What only an operator sets: texts by language ("en", "tw", "cn"; another language gets the "en" text), image paths.
		public readonly Dictionary<string, string> Marquee = new Dictionary<string, string>();
		public readonly Dictionary<string, string> Broadcast = new Dictionary<string, string>();
		public readonly List<string> BroadcastImages = new List<string>();
		public readonly List<string> WorshipImages1 = new List<string>();
		public readonly List<string> WorshipImages2 = new List<string>();

		private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
		private readonly HashSet<string> replacedTokens = new HashSet<string>();
		private readonly Random random = new Random();
		private int lastId;
		private HttpListener listener;
		private Thread thread;
		// patches/StaticData.assetBundle, made at start.
		private byte[] staticData;

		public Server(int port, string patchesFolder = null)
		{
			Port = port;
			routes = Routes();
			PatchesFolder = patchesFolder ?? Path.Combine(AppContext.BaseDirectory, "patches");
			Clear();
		}

		public void Start()
		{
			staticData = StaticData();
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
			thread.Join();
		}

		// Forgets everything stored; the operator texts are back to the server's own.
		public void Clear()
		{
			lock (this)
			{
				Accounts.Clear(); Mails.Clear(); ChatLines.Clear(); Prayers.Clear(); Notifications.Clear();
				tokens.Clear(); replacedTokens.Clear();
				Marquee.Clear(); Broadcast.Clear(); BroadcastImages.Clear(); WorshipImages1.Clear(); WorshipImages2.Clear();
				Marquee["en"] = "Welcome to the church!|Pray for one another.";
				Broadcast["en"] = "Notice from the church server.";
				lastId = 0;
			}
		}

		// The static-data bundle the game reads its tables and texts from: a zip archive of the game's tables (copied
		// beside the server into StaticData/) and of patches/Version.txt.
		private byte[] StaticData()
		{
			MemoryStream bundle = new MemoryStream();
			using (ZipArchive archive = new ZipArchive(bundle, ZipArchiveMode.Create))
			{
				string[] tables = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StaticData"));
				foreach (string file in tables.Append(Path.Combine(PatchesFolder, "Version.txt")))
					archive.CreateEntryFromFile(file, Path.GetFileName(file));
			}
			return bundle.ToArray();
		}

		public Account FindNickname(string nickname)
		{
			return Accounts.Values.FirstOrDefault(a => a.Nickname != string.Empty && a.Nickname == nickname);
		}

		private void Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					lock (this)
						Handle(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("GameServer: " + e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		private void Handle(HttpListenerContext context)
		{
			// The game asks for "patches//Version.txt": empty parts of the path are dropped.
			string path = string.Join("/", context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries));
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			byte[] answer = null;
			string shown;
			if (path.StartsWith("api/") && routes.ContainsKey(path.Substring(4)))
			{
				JsonObject json = Answer(path.Substring(4), body);
				answer = Encoding.UTF8.GetBytes(json.ToJsonString());
				context.Response.ContentType = "application/json; charset=utf-8";
				shown = "err_code " + json["err_code"];
			}
			else
			{
				string file = path.StartsWith("patches/") ? Path.GetFullPath(Path.Combine(PatchesFolder, path.Substring(8))) : null;
				if (path == "patches/StaticData.assetBundle")
					answer = staticData;
				else if (file != null && file.StartsWith(Path.GetFullPath(PatchesFolder) + Path.DirectorySeparatorChar) && File.Exists(file))
					answer = File.ReadAllBytes(file);
				else
					context.Response.StatusCode = 404;
				shown = answer != null ? answer.Length + " bytes" : "404";
			}
			Console.WriteLine("GameServer: " + context.Request.HttpMethod + " " + path + " -> " + shown);
			if (answer != null)
				context.Response.OutputStream.Write(answer, 0, answer.Length);
		}

		// One API request: the body is the JSON of the game's Param object; the answer always holds err_code (a string) and err_desc.
		private JsonObject Answer(string route, string body)
		{
			Request request = new Request();
			Reply reply;
			try
			{
				request.Body = JsonDocument.Parse(body).RootElement;
			}
			catch (JsonException)
			{
				request.Body = default(JsonElement);
			}
			string token = request.S("token");
			if (request.Body.ValueKind != JsonValueKind.Object)
				reply = Fail(INPUT_DATA_FORMAT_ERROR);
			else if (route == "account/regs_account_01.php" || route == "account/account_login.php")
				reply = routes[route](request);
			else if (tokens.TryGetValue(token, out request.Me))
				reply = routes[route](request);
			else
				reply = Fail(replacedTokens.Contains(token) ? USER_FROM_MULTI_DEVICE_LOGIN : TOKEN_ERROR_OR_EXPIRE);

			JsonObject json = reply.Fields != null ? JsonSerializer.SerializeToNode(reply.Fields).AsObject() : new JsonObject();
			json["err_code"] = reply.Code.ToString();
			json["err_desc"] = Describe(reply.Code);
			return json;
		}

		private static string Describe(int code)
		{
			switch (code)
			{
				case SUCCESS: return "success";
				case ACCOUNT_EXIST: return "account or nickname exists";
				case ACCOUNT_NOT_EXIST: return "account does not exist";
				case ACCOUNT_OR_PASSWORD_FAIL: return "wrong account or password";
				case FROZEN_ACCOUNT: return "account blocked";
				case ROLE_STATUS_NOT_VALID: return "not allowed for this account";
				case ACCOUNT_TOO_LONG: return "nickname too long";
				case NICK_NAME_NOT_EXIST: return "nickname does not exist";
				case NICK_NAME_IS_IN: return "already a friend";
				case FRIEND_NAME_NOT_EXIST: return "friend does not exist";
				case TOKEN_ERROR_OR_EXPIRE: return "token error or expired";
				case INPUT_DATA_FIELD_ERROR: return "input field error";
				case INPUT_DATA_FORMAT_ERROR: return "input format error";
				case USER_FROM_MULTI_DEVICE_LOGIN: return "logged in on another device";
			}
			return "error";
		}

		private class Request
		{
			public JsonElement Body;
			public Account Me;

			// A missing or null field reads as "" or 0.
			public string S(string name)
			{
				JsonElement value;
				if (Body.ValueKind == JsonValueKind.Object && Body.TryGetProperty(name, out value) && value.ValueKind != JsonValueKind.Null)
					return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
				return string.Empty;
			}

			public int I(string name)
			{
				int result;
				return int.TryParse(S(name), out result) ? result : 0;
			}
		}

		private class Reply
		{
			public int Code;
			public object Fields;
		}

		private static Reply Ok(object fields = null)
		{
			return new Reply { Code = SUCCESS, Fields = fields };
		}

		private static Reply Fail(int code, object fields = null)
		{
			return new Reply { Code = code, Fields = fields };
		}
	}
}
