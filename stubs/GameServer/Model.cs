// Stands in for the game's server: what it keeps in memory (nothing goes to disk).
using System.Collections.Generic;

namespace GameServer
{
	// An account and its one character (the nickname is empty until the player names it).
	public class Account
	{
		public int Id;
		public string Name;
		public string Password;
		public string Token;
		public string Fb;
		public string Twitter;
		public int Lang;
		// Set only by an operator (Server.Accounts): false blocks the login, the others refuse mails, chat or prayers.
		public bool CanLogin = true;
		public bool CanPray = true;
		public bool CanSendMail = true;
		public bool CanSpeak = true;

		public string Nickname = string.Empty;
		public int UseModel = 1;
		public int Spirit;
		public int TotalSpirit;
		public int Medal;
		public int Prayer;
		public string ChurchName = string.Empty;
		public string GroupName = string.Empty;
		public string SelfIntroduction = string.Empty;
		public List<Account> Friends = new List<Account>();
		// The key MtGetKey gave out last; MtSetHighestScore takes a score only with it.
		public string GameKey;
		public int HighestScore;
	}

	public class Mail
	{
		public int Id;
		public string Sender;
		public Account Receiver;
		public string Subject;
		public string Content;
		public string SendTime;
		public bool Read;
	}

	public class ChatLine
	{
		public int Id;
		public int Channel;
		public int ChannelNo;
		public Account Sender;
		public string ReceiveName;
		public string Content;
	}

	public class Prayer
	{
		public int Id;
		public int ChurchId;
		public Account Author;
		public string Content;
		public string Language;
		public string CreateDate;
		public int CareTimes;
	}

	public class Notification
	{
		public int Id;
		public int Type;
		public string Nickname;
		public int Value;
	}
}
