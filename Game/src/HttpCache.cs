/*
 * Singleton that maps each request type to a relative API path and a response object. request
 * turns a Param into JSON with LitJson, fills in a missing token and posts it through
 * HttpRequestUtil. processResponse parses a reply into the registered object and stores it back.
 * It keeps the login token, then hands the result to the caller's callback or to SceneCommon. init
 * must run first, since the table is created only there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Registry entry holding the path appended to the API base and the latest parsed response for one
/// request type.
/// </summary>
public class HttpRequestData
{
	public DateTime time;
	public string relativePath;
	public IDynamicData responseData;
	public HttpRequestData(IDynamicData responseData)
	{
		this.responseData = responseData;
	}
}

public class HttpCache : Singleton<HttpCache>
{
	public string token = string.Empty;
	public string account = string.Empty;
	private Dictionary<HttpRequestInfoTYPE,HttpRequestData> data;
	/// <summary>
	/// Static, so only the first init call on any instance builds the table.
	/// </summary>
	private static bool alreadyInit = false;

	public void init()
	{
		if (!alreadyInit) {
			data = new Dictionary<HttpRequestInfoTYPE, HttpRequestData> ();
			register (HttpRequestInfoTYPE.AccountLogin, new AccountLogin (), "account/account_login.php");
			register (HttpRequestInfoTYPE.RegisterAccount, new RegisterAccount (), "account/regs_account_01.php");
			register (HttpRequestInfoTYPE.PasswordUpdate, new PasswordUpdate (), "account/password_update.php");
			register (HttpRequestInfoTYPE.BindSocialNetworkAccount, new BindSocialNetworkAccount (), "account/bind_social_network_account.php");
			register (HttpRequestInfoTYPE.SetLang, new SetLang (), "account/set_lang.php");
			register (HttpRequestInfoTYPE.GetMemberInfo, new GetMemberInfo (), "character/get_member_info.php");
			register (HttpRequestInfoTYPE.SetCharacterName, new SetCharacterName (), "character/regs_account_02.php");
			register (HttpRequestInfoTYPE.SetCareer, new SetCareer (), "character/set_career.php");
			register (HttpRequestInfoTYPE.RankCharacter, new RankCharacter (), "character/rank_character.php");
			register (HttpRequestInfoTYPE.SetAvatar, new SetAvatar (), "character/set_avatar.php");
			register (HttpRequestInfoTYPE.SearchCharacter, new SearchCharacter (), "character/search_character.php");
			register (HttpRequestInfoTYPE.SetMedal, new SetMedal (), "character/set_medal.php");
			register (HttpRequestInfoTYPE.SendMsg, new SendMsg (), "character_mail/send_msg.php");
			register (HttpRequestInfoTYPE.GetMsgInbox, new GetMsgInbox (), "character_mail/get_msg_inbox.php");
			register (HttpRequestInfoTYPE.SetMsgRead, new SetMsgRead (), "character_mail/set_msg_read.php");
			register (HttpRequestInfoTYPE.BuyStoreItem, new BuyStoreItem (), "character_inventory/buy_storeitem.php");
			register (HttpRequestInfoTYPE.GetCharacterInventory, new GetCharacterInventory (), "character_inventory/get_character_inventory.php");
			register (HttpRequestInfoTYPE.DedicateTreasury, new DedicateTreasury (), "character_inventory/dedicate_treasure.php");
			register (HttpRequestInfoTYPE.GetCharacter, new GetCharacter (), "character/get_character.php");
			register (HttpRequestInfoTYPE.SetCharacter, new SetCharacter (), "character/set_character.php");
			register (HttpRequestInfoTYPE.GetPrayersByChurch, new GetPrayersByChurch (), "church_pray/get_prayers_by_church.php");
			register (HttpRequestInfoTYPE.Pray, new Pray (), "church_pray/pray.php");
			register (HttpRequestInfoTYPE.PrayCare, new PrayCare (), "church_pray/pray_care.php");
			register (HttpRequestInfoTYPE.SetNotification, new SetNotification (), "system/set_notification.php");
			register (HttpRequestInfoTYPE.GetNotification, new GetNotification (), "system/get_notification.php");
			register (HttpRequestInfoTYPE.GetWorship, new GetWorship (), "system/get_worship.php");
			register (HttpRequestInfoTYPE.Broadcast, new Broadcast (), "system/broadcast.php");
			register (HttpRequestInfoTYPE.Marquee, new Marquee (), "system/marquee.php");
			register (HttpRequestInfoTYPE.GetChat, new GetChat (), "character_chat/get_chat.php");
			register (HttpRequestInfoTYPE.Chat, new Chat (), "character_chat/chat.php");
			register (HttpRequestInfoTYPE.DeleteMsg, new DeleteMsg (), "character_mail/delete_msg.php");
			register (HttpRequestInfoTYPE.GetPrayNameList, new GetPrayNameList (), "church_pray/get_prayer_name_list.php");
			register (HttpRequestInfoTYPE.GetFriendList, new GetFriendList (), "friend/get_friend_list.php");
			register (HttpRequestInfoTYPE.NewFriend, new NewFriend (), "friend/new_friend.php");
			register (HttpRequestInfoTYPE.DeleteFriend, new DeletelFriend (), "friend/delete_friend.php");
			register (HttpRequestInfoTYPE.GetPrayerListByNickname, new GetPrayerListByNickname (), "church_pray/get_prayer_list_by_nickname.php");
			register (HttpRequestInfoTYPE.SavePersonalInfo, new SavePersonalInfo (), "character/save_personal_info.php");
			register (HttpRequestInfoTYPE.GetPersonalInfo, new GetPersonalInfo (), "character/get_personal_info.php");
			register (HttpRequestInfoTYPE.MedalRank, new MedalRank (), "character/medal_rank.php");
			register (HttpRequestInfoTYPE.MtGetKey, new MtGetKey (), "character/mt_get_key.php");
			register (HttpRequestInfoTYPE.MtSetHighestScore, new MtSetHighestScore (), "character/mt_set_highest_score.php");
			register (HttpRequestInfoTYPE.MtGetFriendScore, new MtGetFriendScore (), "character/mt_get_friend_score.php");
			alreadyInit = true;
		}
	}

	public void register(HttpRequestInfoTYPE eType,IDynamicData responseData,string relativePath)
	{
		HttpRequestData hrd = new HttpRequestData(responseData);
		hrd.relativePath = relativePath;
		// Dictionary.Add throws on a duplicate key, so each type can be registered only once.
		data.Add(eType,hrd);
	}

	/// <summary>
	/// Runs the test hook of the stored login response only.
	/// </summary>
	public void accessToken()
	{
		data [HttpRequestInfoTYPE.AccountLogin].responseData.test ();
	}

	public void test(HttpRequestInfoTYPE type)
	{
		data [type].responseData.test ();
	}

	private string getParameter(object requestParameter)
	{
		if (requestParameter == null) 
		{
			return string.Empty;
		}
		// LitJson writes public fields by name, so Param field names become the JSON keys.
		return LitJson.JsonMapper.ToJson (requestParameter);
	}

	public void request(HttpRequestInfoTYPE type,object requestParameter,Action<HttpRequestInfoTYPE, IDynamicData> inCallback = null,bool inShiwConnectUI = true)
	{
		// checkValid returns false, so every call takes the posting branch.
		if (this.checkValid (type)) {
		} 
		else
		{
			// Non-login types with no parameters still get an empty Param so a token can be
			// attached. A login call keeps whatever it was given.
			bool needDefaultParam = type != HttpRequestInfoTYPE.AccountLogin && requestParameter == null;
			if (needDefaultParam)
			{
				requestParameter = new Param ();
			}
			// Param.token 如果參參數沒帶入token時,httpcache會自動帶入token
			if ((requestParameter as Param).token == null || (requestParameter as Param).token.Equals(string.Empty))
			{
				(requestParameter as Param).token = this.token;
			}
			// The path comes from the registry, so an unregistered type throws
			// KeyNotFoundException here.
			HttpRequestUtil.instance.post (type, getRelativePath(type), getParameter (requestParameter), inCallback, inShiwConnectUI);
		}
	}

	public void processResponse(HttpRequestInfoTYPE type,string response, Action<HttpRequestInfoTYPE, IDynamicData> inCallback)
	{
		IDynamicData dynamicData = data[type].responseData;
		// The parser may return a different object. Storing it back keeps data holding the latest
		// reply for test and accessToken.
		dynamicData = dynamicData.parseFromRestfulAPI (response) as IDynamicData;
		data[type].responseData = dynamicData;
		if (HttpConfig.enableProcessResponse) 
		{
			Debug.Log ("HttpCache.processResponse " + type);
			dynamicData.log ();
		}
		if (type == HttpRequestInfoTYPE.AccountLogin) 
		{
			AccountLogin al = dynamicData as AccountLogin;
			// Caching the login token lets later requests that carry no token be filled in
			// automatically.
			token = al.token;
		}

		// Without a callback, the reply goes to the scene-wide handler on SceneCommon.instance.
		if (inCallback != null)
			inCallback (type, dynamicData);
		else
			SceneCommon.instance.processHttpResponse (type, dynamicData);
	}

	public void test()
	{
		foreach (KeyValuePair<HttpRequestInfoTYPE,HttpRequestData> item in data) 
		{
			// Login is skipped here; accessToken covers it.
			if (!item.Key.Equals (HttpRequestInfoTYPE.AccountLogin)) 
			{
				item.Value.responseData.test ();
			}
		}
	}

	bool checkValid(HttpRequestInfoTYPE type)
	{
		return false;
	}

	void testAPI(HttpRequestInfoTYPE type)
	{
	}

	private string getRelativePath(HttpRequestInfoTYPE type)
	{
		return data [type].relativePath;
	}
}
