// The prefabs the game loads with Resources.Load, as the engine stand-in builds them when a path is first asked for:
// each holds only the children, components and inspector values that its scripts look up. A path not built here (art,
// an effect nothing reads) loads as a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] Sheep = { "Sheep_Green", "Sheep_Purple", "Sheep_Red", "Sheep_Blue", "Sheep_Yellow" };

	static void RegisterPrefabs()
	{
		foreach (string sheep in Sheep)
		{
			string name = sheep;
			EngineHost.RegisterPrefab("Model/" + name, () => SheepModel(name));
		}
		for (int i = 0; i < 4; i++)
		{
			string name = "NPCPastor" + i;
			EngineHost.RegisterPrefab("Model/" + name, () => Pastor(name));
		}
		EngineHost.RegisterPrefab("Model/Ugly_NPC", () => Ugly("Ugly_NPC"));
		EngineHost.RegisterPrefab("Model/Ugly_NPC1", () => Ugly("Ugly_NPC1"));
		foreach (string effect in new[] { "Ugly_NPC_attack", "Ugly_NPC_hit", "Ugly_NPC_dead" })
		{
			string name = effect;
			EngineHost.RegisterPrefab("Effect/Ugly/" + name, () => Effect(name));
		}
		foreach (Type modes in new[] { typeof(SoundManage.UIMode), typeof(SoundManage.ObjMode), typeof(SoundManage.BMGMode) })
		{
			foreach (string name in Enum.GetNames(modes))
			{
				string sound = name;
				if (sound != "Node")
					EngineHost.RegisterPrefab("Audio/" + sound, () => Obj(sound).AddComponent<AudioSource>().gameObject);
			}
		}
		EngineHost.RegisterPrefab("Prefab/UI/UISystemNotice", SystemNotice);
		EngineHost.RegisterPrefab("Prefab/UI/UglyNpcShowText", () => Label("TeleportPlace", Obj("UglyNpcShowText")).transform.parent.gameObject);
		EngineHost.RegisterPrefab("Prefab/Mail/UIMail", Mail);
		EngineHost.RegisterPrefab("Prefab/Mail/MailItem", MailItem);
		EngineHost.RegisterPrefab("Prefab/Friend/UIFriend", Friend);
		EngineHost.RegisterPrefab("Prefab/Friend/Player01", FriendRow);
		EngineHost.RegisterPrefab("Prefab/Friend/Pray01", FriendPrayer);
		EngineHost.RegisterPrefab("Prefab/ChatRoom/UIChatRoom", ChatRoom);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPray", Pray);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPrayList", PrayList);
		EngineHost.RegisterPrefab("Prefab/Pray/UIPray look", PrayLook);
		EngineHost.RegisterPrefab("Prefab/Church/Name", NameTag);
		EngineHost.RegisterPrefab("Prefab/Church/UITeleport", TeleportMenu);
		EngineHost.RegisterPrefab("Prefab/Church/TeleportText", TeleportText);
		EngineHost.RegisterPrefab("Prefab/Church/UIBibleverse", Bibleverse);
		EngineHost.RegisterPrefab("Prefab/Treasury/UITreasury", Treasury);
		EngineHost.RegisterPrefab("Prefab/Staff/UIPastor", Staff);
		EngineHost.RegisterPrefab("Prefab/Staff/UIBadge", Badges);
		EngineHost.RegisterPrefab("Prefab/Option/UIOption", OptionPanel);
		EngineHost.RegisterPrefab("Prefab/Role/UIRole", RolePanel);
		EngineHost.RegisterPrefab("Prefab/Teaching/TeachingReward", TeachingGift);
		EngineHost.RegisterPrefab("Prefab/Teaching/NewTeaching03", BeginnerPages);
		EngineHost.RegisterPrefab("Prefab/Store/item", StoreCell);
		EngineHost.RegisterPrefab("Store/UIContent", StoreList);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetEffectControl", EffectControl);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetItemEffect", ItemEffect);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItemEffect", DedicateEffect);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItem", () => Obj("DedicateItem").AddComponent<UISprite>().gameObject.AddComponent<DedicateItem>().gameObject);
		EngineHost.RegisterPrefab("Object/LuckBox", () => Obj("LuckBox", null, "OpenUI").AddComponent<BoxCollider>().gameObject);
		EngineHost.RegisterPrefab("Object/LuckBoxUI", () => Obj("LuckBoxUI").AddComponent<TweenScale>().gameObject);
	}

	// An input with the label that shows what is typed.
	static UIInput Input(string name, GameObject parent)
	{
		UIInput input = Obj(name, parent).AddComponent<UIInput>();
		input.label = Label("Label", input.gameObject);
		return input;
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	// A button whose panel hands on its clicks through the UIEventListener it finds on it.
	static GameObject Listened(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIEventListener>();
		return go;
	}

	// A tween the scripts play: off until then.
	static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	// A tab of a panel that tints the chosen tab's title: a toggle of the group whose change whitens its title (the
	// panel's setColorWhite) and whose tap then tints it (setColorLabel); the tab shown first has its title tinted.
	static UIToggle Tab(string name, GameObject parent, MonoBehaviour panel, int group, bool first)
	{
		UIToggle toggle = Obj(name, parent).AddComponent<UIToggle>();
		toggle.group = group;
		toggle.startsActive = first;
		UILabel title = Label("Title", toggle.gameObject);
		if (first)
			title.color = new Color32(255, 85, 0, 255);
		toggle.onChange.Add(Call(panel, "setColorWhite", Arg(title)));
		Wire(toggle.gameObject, Call(panel, "setColorLabel", Arg(title)));
		return toggle;
	}

	// A sheep model: tagged Player, moved by its CharacterController, its name tag over "head", the medal-10 effect.
	static GameObject SheepModel(string name)
	{
		GameObject sheep = Obj(name, null, "Player");
		sheep.AddComponent<CharacterController>();
		sheep.AddComponent<Animation>();
		Obj("head", sheep).transform.localPosition = new Vector3(0f, 1f, 0f);
		Obj("Owen_07", sheep);
		sheep.AddComponent<PlayerName>();
		return sheep;
	}

	// A pastor model: tapped like an object, walked by its agent, its name tag over "head"; the turn it makes once it
	// has taught ends with its going.
	static GameObject Pastor(string name)
	{
		GameObject pastor = Obj(name, null, "OpenUI");
		pastor.AddComponent<NavMeshAgent>();
		pastor.AddComponent<Animation>();
		pastor.AddComponent<CapsuleCollider>();
		Obj("head", pastor).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		NPCName tag = pastor.AddComponent<NPCName>();
		tag.NPC_Name = "101001";
		tag.LV = "3";
		Tween<TweenRotation>(pastor).onFinished.Add(new EventDelegate(tag.DestroyGameObject));
		return pastor;
	}

	// An ugly monster: tapped as an Npc, walked by its agent through its own state chart.
	static GameObject Ugly(string name)
	{
		GameObject ugly = Obj(name, null, "Npc");
		ugly.AddComponent<NavMeshAgent>();
		ugly.AddComponent<Animation>();
		ugly.AddComponent<AINavigation>();
		ugly.AddComponent<AIUglyEvil>();
		return ugly;
	}

	// A one-shot effect: its particles play, then it goes.
	static GameObject Effect(string name)
	{
		GameObject effect = Obj(name);
		Obj("Particles", effect).AddComponent<ParticleSystem>();
		effect.AddComponent<EffectAutoDestroy>();
		return effect;
	}

	// The system notice: pages through the broadcast images, one item (with its "TextureInfo") each, under its grid.
	static GameObject SystemNotice()
	{
		GameObject notice = Obj("UISystemNotice");
		UIBroadcast broadcast = notice.AddComponent<UIBroadcast>();
		broadcast.Grid = Obj("Grid", notice);
		broadcast.UITextureWeb = new List<UITexture>();
		broadcast.ADItem = Obj("ADItem");
		Obj("TextureInfo", broadcast.ADItem).AddComponent<UITexture>();
		Button("BtnClose", notice, broadcast.BtnClose);
		return notice;
	}

	// The mail window: the inbox grid, the look pane (reply, add the sender as a friend), the send pane (its three
	// inputs and send), write and close.
	static GameObject Mail()
	{
		GameObject root = Obj("UIMail");
		UIMailControl mail = root.AddComponent<UIMailControl>();
		mail.m_UIGrid = Obj("Grid", root).AddComponent<UIGrid>();
		mail.m_TipLabel = Hidden("NoMail", root).AddComponent<UILabel>();
		UIMailLookControl look = Hidden("MailLook", root).AddComponent<UIMailLookControl>();
		look.m_UIMailControl = mail;
		look.m_SenderLabel = Label("Sender", look.gameObject);
		look.m_TitelLabel = Label("Subject", look.gameObject);
		look.m_ContentLabel = Label("Content", look.gameObject);
		Button("BtnReply", look.gameObject, look.OnReSend);
		Button("BtnAddFriend", look.gameObject, mail.OnAddFriend);
		mail.m_UIMailLookControl = look;
		UIMailSendControl send = Hidden("MailSend", root).AddComponent<UIMailSendControl>();
		send.Name_Input = Input("Name_Input", send.gameObject);
		send.Title_Input = Input("Title_Input", send.gameObject);
		send.Content_Input = Input("Content_Input", send.gameObject);
		Button("BtnSend", send.gameObject, send.OnSendMail);
		mail.m_UIMailSendControl = send;
		Button("BtnWrite", root, mail.OnShowMailSend);
		Button("BtnClose", root, mail.OnClose);
		return root;
	}

	// A mail in the inbox: tapped, it shows in the look pane; sender, subject, date, read or not, and delete.
	static GameObject MailItem()
	{
		GameObject row = Obj("MailItem");
		row.AddComponent<BoxCollider>();
		UIMailItemControl item = row.AddComponent<UIMailItemControl>();
		item.m_SenderLabel = Label("Sender", row);
		item.m_TitelLabel = Label("Subject", row);
		item.m_DateLabel = Label("Date", row);
		item.m_IsReadLabel = Hidden("Read", row).AddComponent<UILabel>();
		item.m_NoReadLabel = Hidden("Unread", row).AddComponent<UILabel>();
		Button("BtnDelete", row, item.OnDeleteMail);
		return row;
	}

	// The friends window: the count, the friend and prayer lists with their scroll bars, the player's own info (edit),
	// the edit pane (its church, team and intro inputs, ok, cancel), the add pane (the name, ok, cancel), the tabs self,
	// friend's info (shown first) and friend's prayers, the friend's info (delete, send a mail), add and close.
	static GameObject Friend()
	{
		GameObject root = Obj("UIFriend");
		UIFriendControl friend = root.AddComponent<UIFriendControl>();
		friend.m_NowCount = Label("Count", root);
		friend.m_TipLabel = Hidden("NoFriendTip", root).AddComponent<UILabel>();
		friend.m_UIGrid = Obj("FriendGrid", root).AddComponent<UIGrid>();
		friend.m_PrayGrid = Obj("PrayGrid", root).AddComponent<UIGrid>();
		friend.m_ScrollBarFriend = Obj("FriendScroll", root).AddComponent<UIScrollBar>();
		friend.m_ScrollBarPray = Obj("PrayScroll", root).AddComponent<UIScrollBar>();
		friend.NoFriendLabel = Hidden("NoFriend", root).AddComponent<UILabel>();
		friend.NoFriendPrayLabel = Hidden("NoFriendPray", root).AddComponent<UILabel>();
		GameObject self = Obj("Self", root);
		friend.m_SelfchurchLabel = Label("SelfChurch", self);
		friend.m_SelfteamLabel = Label("SelfTeam", self);
		friend.m_SelfinfoLabel = Label("SelfInfo", self);
		Button("BtnEditinfo", self, friend.BtnEditinfo);
		friend.m_Editinfo = Hidden("EditInfo", root);
		friend.m_churchLabel = Input("Church", friend.m_Editinfo).label;
		friend.m_teamLabel = Input("Team", friend.m_Editinfo).label;
		friend.m_infoLabel = Input("Info", friend.m_Editinfo).label;
		Button("BtnOK", friend.m_Editinfo, friend.OnReturnEditinfo);
		Button("BtnCancel", friend.m_Editinfo, friend.BtnCancel);
		friend.m_AddFriend = Hidden("AddFriend", root);
		friend.m_InputFriendName = Input("FriendName", friend.m_AddFriend);
		Button("BtnOK", friend.m_AddFriend, friend.OnReturnAddFriend);
		Button("BtnCancel", friend.m_AddFriend, friend.BtnCancel);
		Tab("SelfTitle", root, friend, 1, false).onChange.Add(new EventDelegate(friend.OnToggleSelf));
		Tab("FriendInfoTitle", root, friend, 1, true).onChange.Add(new EventDelegate(friend.OnToggleFriendInfo));
		Tab("FriendPrayTitle", root, friend, 1, false).onChange.Add(new EventDelegate(friend.OnToggleFriendPray));
		friend.FriendInfos = Obj("FriendInfos", root);
		friend.m_FriendunionLabel = Label("Church", friend.FriendInfos);
		friend.m_FriendteamLabel = Label("Team", friend.FriendInfos);
		friend.m_FriendinfoLabel = Label("Info", friend.FriendInfos);
		friend.m_FriendSpirit = Label("Spirit", friend.FriendInfos);
		friend.m_FriendTotalSpiit = Label("TotalSpirit", friend.FriendInfos);
		friend.m_FriendPrayCount = Label("Prayers", friend.FriendInfos);
		friend.m_BadgeLv = Label("Badge", friend.FriendInfos);
		friend.m_FriendUseModel = Obj("Avatar", friend.FriendInfos).AddComponent<UISprite>();
		Button("BtnDelete", friend.FriendInfos, friend.BtnDelete);
		Button("BtnSendMail", friend.FriendInfos, friend.BtnSendMail);
		Button("BtnAddFriend", root, friend.BtnAddFriend);
		Button("BtnClose", root, friend.BtnClose);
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

	// A friend's prayer: its time and content, and care.
	static GameObject FriendPrayer()
	{
		GameObject row = Obj("Pray01");
		FriendPrayListClick prayer = row.AddComponent<FriendPrayListClick>();
		prayer.m_FriendTime = Label("Time", row);
		prayer.m_FriendContent = Label("Content", row);
		prayer.m_BtnCare = Button("BtnCare", row, prayer.BtnCareButton);
		return row;
	}

	// The chat room: the lines' table, the chat input (a key click as it is typed) and send, the channel input (Enter
	// changes channel) and its label, close; the line prefab (a tap mails its sender).
	static GameObject ChatRoom()
	{
		GameObject root = Obj("UIChatRoom");
		UIChatRoomControl room = root.AddComponent<UIChatRoomControl>();
		room.m_table = Obj("Table", root).AddComponent<UITable>();
		room.m_ChatInput = Input("ChatInput", root);
		room.m_ChatInput.onChange.Add(new EventDelegate(room.OnChangeInput));
		Button("BtnSend", root, room.OnSendMessage);
		room.m_ChannelNo = Input("ChannelNo", root);
		room.m_ChannelNo.onSubmit.Add(new EventDelegate(room.OnChangeChannel));
		room.m_MainLebelNo = Label("Channel", root);
		Button("BtnClose", root, room.OnClose);
		GameObject line = Hidden("ChatLine", null);
		line.AddComponent<BoxCollider>();
		UIChatRoomItemControl item = line.AddComponent<UIChatRoomItemControl>();
		item.m_NameLabel = Label("Name", line);
		item.m_ChatLabel = Label("Text", line);
		item.m_UIMailIcon = Hidden("MailIcon", line);
		room.m_ChatObject = line;
		return root;
	}

	// The prayer window: ten default prayers "Test001".."Test0010" (the names its script looks up; a tap puts one in the
	// input), the input, send and close.
	static GameObject Pray()
	{
		GameObject root = Obj("UIPray");
		UIPray pray = root.AddComponent<UIPray>();
		for (int i = 1; i <= 10; i++)
		{
			GameObject preset = Obj("Test00" + i, root);
			Label("Label_DefaultPray", preset).gameObject.AddComponent<UILocalize>();
			Wire(preset, Call(pray, "BtnDefault", Arg(preset)));
		}
		pray.m_Inputpray = Input("Input_Content", root);
		pray.m_BtnSend = Button("BtnSend", root, pray.BtnSend);
		Button("BtnClose", root, pray.BtnClose);
		pray.m_SendNeedCost = 10;
		pray.m_ShowNeedCost = Label("Cost", root);
		return root;
	}

	// The prayer wall: five rows a page, the page number with next and back (they pass its label), close, and the row
	// each prayer is shown in (a tap opens it).
	static GameObject PrayList()
	{
		GameObject root = Obj("UIPrayList");
		UIPrayList list = root.AddComponent<UIPrayList>();
		list.ItemCount = 5;
		list.m_prayGrid = Obj("Grid", root).AddComponent<UIGrid>();
		UILabel page = Label("Page", root);
		page.text = "1";
		Button("BtnNext", root, Call(list, "NextPage", Arg(page)));
		Button("BtnBack", root, Call(list, "BackPage", Arg(page)));
		Button("BtnClose", root, list.BtnClose);
		GameObject row = Obj("PrayItem");
		row.AddComponent<BoxCollider>();
		foreach (string name in new[] { "LabelDate", "LabelName", "LabelContent", "LabelTimes" })
			Label(name, row);
		row.AddComponent<UIPrayItemLook>();
		list.PrayItem = row;
		return root;
	}

	// A prayer opened from the wall: author, date and text (a tap on it mails the author), care and close.
	static GameObject PrayLook()
	{
		GameObject root = Obj("UIPrayLook");
		root.AddComponent<BoxCollider>();
		UIPrayLook look = root.AddComponent<UIPrayLook>();
		look.nickName = Label("Name", root);
		look.Date = Label("Date", root);
		look.Content = Label("Content", root);
		look.m_BtnReceive = Button("BtnCare", root, look.BtnCare);
		Button("BtnClose", root, look.BtnClose);
		return root;
	}

	static GameObject NameTag()
	{
		GameObject tag = Obj("Name");
		Label("Label", tag);
		Obj("Gem", tag).AddComponent<UISprite>();
		return tag;
	}

	// The menu a portal opens: one button per room, and close.
	static GameObject TeleportMenu()
	{
		GameObject menu = Obj("UITeleport");
		UITeleport teleport = menu.AddComponent<UITeleport>();
		Button("ChurchT", menu, teleport.ChurchT);
		Button("PrayT", menu, teleport.PrayT);
		Button("StaffT", menu, teleport.StaffT);
		Button("TreasuryT", menu, teleport.TreasuryT);
		Button("Close", menu, teleport.ClosePanel);
		return menu;
	}

	static GameObject TeleportText()
	{
		GameObject tip = Obj("TeleportText");
		Label("TeleportTip", tip);
		Label("TeleportPlace", tip);
		return tip;
	}

	// The Bible window: title, heading and passage labels, the scroll bar (at the top; dragged to the end it shows the
	// reward), the reward ("love") button, close.
	static GameObject Bibleverse()
	{
		GameObject window = Obj("UIBibleverse");
		UIChurch church = window.AddComponent<UIChurch>();
		church.m_TitleLabel = Label("Title", window);
		church.m_Label_Main = Label("Main", window);
		church.m_Label_Bible = Label("Passage", window);
		church.m_ScrollBible = Obj("ScrollBar", window).AddComponent<UIScrollBar>();
		church.m_ScrollBible.value = 0f;
		church.m_ScrollBible.onChange.Add(new EventDelegate(church.OnValueChagne));
		church.m_BtnLove = Button("BtnLove", window, church.BtnReward);
		Button("BtnClose", window, church.BtnClose);
		return window;
	}

	// The treasury window: the type tabs (the first shown first), the list "ItemlLsit", the empty-list tip, the scroll
	// bar, the row prefab (name, stock, icon and the count to dedicate, with plus (up to the stock), minus, max and
	// dedicate; max and dedicate pass the icon's name, which is the item id, and dedicate its own position).
	static GameObject Treasury()
	{
		GameObject window = Obj("UITreasury");
		UITreasuryGetItem treasury = window.AddComponent<UITreasuryGetItem>();
		Obj("ItemlLsit", window).AddComponent<UIGrid>();
		treasury.m_ItemTip = Label("ItemTip", window);
		treasury.m_UIScrollBar = Obj("ScrollBar", window).AddComponent<UIScrollBar>();
		EventDelegate.Callback[] types = { treasury.BtnType1, treasury.BtnType2, treasury.BtnType3 };
		for (int i = 0; i < types.Length; i++)
			Tab("BtnType" + (i + 1), window, treasury, 3, i == 0).GetComponent<UIButton>().onClick.Add(new EventDelegate(types[i]));
		Button("BtnClose", window, treasury.BtnClose);
		GameObject row = Obj("TreasuryItem");
		UITreasuryItem item = row.AddComponent<UITreasuryItem>();
		Label("NameLabel", row);
		item.m_ItemValue = Label("Value", row);
		GameObject icon = Obj("ItemICon", row);
		icon.AddComponent<UITexture>();
		item.m_ItemNum = Label("Num", row);
		item.m_ItemNum.text = "0";
		Button("BtnAdd", row, Call(item, "BtnAddItem", Arg(item.m_ItemValue, "text")));
		Button("BtnReduce", row, item.BtnReduceItem);
		Button("BtnMax", row, Call(item, "BtnMaxItem", Arg(icon, "name")));
		GameObject dedicate = Obj("BtnDedicate", row);
		Wire(dedicate, Call(item, "BtnDedicate", Arg(icon, "name"), Arg(dedicate.transform, "position")));
		treasury.TreasuryItem = row;
		return window;
	}

	// A pastor card: "Main" with the name, type and spirit labels, and the hire button shown on an empty slot.
	static GameObject Slot(string name, GameObject parent, string hireTag, EventDelegate.Callback hire)
	{
		GameObject slot = Obj(name, parent);
		GameObject main = Obj("Main", slot);
		foreach (string label in new[] { "Label_Name", "Label_Type", "Label_Spirit" })
			Label(label, main);
		GameObject button = Obj("BtnHire", slot, hireTag);
		if (hire != null)
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate(hire));
		return slot;
	}

	// A candidate on the hire page, named with its index, with its pick button (and that button's label).
	static GameObject Candidate(int i, GameObject parent, string pickTag)
	{
		GameObject card = Obj(i.ToString(), parent);
		foreach (string label in new[] { "Label_Name", "Label_Type", "Label_Spirit", "Label_PastorPrice" })
			Label(label, card);
		GameObject pick = Obj("BtnChangePastor", card, pickTag);
		pick.AddComponent<BoxCollider>();
		pick.AddComponent<UIButton>();
		Label("Label", pick);
		return card;
	}

	// The staff panel: the pastor list (four employed and a hire slot, the change button), the hire page (candidates,
	// new draw, return), close, all tagged "btn" for UIPastor's initAllButton; a pastor's sub-panel with UIPastorClose.
	static GameObject Staff()
	{
		GameObject window = Obj("UIPastor");
		GameObject list = Obj("UIPastorList", window), hire = Obj("UIHire", window);
		UIPastor pastors = window.AddComponent<UIPastor>();
		pastors.Pastor = new GameObject[5];
		for (int i = 0; i < pastors.Pastor.Length; i++)
			pastors.Pastor[i] = Slot("Pastor" + i, list, "btn", null);
		pastors.ChangePastor = new GameObject[6];
		for (int i = 0; i < pastors.ChangePastor.Length; i++)
			pastors.ChangePastor[i] = Candidate(i, hire, "btn");
		Obj("BtnChange", list, "btn");
		Obj("BtnNew", hire, "btn");
		Obj("BtnReturn", hire, "btn");
		Obj("BtnClose", window, "btn");
		pastors.UIPastorList = list;
		pastors.UIHire = hire;
		pastors.IDCount = 3;
		pastors.ID = new int[4];
		pastors.EmployCount = 6;
		pastors.ChangeTime = 1;
		GameObject info = Obj("PastorInfo", window);
		UIPastorClose close = info.AddComponent<UIPastorClose>();
		Button("BtnInfoClose", info, close.BtnClose);
		Button("BtnInfoChange", info, close.BtnChange);
		return window;
	}

	// The newer staff window (UIPastorNew), which no script opens: eight empty slots, six candidates (a pick passes the
	// card and its button), the buttons wired in the inspector; it stands in the church scene, hidden.
	static void StaffNew(GameObject parent)
	{
		GameObject window = Hidden("UIPastorNew", parent);
		GameObject list = Obj("UIPastorList", window), hire = Obj("UIHire", window);
		UIPastorNew staff = window.AddComponent<UIPastorNew>();
		staff.Pastor = new GameObject[8];
		for (int i = 0; i < staff.Pastor.Length; i++)
			staff.Pastor[i] = Slot("Pastor" + i, list, null, staff.HirePastor);
		staff.ChangePastor = new GameObject[6];
		for (int i = 0; i < staff.ChangePastor.Length; i++)
		{
			staff.ChangePastor[i] = Candidate(i, hire, null);
			GameObject pick = staff.ChangePastor[i].transform.Find("BtnChangePastor").gameObject;
			pick.GetComponent<UIButton>().onClick.Add(Call(staff, "ChangePastorList", Arg(staff.ChangePastor[i]), Arg(pick)));
		}
		Button("BtnNew", hire, staff.newPastor);
		Button("BtnReturn", hire, staff.BtnReturn);
		Button("BtnClose", window, staff.BtnClose);
		staff.UIPastorList = list;
		staff.UIHire = hire;
	}

	// The badge panel: the player's total, the shown level and its need, ten badge icons ("Bg" glowing with its
	// TweenColor, "Gem light") and the claim button, which hand their clicks on through their listeners; the players
	// per level; the scroll view; the level-up pictures "Level1".."Level10" that pop up when a badge is claimed.
	static GameObject Badges()
	{
		GameObject window = Obj("UIBadge");
		BadgeControl badges = window.AddComponent<BadgeControl>();
		badges.m_Info02PCTotalSpirit = Label("TotalSpirit", window);
		badges.m_BadgeNeedSpirit = Label("NeedSpirit", window);
		badges.m_BadgePCLevel = Label("Level", window);
		badges.BadgeScrollview = Obj("BadgeScrollview", window);
		badges.BadgeScrollview.AddComponent<BoxCollider>();
		badges.BadgeScrollview.AddComponent<SpringPanel>();
		badges.BadgeIconList = new List<GameObject>();
		badges.BadgePeople = new UILabel[10];
		for (int i = 1; i <= 10; i++)
		{
			GameObject icon = Listened("Badge" + i, badges.BadgeScrollview);
			GameObject bg = Obj("Bg", icon);
			bg.AddComponent<UISprite>();
			Tween<TweenColor>(bg);
			Obj("Gem light", icon);
			badges.BadgeIconList.Add(icon);
			badges.BadgePeople[i - 1] = Label("People", icon);
			Tween<TweenScale>(Obj("Level" + i, window));
		}
		badges.m_ReceiveBtn = Listened("BtnReviceBadge", window);
		badges.m_CloseUIBtn = Button("BtnCloseBadge", window, badges.BtnClose);
		badges.m_CloseUIBtn.AddComponent<UIEventListener>();
		return window;
	}

	// The music and sound switches with their on/off backgrounds, reload, quit and close; the main view ("MainLevel",
	// "UIMain", whose buttons "BtnUI01".."BtnUI04" show the sub pages in its place) and the four sub pages "UI01".."UI04"
	// (hidden), each with its return to the main view.
	static GameObject OptionPanel()
	{
		GameObject panel = Obj("UIOption");
		OptionControl option = panel.AddComponent<OptionControl>();
		option.m_MainLevel = Obj("MainLevel", panel);
		option.m_UIMain = Obj("UIMain", panel);
		option.m_UI01 = Hidden("UI01", panel);
		option.m_UI02 = Hidden("UI02", panel);
		option.m_UI03 = Hidden("UI03", panel);
		option.m_UI04 = Hidden("UI04", panel);
		foreach (GameObject page in new[] { option.m_UI01, option.m_UI02, option.m_UI03, option.m_UI04 })
		{
			Button("BtnReturn", page, option.ShowMain);
			GameObject open = Obj("Btn" + page.name, option.m_UIMain);
			open.AddComponent<BoxCollider>();
			open.AddComponent<UIButtonActivate>().target = page;
			UIButtonActivate hide = open.AddComponent<UIButtonActivate>();
			hide.target = option.m_UIMain;
			hide.state = false;
		}
		option.m_MusicOpenButton = Listened("BtnMusicOpen", panel);
		option.m_MusicCloseButton = Listened("BtnMusicClose", panel);
		option.m_AudioOpenButton = Listened("BtnAudioOpen", panel);
		option.m_AudioCloseButton = Listened("BtnAudioClose", panel);
		option._musicOpenBG = Obj("MusicOpenBG", panel);
		option._musicClosedBG = Obj("MusicClosedBG", panel);
		option._AudioOpenBG = Obj("AudioOpenBG", panel);
		option._AudioClosedBG = Obj("AudioClosedBG", panel);
		Button("BtnReload", panel, option.OnReLoadLogin);
		Button("BtnQuit", panel, option.OnQuitGame);
		Button("BtnClose", panel, option.OnClose);
		return panel;
	}

	// The stats, the five sheep ("1".."5", animated; a drag turns them), the outfit page (its tab shows the price) with a
	// label per outfit and the change button, the badge-effect switch and the players per rank with the level and the
	// spirit it needs; the rank tab (shown first) and the outfit tab show their pages.
	static GameObject RolePanel()
	{
		GameObject panel = Obj("UIRole");
		RoleControl role = panel.AddComponent<RoleControl>();
		role.m_PCLevel = Label("PCLevel", panel);
		role.m_PCName = Label("PCName", panel);
		role.m_Info02PCNowSpirit = Label("NowSpirit", panel);
		role.m_Info02PCTotalSpirit = Label("TotalSpirit", panel);
		role.m_PrayerCount = Label("PrayerCount", panel);
		role.m_BadgeName = Label("BadgeName", panel);
		role.BadgeIconList = new List<GameObject>();
		role.ModelList = new List<GameObject>();
		role.ModelLabelList = new List<GameObject>();
		role.ChangeModelUI = Hidden("ChangeModelUI", panel);
		GameObject models = Obj("Models", panel);
		models.AddComponent<BoxRotation>().RotationObject = models;
		for (int i = 1; i <= 5; i++)
		{
			role.ModelList.Add(Obj(i.ToString(), models));
			role.ModelList[i - 1].AddComponent<Animation>();
			role.ModelLabelList.Add(Listened("Model" + i, role.ChangeModelUI));
			Obj("Checkmark", role.ModelLabelList[i - 1]);
		}
		role.m_ModelInfo = Label("ModelInfo", role.ChangeModelUI);
		role.m_PriceLabel = Label("Price", role.ChangeModelUI);
		role.m_ChangeModelBtn = Listened("BtnChangeModel", role.ChangeModelUI);
		role.m_BadgePCLevel = Label("BadgeLevel", panel);
		role.m_BadgeNeedSpirit = Label("NeedSpirit", panel);
		UIButtonActivate hide = Tab("BtnBadge", panel, role, 2, true).gameObject.AddComponent<UIButtonActivate>();
		hide.target = role.ChangeModelUI;
		hide.state = false;
		hide.GetComponent<UIButton>().onClick.Add(new EventDelegate(role.InitBadgeUI));
		UIButtonActivate show = Tab("BtnOutfit", panel, role, 2, false).gameObject.AddComponent<UIButtonActivate>();
		show.target = role.ChangeModelUI;
		show.GetComponent<UIButton>().onClick.Add(new EventDelegate(role.InitPlayerModelInfo));
		role.BadgeEffectButton = Obj("BadgeEffect", panel);
		role.BadgeEffectButtonOpen = Listened("BtnEffectOpen", role.BadgeEffectButton);
		role.BadgeEffectButtonOpen.AddComponent<UIToggle>();
		role.BadgeEffectButtonClose = Listened("BtnEffectClose", role.BadgeEffectButton);
		role.BadgeEffectButtonClose.AddComponent<UIToggle>();
		role.BadgePeople = new UILabel[10];
		for (int i = 0; i < 10; i++)
			role.BadgePeople[i] = Label("People" + (i + 1), panel);
		Button("BtnClose", panel, role.BtnClose);
		return panel;
	}

	// The tutorial's gift icon.
	static GameObject TeachingGift()
	{
		GameObject gift = Obj("TeachingReward");
		TeachingReward reward = gift.AddComponent<TeachingReward>();
		reward.m_GetButton = Button("BtnGet", gift, reward.TeachingGetRewardEnd);
		return gift;
	}

	// The beginner's pages: each tap on the background turns to the next.
	static GameObject BeginnerPages()
	{
		GameObject overlay = Obj("NewTeaching03");
		Newheadtecth pages = overlay.AddComponent<Newheadtecth>();
		pages.TeachingStepList = new List<GameObject>();
		for (int i = 0; i < 3; i++)
			pages.TeachingStepList.Add(Obj("Page" + i, overlay));
		pages.m_BgBtn = Listened("BgBtn", overlay);
		return overlay;
	}

	// A store cell: name, icon, price, discount badge; its count picker and buy button.
	static GameObject StoreCell()
	{
		GameObject cell = Obj("item");
		cell.AddComponent<Item>();
		Label("Label_GoldLeafCup", cell);
		Obj("Icon_GoldLeafCup", cell).AddComponent<UITexture>();
		Label("Label_Price", cell);
		Hidden("Icon_Discount", cell);
		LabelNumber count = cell.AddComponent<LabelNumber>();
		count.Num = Label("Num", cell);
		count.Num.text = "0";
		Button("BtnAdd", cell, count.AddNum);
		Button("BtnReduce", cell, count.reduceNum);
		Button("BtnBuy", cell, count.BuyItem);
		return cell;
	}

	// The store's list: a scroll view whose grid holds DietScroller.
	static GameObject StoreList()
	{
		GameObject content = Obj("UIContent");
		content.AddComponent<UIScrollView>();
		Obj("Grid", content).AddComponent<DietScroller>().panel = content.transform;
		return content;
	}

	// Spawns the flying icons under its "PointParent".
	static GameObject EffectControl()
	{
		GameObject control = Obj("GetEffectControl");
		control.AddComponent<GetEffectControl>();
		Obj("PointParent", control);
		return control;
	}

	// The flying icon and the flying digits: stage by stage, each tween's end starts the next stage, the last one
	// destroys the object.
	static GameObject ItemEffect()
	{
		GameObject icon = Obj("GetItemEffect");
		icon.AddComponent<UITexture>();
		GetItemEffect effect = icon.AddComponent<GetItemEffect>();
		Stages(icon, effect.OnNextPos, effect.OnCheckDestroy);
		return icon;
	}

	static GameObject DedicateEffect()
	{
		GameObject digits = Obj("DedicateItemEffect");
		DedicateItemEffect effect = digits.AddComponent<DedicateItemEffect>();
		Stages(digits, effect.OnNextPos, effect.OnCheckDestroy);
		return digits;
	}

	static void Stages(GameObject go, EventDelegate.Callback next, EventDelegate.Callback done)
	{
		Tween<TweenPosition>(go).onFinished.Add(new EventDelegate(next));
		Tween<TweenScale>(go).onFinished.Add(new EventDelegate(done));
	}
}
