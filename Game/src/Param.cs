/// 各项Api中用到的上傳參數
public class Param
{
	/// <summary>
	/// Sent with every request. HttpBot fills it, and HttpCache.request fills it from its cached
	/// login token when it is null or empty. In every subclass the field names are the JSON keys,
	/// so renaming a field changes what is sent.
	/// </summary>
	public string token;
}

public class PCheckAccountExist : Param
{
	public string account;
}

public class PRegisterAccount : Param
{
	public string account;
	public string password;
}

/// <summary>
/// HttpBot leaves platform unset, so it is sent as null.
/// </summary>
public class PAccountLogin : Param
{
	public string account;
	public string password;
	public string platform;
}


/// <summary>
/// HttpBot sends the same password as both old and new.
/// </summary>
public class PPasswordUpdate : Param
{
	public string account;
	public string passwd_old;
	public string passwd_new;
}


public class PBindSocialNetworkAccount : Param
{
	public string fb;
	public string twitter;
}


public class PSetLang : Param
{
	public int lang;
}


public class PSetCharacterName : Param
{
	public string nickname;
}


public class PSetAvatar : Param
{
	public int use_model;
}


public class PSendMsg : Param
{
	public string receiver_name;
	public string subject;
	public string content;
}


/// <summary>
/// HttpBot requests page 1 with 10 entries.
/// </summary>
public class PGetMsgInbox : Param
{
	public int page_no;
	public int page_size;
}


public class PSetMsgRead : Param
{
	public int msg_id;
}


public class PDeleteMsg : Param
{
	public int character_mail_id;
}


public class PGetCharacter : Param
{
	public string nickname;
}


public class PSetCharacter : Param
{
	public int spirit;
	public int total_spirit;
	public int medal;
	public int prayer;
	public int use_model;
}


/// <summary>
/// HttpBot sets church 0, page 1 and size 10, and leaves language null.
/// </summary>
public class PGetPrayersByChurch : Param
{
	public int church_id;
	public int page_no;
	public int page_size;
	public string language;
}


public class PPray : Param
{
	public int church_id;
	public string content;
	public string language;
}


public class PPrayCare : Param
{
	public int id;
}


public class PSetNotification : Param
{
	public string nickname;
	public int type;
	public int value;
}


public class PGetNotification : Param
{
	public int last_id;
	public int max_return;
}


public class PBroadcast : Param
{
	public string language;
}


public class PMarquee : Param
{
	public string language;
}


/// <summary>
/// HttpBot does not set receive_name, so its chat messages are sent without one.
/// </summary>
public class PChat : Param
{
	public int channel;
	public int channelNo;
	public string content;
	public string receive_name;
}


public class PGetChat : Param
{
	public int channel;
	public int last_character_chat_id;
	public int channelNo;
}


public class PGetPrayNameList : Param
{
	public int last_pray_id;
	public int previous_row_count;
	public string language;
}


public class PGetFriendList : Param
{
	public int page_no;
	public int page_size;
}


public class PNewFriend : Param
{
	public string nickname;
}


/// <summary>
/// Used for DeleteFriend requests in HttpBot.
/// </summary>
public class PDeletelFriend : Param
{
	public string nickname;
}


public class PGetPrayerListByNickname : Param
{
	public string nickname;
	public int page_no;
	public int page_size;
	public string language;
}


public class PSavePersonalInfo : Param
{
	public string nickname;
	public string church_name;
	public string group_name;
	public string self_introduction;
}


public class PGetPersonalInfo : Param
{
	public string nickname;
}


/// <summary>
/// Carries only the inherited token.
/// </summary>
public class PMtGetKey : Param
{
}


/// <summary>
/// HttpBot sends this with key null and score 0.
/// </summary>
public class PMtSetHighestScore : Param
{
	public string key;
	public int score;
}


/// <summary>
/// Carries only the token, like PMtGetKey.
/// </summary>
public class PMtGetFriendScore : Param
{
}
