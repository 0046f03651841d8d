// Builders for the mail, friends, chat and prayer tests: the panels and rows these jobs instantiate, with the children
// and inspector fields their scripts look up, as the prefabs hold them; and a second player on the same server.
using UnityEngine;

public static class ChurchPanels8
{
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<UILabel>();
	}

	static UIInput Input(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UIInput>();
	}

	// The prefabs of the church panels of these jobs.
	public static void Register()
	{
		EngineHost.RegisterPrefab("Prefab/Mail/UIMail", Mail);
		EngineHost.RegisterPrefab("Prefab/Mail/MailItem", MailItem);
		EngineHost.RegisterPrefab("Prefab/Friend/UIFriend", Friend);
		EngineHost.RegisterPrefab("Prefab/Friend/Player01", FriendRow);
		EngineHost.RegisterPrefab("Prefab/Friend/Pray01", FriendPrayer);
		EngineHost.RegisterPrefab("Prefab/ChatRoom/UIChatRoom", ChatRoom);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPray", Pray);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPrayList", PrayList);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPray look", PrayLook);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetEffectControl", () => Obj("GetEffectControl").AddComponent<GetEffectControl>().gameObject);
	}

	// A fresh player in the church with these panels; the church's own first requests are answered.
	public static SceneChurch Enter(string nickname)
	{
		SceneChurch church = Church.Enter(nickname);
		Register();
		return church;
	}

	// Another registered player (as on another device); HttpCache keeps the church player's token. Returns his token.
	public static string Other(string nickname)
	{
		string mine = HttpCache.Instance.token;
		TestWorld.NewPlayer(nickname);
		string token = HttpCache.Instance.token;
		HttpCache.Instance.token = mine;
		return token;
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	static GameObject Mail()
	{
		GameObject root = Obj("UIMail");
		UIMailControl mail = root.AddComponent<UIMailControl>();
		mail.m_UIGrid = Obj("Grid", root).AddComponent<UIGrid>();
		mail.m_TipLabel = Label("NoMail", root, false);
		UIMailLookControl look = Obj("MailLook", root, false).AddComponent<UIMailLookControl>();
		look.m_UIMailControl = mail;
		look.m_SenderLabel = Label("Sender", look.gameObject);
		look.m_TitelLabel = Label("Subject", look.gameObject);
		look.m_ContentLabel = Label("Content", look.gameObject);
		mail.m_UIMailLookControl = look;
		UIMailSendControl send = Obj("MailSend", root, false).AddComponent<UIMailSendControl>();
		send.Name_Input = Input("Name_Input", send.gameObject);
		send.Title_Input = Input("Title_Input", send.gameObject);
		send.Content_Input = Input("Content_Input", send.gameObject);
		mail.m_UIMailSendControl = send;
		return root;
	}

	static GameObject MailItem()
	{
		GameObject row = Obj("MailItem");
		row.AddComponent<BoxCollider>();
		UIMailItemControl item = row.AddComponent<UIMailItemControl>();
		item.m_SenderLabel = Label("Sender", row);
		item.m_TitelLabel = Label("Subject", row);
		item.m_DateLabel = Label("Date", row);
		item.m_IsReadLabel = Label("Read", row, false);
		item.m_NoReadLabel = Label("Unread", row, false);
		return row;
	}

	static GameObject Friend()
	{
		GameObject root = Obj("UIFriend");
		UIFriendControl friend = root.AddComponent<UIFriendControl>();
		friend.m_NowCount = Label("Count", root);
		friend.m_TipLabel = Label("NoFriendTip", root, false);
		friend.m_UIGrid = Obj("FriendGrid", root).AddComponent<UIGrid>();
		friend.m_PrayGrid = Obj("PrayGrid", root).AddComponent<UIGrid>();
		friend.m_ScrollBarFriend = Obj("FriendScroll", root).AddComponent<UIScrollBar>();
		friend.m_ScrollBarPray = Obj("PrayScroll", root).AddComponent<UIScrollBar>();
		friend.NoFriendLabel = Label("NoFriend", root, false);
		friend.NoFriendPrayLabel = Label("NoFriendPray", root, false);
		GameObject self = Obj("Self", root);
		friend.m_SelfchurchLabel = Label("SelfChurch", self);
		friend.m_SelfteamLabel = Label("SelfTeam", self);
		friend.m_SelfinfoLabel = Label("SelfInfo", self);
		friend.m_Editinfo = Obj("EditInfo", root, false);
		friend.m_churchLabel = Label("Church", friend.m_Editinfo);
		friend.m_teamLabel = Label("Team", friend.m_Editinfo);
		friend.m_infoLabel = Label("Info", friend.m_Editinfo);
		friend.m_AddFriend = Obj("AddFriend", root, false);
		friend.m_InputFriendName = Input("FriendName", friend.m_AddFriend);
		GameObject title = Obj("FriendInfoTitle", root);
		title.AddComponent<UIToggle>();
		Label("Title", title);
		friend.FriendInfos = Obj("FriendInfos", root);
		friend.m_FriendunionLabel = Label("Church", friend.FriendInfos);
		friend.m_FriendteamLabel = Label("Team", friend.FriendInfos);
		friend.m_FriendinfoLabel = Label("Info", friend.FriendInfos);
		friend.m_FriendSpirit = Label("Spirit", friend.FriendInfos);
		friend.m_FriendTotalSpiit = Label("TotalSpirit", friend.FriendInfos);
		friend.m_FriendPrayCount = Label("Prayers", friend.FriendInfos);
		friend.m_BadgeLv = Label("Badge", friend.FriendInfos);
		friend.m_FriendUseModel = Obj("Avatar", friend.FriendInfos).AddComponent<UISprite>();
		return root;
	}

	static GameObject FriendRow()
	{
		GameObject row = Obj("Player01");
		row.AddComponent<BoxCollider>();
		row.AddComponent<UIToggle>();
		row.AddComponent<FriendClick>().m_FriendName = Label("Name", row);
		return row;
	}

	static GameObject FriendPrayer()
	{
		GameObject row = Obj("Pray01");
		FriendPrayListClick prayer = row.AddComponent<FriendPrayListClick>();
		prayer.m_FriendTime = Label("Time", row);
		prayer.m_FriendContent = Label("Content", row);
		prayer.m_BtnCare = Obj("BtnCare", row);
		return row;
	}

	static GameObject ChatRoom()
	{
		GameObject root = Obj("UIChatRoom");
		UIChatRoomControl room = root.AddComponent<UIChatRoomControl>();
		room.m_table = Obj("Table", root).AddComponent<UITable>();
		room.m_ChatInput = Input("ChatInput", root);
		room.m_ChannelNo = Input("ChannelNo", root);
		room.m_MainLebelNo = Label("Channel", root);
		GameObject line = Obj("ChatLine", null, false);
		line.AddComponent<BoxCollider>();
		UIChatRoomItemControl item = line.AddComponent<UIChatRoomItemControl>();
		item.m_NameLabel = Label("Name", line);
		item.m_ChatLabel = Label("Text", line);
		item.m_UIMailIcon = Obj("MailIcon", line, false);
		room.m_ChatObject = line;
		return root;
	}

	// The prayer window: ten default prayers "Test001".."Test0010" (the names its script looks up), the input and send.
	static GameObject Pray()
	{
		GameObject root = Obj("UIPray");
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = Obj("Test00" + i, root);
			Label("Label_DefaultPray", button).gameObject.AddComponent<UILocalize>();
		}
		UIPray pray = root.AddComponent<UIPray>();
		pray.m_Inputpray = Input("Input_Content", root);
		pray.m_BtnSend = Obj("BtnSend", root);
		pray.m_SendNeedCost = 10;
		pray.m_ShowNeedCost = Label("Cost", root);
		return root;
	}

	// The prayer wall: five rows a page, the page number, and the row each prayer is shown in.
	static GameObject PrayList()
	{
		GameObject root = Obj("UIPrayList");
		UIPrayList list = root.AddComponent<UIPrayList>();
		list.ItemCount = 5;
		list.m_prayGrid = Obj("Grid", root).AddComponent<UIGrid>();
		Label("Page", root).text = "1";
		GameObject row = Obj("PrayItem");
		row.AddComponent<BoxCollider>();
		foreach (string name in new[] { "LabelDate", "LabelName", "LabelContent", "LabelTimes" })
			Label(name, row);
		row.AddComponent<UIPrayItemLook>();
		list.PrayItem = row;
		return root;
	}

	static GameObject PrayLook()
	{
		GameObject root = Obj("UIPrayLook");
		UIPrayLook look = root.AddComponent<UIPrayLook>();
		look.nickName = Label("Name", root);
		look.Date = Label("Date", root);
		look.Content = Label("Content", root);
		look.m_BtnReceive = Obj("BtnCare", root);
		return root;
	}
}
