// Stands in for the game's server: each API path that HttpCache.init registers, with the fields the game's P* classes send and its response classes read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServer
{
	public partial class Server
	{
		private Dictionary<string, Func<Request, Reply>> routes;

		private Dictionary<string, Func<Request, Reply>> Routes()
		{
			return new Dictionary<string, Func<Request, Reply>>
			{
				{ "account/regs_account_01.php", RegisterAccount },
				{ "account/account_login.php", AccountLogin },
				{ "account/password_update.php", PasswordUpdate },
				{ "account/bind_social_network_account.php", r => { r.Me.Fb = r.S("fb"); r.Me.Twitter = r.S("twitter"); return Ok(); } },
				{ "account/set_lang.php", r => { r.Me.Lang = r.I("lang"); return Ok(); } },
				{ "character/get_member_info.php", r => Ok(new { character = new { nickname = r.Me.Nickname } }) },
				{ "character/regs_account_02.php", SetCharacterName },
				// Registered by the game but never sent with any field: there is nothing to set or find.
				{ "character/set_career.php", r => Ok() },
				{ "character/rank_character.php", r => Ok() },
				{ "character/search_character.php", r => Ok() },
				{ "character/set_medal.php", r => Ok() },
				{ "character_inventory/buy_storeitem.php", r => Ok() },
				{ "character_inventory/get_character_inventory.php", r => Ok() },
				{ "character_inventory/dedicate_treasure.php", r => Ok() },
				{ "character/set_avatar.php", r => { r.Me.UseModel = r.I("use_model"); return Ok(); } },
				{ "character_mail/send_msg.php", SendMsg },
				{ "character_mail/get_msg_inbox.php", GetMsgInbox },
				{ "character_mail/set_msg_read.php", SetMsgRead },
				{ "character_mail/delete_msg.php", r => { Mails.RemoveAll(m => m.Id == r.I("character_mail_id") && m.Receiver == r.Me); return Ok(); } },
				{ "character/get_character.php", GetCharacter },
				{ "character/set_character.php", SetCharacter },
				{ "church_pray/get_prayers_by_church.php", GetPrayersByChurch },
				{ "church_pray/pray.php", Pray },
				{ "church_pray/pray_care.php", PrayCare },
				{ "church_pray/get_prayer_name_list.php", GetPrayNameList },
				{ "church_pray/get_prayer_list_by_nickname.php", GetPrayerListByNickname },
				{ "system/set_notification.php", SetNotification },
				{ "system/get_notification.php", GetNotification },
				{ "system/get_worship.php", r => Ok(new { image_path_1 = WorshipImages1.Select(s => new { source = s }), image_path_2 = WorshipImages2.Select(s => new { source = s }) }) },
				{ "system/broadcast.php", r => Ok(new { broadcast_content = ForLanguage(Broadcast, r.S("language")), broadcast_image = BroadcastImages.Select(s => new { source = s }) }) },
				{ "system/marquee.php", r => Ok(new { marquee = ForLanguage(Marquee, r.S("language")) }) },
				{ "character_chat/chat.php", Chat },
				{ "character_chat/get_chat.php", GetChat },
				{ "friend/get_friend_list.php", GetFriendList },
				{ "friend/new_friend.php", NewFriend },
				{ "friend/delete_friend.php", DeleteFriend },
				{ "character/save_personal_info.php", SavePersonalInfo },
				{ "character/get_personal_info.php", GetPersonalInfo },
				{ "character/medal_rank.php", r => Ok(new { ranks = Enumerable.Range(1, 10).Select(m => new { medal = m, count = Accounts.Values.Count(a => a.Medal == m) }) }) },
				{ "character/mt_get_key.php", MtGetKey },
				{ "character/mt_set_highest_score.php", MtSetHighestScore },
				{ "character/mt_get_friend_score.php", MtGetFriendScore },
			};
		}

		// Both empty: the server makes up a free account name and a password (the game's quick registration).
		private Reply RegisterAccount(Request r)
		{
			string account = r.S("account");
			string password = r.S("password");
			if (account == string.Empty && password == string.Empty)
			{
				do
					account = "guest" + RandomText(8);
				while (Accounts.ContainsKey(account));
				password = RandomText(8);
			}
			if (account == string.Empty || password == string.Empty)
				return Fail(INPUT_DATA_FIELD_ERROR);
			if (Accounts.ContainsKey(account))
				return Fail(ACCOUNT_EXIST);
			Accounts[account] = new Account { Id = ++lastId, Name = account, Password = password };
			return Ok(new { account = account, password = password });
		}

		// Every answer carries the four flags, since the game reads canLogin before err_code: an account that is not
		// blocked is told so, and a wrong account or password shows as such. A new login replaces the account's token.
		private Reply AccountLogin(Request r)
		{
			Account account;
			if (!Accounts.TryGetValue(r.S("account"), out account))
				return Fail(ACCOUNT_NOT_EXIST, new { canLogin = true, canPray = true, canSendMail = true, canSpeak = true });
			object flags = new { canLogin = account.CanLogin, canPray = account.CanPray, canSendMail = account.CanSendMail, canSpeak = account.CanSpeak };
			if (account.Password != r.S("password"))
				return Fail(ACCOUNT_OR_PASSWORD_FAIL, flags);
			if (!account.CanLogin)
				return Fail(FROZEN_ACCOUNT, flags);
			if (account.Token != null)
			{
				tokens.Remove(account.Token);
				replacedTokens.Add(account.Token);
			}
			account.Token = Guid.NewGuid().ToString("N");
			tokens[account.Token] = account;
			return Ok(new { token = account.Token, canLogin = account.CanLogin, canPray = account.CanPray, canSendMail = account.CanSendMail, canSpeak = account.CanSpeak });
		}

		private Reply PasswordUpdate(Request r)
		{
			if (r.S("account") != r.Me.Name || r.S("passwd_old") != r.Me.Password)
				return Fail(ACCOUNT_OR_PASSWORD_FAIL);
			if (r.S("passwd_new") == string.Empty)
				return Fail(INPUT_DATA_FIELD_ERROR);
			r.Me.Password = r.S("passwd_new");
			return Ok();
		}

		// The game allows 18 bytes (NameFilterTableStaticData.OnCheckInputOverLimit with UTF-8); the server holds to the same.
		// A nickname held by another character answers ACCOUNT_EXIST, the code SceneSelectPlayer reads as "name taken".
		private Reply SetCharacterName(Request r)
		{
			string nickname = r.S("nickname").Trim();
			if (nickname == string.Empty)
				return Fail(INPUT_DATA_FIELD_ERROR);
			if (Encoding.UTF8.GetByteCount(nickname) > 18)
				return Fail(ACCOUNT_TOO_LONG);
			Account holder = FindNickname(nickname);
			if (holder != null && holder != r.Me)
				return Fail(ACCOUNT_EXIST);
			r.Me.Nickname = nickname;
			return Ok();
		}

		private Reply SendMsg(Request r)
		{
			if (!r.Me.CanSendMail)
				return Fail(ROLE_STATUS_NOT_VALID);
			Account receiver = FindNickname(r.S("receiver_name"));
			if (receiver == null)
				return Fail(NICK_NAME_NOT_EXIST);
			Mails.Add(new Mail { Id = ++lastId, Sender = r.Me.Nickname, Receiver = receiver, Subject = r.S("subject"), Content = r.S("content"), SendTime = Now() });
			return Ok();
		}

		// The newest mail first.
		private Reply GetMsgInbox(Request r)
		{
			IEnumerable<Mail> mine = Mails.Where(m => m.Receiver == r.Me).Reverse();
			return Ok(new { messages = Page(mine, r.I("page_no"), r.I("page_size")).Select(m => new { id = m.Id, sender = m.Sender, subject = m.Subject, content = m.Content, send_time = m.SendTime }) });
		}

		// Marking or deleting a mail that is not (or no longer) in the inbox changes nothing and is no error.
		private Reply SetMsgRead(Request r)
		{
			foreach (Mail mail in Mails.Where(m => m.Id == r.I("msg_id") && m.Receiver == r.Me))
				mail.Read = true;
			return Ok();
		}

		// No nickname: the player's own character.
		private Reply GetCharacter(Request r)
		{
			Account account = r.S("nickname") == string.Empty ? r.Me : FindNickname(r.S("nickname"));
			if (account == null)
				return Fail(NICK_NAME_NOT_EXIST);
			return Ok(new { spirit = account.Spirit, total_spirit = account.TotalSpirit, medal = account.Medal, prayer = account.Prayer, use_model = account.UseModel });
		}

		private Reply SetCharacter(Request r)
		{
			r.Me.Spirit = r.I("spirit");
			r.Me.TotalSpirit = r.I("total_spirit");
			r.Me.Medal = r.I("medal");
			r.Me.Prayer = r.I("prayer");
			r.Me.UseModel = r.I("use_model");
			return Ok();
		}

		// The newest prayer first; an empty language means every language.
		private IEnumerable<Prayer> PrayersIn(string language)
		{
			return Prayers.Where(p => language == string.Empty || p.Language == language).Reverse();
		}

		private Reply GetPrayersByChurch(Request r)
		{
			IEnumerable<Prayer> list = PrayersIn(r.S("language")).Where(p => p.ChurchId == r.I("church_id"));
			return Ok(new { pray_content = Page(list, r.I("page_no"), r.I("page_size")).Select(p => new { pray_id = p.Id, nickname = p.Author.Nickname, content = p.Content, create_date = p.CreateDate, care_times = p.CareTimes }) });
		}

		private Reply Pray(Request r)
		{
			if (!r.Me.CanPray)
				return Fail(ROLE_STATUS_NOT_VALID);
			if (r.S("content") == string.Empty)
				return Fail(INPUT_DATA_FIELD_ERROR);
			Prayers.Add(new Prayer { Id = ++lastId, ChurchId = r.I("church_id"), Author = r.Me, Content = r.S("content"), Language = r.S("language"), CreateDate = Now() });
			return Ok();
		}

		// Caring for a prayer that is not there changes nothing and is no error.
		private Reply PrayCare(Request r)
		{
			foreach (Prayer prayer in Prayers.Where(p => p.Id == r.I("id")))
				prayer.CareTimes++;
			return Ok();
		}

		// The nicknames of the latest prayers after last_pray_id, at most previous_row_count of them.
		private Reply GetPrayNameList(Request r)
		{
			List<Prayer> list = PrayersIn(r.S("language")).Where(p => p.Id > r.I("last_pray_id")).Take(Math.Max(0, r.I("previous_row_count"))).ToList();
			return Ok(new { pray_name_list = list.Select(p => p.Author.Nickname), last_pray_id = list.Count > 0 ? list[0].Id : r.I("last_pray_id") });
		}

		private Reply GetPrayerListByNickname(Request r)
		{
			List<Prayer> list = PrayersIn(r.S("language")).Where(p => p.Author.Nickname != string.Empty && p.Author.Nickname == r.S("nickname")).ToList();
			return Ok(new { page_count = PageCount(list.Count, r.I("page_size")), pray_content = Page(list, r.I("page_no"), r.I("page_size")).Select(p => new { id = p.Id, content = p.Content, create_time = p.CreateDate }) });
		}

		private Reply SetNotification(Request r)
		{
			Notifications.Add(new Notification { Id = ++lastId, Type = r.I("type"), Nickname = r.S("nickname"), Value = r.I("value") });
			return Ok();
		}

		// The latest max_return notifications after last_id, oldest first.
		private Reply GetNotification(Request r)
		{
			List<Notification> list = Notifications.Where(n => n.Id > r.I("last_id")).ToList();
			if (r.I("max_return") > 0)
				list = list.Skip(Math.Max(0, list.Count - r.I("max_return"))).ToList();
			return Ok(new { content = list.Select(n => new { type = n.Type, nickname = n.Nickname, value = n.Value }) });
		}

		// A line goes to everyone in its channel and number, or only to receive_name when one is given.
		private Reply Chat(Request r)
		{
			if (!r.Me.CanSpeak)
				return Fail(ROLE_STATUS_NOT_VALID);
			if (r.S("content") == string.Empty)
				return Fail(INPUT_DATA_FIELD_ERROR);
			ChatLines.Add(new ChatLine { Id = ++lastId, Channel = r.I("channel"), ChannelNo = r.I("channelNo"), Sender = r.Me, ReceiveName = r.S("receive_name"), Content = r.S("content") });
			return Ok();
		}

		// The lines after last_character_chat_id; the player's own lines are left out, since the game shows them as it sends
		// them. last_character_chat_id comes back as the newest line of the channel seen so far.
		private Reply GetChat(Request r)
		{
			List<ChatLine> newer = ChatLines.Where(c => c.Channel == r.I("channel") && c.ChannelNo == r.I("channelNo") && c.Id > r.I("last_character_chat_id")).ToList();
			List<ChatLine> shown = newer.Where(c => c.Sender != r.Me && (c.ReceiveName == string.Empty || c.ReceiveName == r.Me.Nickname)).ToList();
			return Ok(new { chat_content = shown.Select(c => c.Content), last_character_chat_id = newer.Count > 0 ? newer[newer.Count - 1].Id : r.I("last_character_chat_id") });
		}

		private Reply GetFriendList(Request r)
		{
			return Ok(new { page_count = PageCount(r.Me.Friends.Count, r.I("page_size")), friend_info = Page(r.Me.Friends, r.I("page_no"), r.I("page_size")).Select(f => new { friend_id = f.Id, nickname = f.Nickname }) });
		}

		private Reply NewFriend(Request r)
		{
			Account friend = FindNickname(r.S("nickname"));
			if (friend == null)
				return Fail(NICK_NAME_NOT_EXIST);
			if (r.Me.Friends.Contains(friend))
				return Fail(NICK_NAME_IS_IN);
			r.Me.Friends.Add(friend);
			return Ok();
		}

		private Reply DeleteFriend(Request r)
		{
			Account friend = FindNickname(r.S("nickname"));
			if (friend == null)
				return Fail(FRIEND_NAME_NOT_EXIST);
			r.Me.Friends.Remove(friend);
			return Ok();
		}

		// A player edits only his own information.
		private Reply SavePersonalInfo(Request r)
		{
			r.Me.ChurchName = r.S("church_name");
			r.Me.GroupName = r.S("group_name");
			r.Me.SelfIntroduction = r.S("self_introduction");
			return Ok();
		}

		private Reply GetPersonalInfo(Request r)
		{
			Account account = r.S("nickname") == string.Empty ? r.Me : FindNickname(r.S("nickname"));
			if (account == null)
				return Fail(NICK_NAME_NOT_EXIST);
			return Ok(new { church_name = account.ChurchName, group_name = account.GroupName, self_introduction = account.SelfIntroduction });
		}

		private Reply MtGetKey(Request r)
		{
			r.Me.GameKey = RandomText(16);
			return Ok(new { key = r.Me.GameKey });
		}

		// A score counts only with the key MtGetKey gave out last, once; the highest score is kept.
		private Reply MtSetHighestScore(Request r)
		{
			if (r.Me.GameKey == null || r.S("key") != r.Me.GameKey)
				return Fail(INPUT_DATA_FIELD_ERROR);
			r.Me.GameKey = null;
			r.Me.HighestScore = Math.Max(r.Me.HighestScore, r.I("score"));
			return Ok();
		}

		// The player's own highest score and those of his friends, as texts.
		private Reply MtGetFriendScore(Request r)
		{
			List<Account> players = new List<Account> { r.Me };
			players.AddRange(r.Me.Friends.Where(f => f != r.Me));
			return Ok(new { nickname = players.Select(a => a.Nickname), score = players.Select(a => a.HighestScore.ToString()) });
		}

		private static string ForLanguage(Dictionary<string, string> texts, string language)
		{
			string text;
			return texts.TryGetValue(language, out text) ? text : texts.GetValueOrDefault("en", string.Empty);
		}

		// page_no counts from 1; a page_size below 1 means everything.
		private static IEnumerable<T> Page<T>(IEnumerable<T> items, int pageNo, int pageSize)
		{
			return pageSize < 1 ? items : items.Skip((Math.Max(pageNo, 1) - 1) * pageSize).Take(pageSize);
		}

		private static int PageCount(int count, int pageSize)
		{
			return pageSize < 1 ? 1 : (count + pageSize - 1) / pageSize;
		}

		private static string Now()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		private string RandomText(int length)
		{
			const string letters = "abcdefghijklmnopqrstuvwxyz0123456789";
			char[] text = new char[length];
			for (int i = 0; i < length; i++)
				text[i] = letters[random.Next(letters.Length)];
			return new string(text);
		}
	}
}
