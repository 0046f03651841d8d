// Builders for the moving, store, treasury, pastor, Bible and badge tests: the church as Church.Enter brings the player
// there, with what Player_Move, the portals and name tags look up added to the scene, and the prefabs these jobs load.
using System;
using System.Collections.Generic;
using System.Reflection;
using Game;
using UnityEngine;

public static class ChurchPanels9a
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null)
			go.transform.parent = parent.transform;
		if (tag != null)
			go.transform.tag = tag;
		return go;
	}

	public static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	// A button wired in the inspector: a click runs the handler.
	public static GameObject Button(string name, GameObject parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
		return go;
	}

	// What the engine itself calls on a script (a trigger, a message): its method, private ones too.
	public static void Message(Component script, string method, params object[] args)
	{
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(script, args);
	}

	public static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// The tables the login's StaticDataManage has read before the church opens (each loads once per process).
	public static void Tables()
	{
		StoreTableStaticData.InitStaticData((Resources.Load("Txt/StoreTable") as TextAsset).text);
		ItemTableStaticData.InitStaticData((Resources.Load("Txt/ItemTable") as TextAsset).text);
		PastorTableStaticData.InitStaticData((Resources.Load("Txt/PastorTable") as TextAsset).text);
		ChangeModelTableStaticData.InitStaticData((Resources.Load("Txt/ChangeModelTable") as TextAsset).text);
		ExperienceTableStaticData.InitStaticData((Resources.Load("Txt/ExperienceTable") as TextAsset).text);
		LoadSenceTableStaticData.InitStaticData((Resources.Load("Txt/LoadSenceTable") as TextAsset).text);
	}

	// The store window (nothing in the game opens it): the category menu and the close and return buttons, tagged
	// "btn" as UIStore's initAllButton wants them; the list prefab (a scroll view holding DietScroller) and its cell.
	public static UIStore Store()
	{
		Tables();
		EngineHost.RegisterPrefab("Prefab/Store/item", () =>
		{
			GameObject cell = Obj("item");
			cell.AddComponent<Item>();
			Label("Label_GoldLeafCup", cell);
			Obj("Icon_GoldLeafCup", cell).AddComponent<UITexture>();
			Label("Label_Price", cell);
			Obj("Icon_Discount", cell).SetActive(false);
			LabelNumber count = cell.AddComponent<LabelNumber>();
			count.Num = Label("Num", cell);
			count.Num.text = "0";
			Button("BtnAdd", cell, count.AddNum);
			Button("BtnReduce", cell, count.reduceNum);
			Button("BtnBuy", cell, count.BuyItem);
			return cell;
		});
		EngineHost.RegisterPrefab("Store/UIContent", () =>
		{
			GameObject content = Obj("UIContent");
			content.AddComponent<UIScrollView>();
			Obj("Grid", content).AddComponent<DietScroller>().panel = content.transform;
			return content;
		});
		GameObject window = Obj("UIStore");
		window.SetActive(false);
		UIStore store = window.AddComponent<UIStore>();
		store.UIMenu = Obj("UIMenu", window);
		foreach (string name in new[] { "BtnGoldLeaf", "BtnSpecialMaterial", "BtnTreasureToken", "BtnDecoration", "BtnTool", "BtnEquipment", "BtnThemePackage", "BtnLimitedTimeSpecial" })
			Obj(name, store.UIMenu, "btn");
		store.BtnReturn = Obj("BtnReturn", window, "btn");
		Obj("BtnCloseUI", window, "btn");
		store.UIContent = Resources.Load("Store/UIContent") as GameObject;
		window.SetActive(true);
		return store;
	}

	static Action<string> s_Hook;

	// A fresh registered player in the church, whose scene also holds Player_Move on "Player" (the main camera with
	// its fly-in tweens, the UI camera), the four room portals, the objects tapped to open a panel, a HUD part that
	// slides in, toggles on the room buttons, and NPCNameControl naming the pastors; sheep and pastors carry name tags.
	public static SceneChurch Enter(string nickname)
	{
		Church.Boot();
		foreach (string sheep in new[] { "Sheep_Green", "Sheep_Purple", "Sheep_Red", "Sheep_Blue", "Sheep_Yellow" })
		{
			string name = sheep;
			EngineHost.RegisterPrefab("Model/" + name, () => Sheep(name));
		}
		for (int i = 0; i < 4; i++)
		{
			string name = "NPCPastor" + i;
			EngineHost.RegisterPrefab("Model/" + name, () => Pastor(name));
		}
		EngineHost.RegisterPrefab("Prefab/Church/Name", NameTag);
		EngineHost.RegisterPrefab("Prefab/Church/UITeleport", TeleportMenu);
		EngineHost.RegisterPrefab("Prefab/Church/TeleportText", () =>
		{
			GameObject tip = Obj("TeleportText");
			Label("TeleportTip", tip);
			Label("TeleportPlace", tip);
			return tip;
		});
		EngineHost.RegisterPrefab("Prefab/Church/UIBibleverse", Bibleverse);
		EngineHost.RegisterPrefab("Prefab/Treasury/UITreasury", Treasury);
		EngineHost.RegisterPrefab("Prefab/Staff/UIPastor", () => Staff(false).gameObject);
		EngineHost.RegisterPrefab("Prefab/Staff/UIBadge", Badges);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetEffectControl", () =>
		{
			GameObject effects = Obj("GetEffectControl");
			effects.AddComponent<GetEffectControl>();
			Obj("PointParent", effects);
			return effects;
		});
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetItemEffect", () =>
		{
			GameObject icon = Flight("GetItemEffect");
			icon.AddComponent<UITexture>();
			GetItemEffect fly = icon.AddComponent<GetItemEffect>();
			icon.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(fly.OnNextPos));
			icon.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(fly.OnCheckDestroy));
			return icon;
		});
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItemEffect", () =>
		{
			GameObject digits = Flight("DedicateItemEffect");
			DedicateItemEffect fly = digits.AddComponent<DedicateItemEffect>();
			digits.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(fly.OnNextPos));
			digits.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(fly.OnCheckDestroy));
			return digits;
		});
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItem", () =>
		{
			GameObject digit = Obj("DedicateItem");
			digit.AddComponent<UISprite>();
			digit.AddComponent<DedicateItem>();
			return digit;
		});
		EngineHost.SceneLoaded -= s_Hook;
		s_Hook = scene =>
		{
			if (scene == "Church")
				Walkable();
		};
		EngineHost.SceneLoaded += s_Hook;
		try
		{
			return Church.Play(nickname);
		}
		finally
		{
			EngineHost.SceneLoaded -= s_Hook;
		}
	}

	static void Walkable()
	{
		GameObject root = GameObject.Find("UI Root");
		Obj("Camera", root).AddComponent<Camera>();
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		TweenPosition fly = cam.AddComponent<TweenPosition>();
		fly.enabled = false;
		cam.AddComponent<TweenRotation>().enabled = false;
		Player_Move move = GameObject.Find("Player").AddComponent<Player_Move>();
		// The scene ends the camera's fly-in on the tween's finish: input and name tags come back.
		fly.onFinished.Add(new EventDelegate(move.closecammove));
		fly.onFinished.Add(new EventDelegate(move.OnChangeModo));
		string[] portals = { "ChurchPortal", "PrayPortal", "TreasuryPortal", "StaffPortal" };
		Vector3[] at = { new Vector3(0f, 0f, -8f), new Vector3(115f, 0f, 0f), new Vector3(0f, 0f, 145f), new Vector3(-195f, 0f, 0f) };
		for (int i = 0; i < 4; i++)
		{
			GameObject portal = Obj(portals[i]);
			portal.transform.position = at[i];
			portal.AddComponent<BoxCollider>();
			portal.AddComponent<moveTo>();
		}
		foreach (string name in new[] { "Bible", "Spirit", "Pastor", "OpenTreasuryUI", "Member" })
			Obj(name, null, "OpenUI").AddComponent<BoxCollider>();
		foreach (string name in new[] { "BtnChurchT", "BtnPrayT", "BtnStaffT", "BtnTreasuryT" })
			GameObject.Find(name).AddComponent<UIToggle>();
		Obj("NPCNameControl").AddComponent<NPCNameControl>();
		GameObject bottom = Obj("MainUIBottom", root);
		bottom.AddComponent<TweenPosition>();
		bottom.AddComponent<UIChurchMove>();
	}

	// A sheep model: tagged Player, moved by its CharacterController, its name tag over "head", the medal-10 effect.
	static GameObject Sheep(string name)
	{
		GameObject sheep = Obj(name, null, "Player");
		sheep.AddComponent<CharacterController>();
		sheep.AddComponent<Animation>();
		Obj("head", sheep).transform.localPosition = new Vector3(0f, 1f, 0f);
		Obj("Owen_07", sheep);
		sheep.AddComponent<PlayerName>();
		return sheep;
	}

	// A pastor model: tapped like an object, walked by its agent, its name tag over "head".
	static GameObject Pastor(string name)
	{
		GameObject pastor = Obj(name, null, "OpenUI");
		pastor.AddComponent<NavMeshAgent>();
		pastor.AddComponent<Animation>();
		pastor.AddComponent<CapsuleCollider>();
		pastor.AddComponent<TweenRotation>().enabled = false;
		Obj("head", pastor).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		NPCName tag = pastor.AddComponent<NPCName>();
		tag.NPC_Name = "101001";
		tag.LV = "3";
		return pastor;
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

	// The Bible window: title, heading and passage labels, the scroll bar, the reward ("love") button.
	static GameObject Bibleverse()
	{
		GameObject window = Obj("UIBibleverse");
		UIChurch church = window.AddComponent<UIChurch>();
		church.m_TitleLabel = Label("Title", window);
		church.m_Label_Main = Label("Main", window);
		church.m_Label_Bible = Label("Passage", window);
		church.m_ScrollBible = Obj("ScrollBar", window).AddComponent<UIScrollBar>();
		church.m_BtnLove = Button("BtnLove", window, church.BtnReward);
		Button("BtnClose", window, church.BtnClose);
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
	// new draw, return), close; a pastor's sub-panel with UIPastorClose. As UIPastorNew: eight empty slots, six
	// candidates, buttons wired in the inspector.
	public static MonoBehaviour Staff(bool newer)
	{
		GameObject window = Obj("UIPastor");
		GameObject list = Obj("UIPastorList", window), hire = Obj("UIHire", window);
		string tag = newer ? null : "btn";
		GameObject[] slots = new GameObject[newer ? 8 : 5];
		GameObject[] candidates = new GameObject[6];
		for (int i = 0; i < candidates.Length; i++)
			candidates[i] = Candidate(i, hire, tag);
		if (newer)
		{
			window.SetActive(false);
			UIPastorNew staff = window.AddComponent<UIPastorNew>();
			for (int i = 0; i < slots.Length; i++)
				slots[i] = Slot("Pastor" + i, list, null, staff.HirePastor);
			Button("BtnNew", hire, staff.newPastor);
			Button("BtnReturn", hire, staff.BtnReturn);
			Button("BtnClose", window, staff.BtnClose);
			staff.Pastor = slots;
			staff.ChangePastor = candidates;
			staff.UIPastorList = list;
			staff.UIHire = hire;
			window.SetActive(true);
			return staff;
		}
		UIPastor pastors = window.AddComponent<UIPastor>();
		for (int i = 0; i < slots.Length; i++)
			slots[i] = Slot("Pastor" + i, list, "btn", null);
		Obj("BtnChange", list, "btn");
		Obj("BtnNew", hire, "btn");
		Obj("BtnReturn", hire, "btn");
		Obj("BtnClose", window, "btn");
		pastors.Pastor = slots;
		pastors.ChangePastor = candidates;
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
		return pastors;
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
			GameObject icon = Obj("Badge" + i, badges.BadgeScrollview);
			icon.AddComponent<UIEventListener>();
			GameObject bg = Obj("Bg", icon);
			bg.AddComponent<UISprite>();
			bg.AddComponent<TweenColor>().enabled = false;
			Obj("Gem light", icon);
			badges.BadgeIconList.Add(icon);
			badges.BadgePeople[i - 1] = Label("People", icon);
			Obj("Level" + i, window).AddComponent<TweenScale>().enabled = false;
		}
		badges.m_ReceiveBtn = Obj("BtnReviceBadge", window);
		badges.m_ReceiveBtn.AddComponent<UIEventListener>();
		badges.m_CloseUIBtn = Button("BtnCloseBadge", window, badges.BtnClose);
		badges.m_CloseUIBtn.AddComponent<UIEventListener>();
		return window;
	}

	// A flying reward: its move and shrink tweens (off until played) hand on to its next stage when they finish.
	static GameObject Flight(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<TweenPosition>().enabled = false;
		go.AddComponent<TweenScale>().enabled = false;
		return go;
	}

	// The treasury window: the type tabs, the list "ItemlLsit", the empty-list tip, the scroll bar, the row prefab
	// (name, stock, icon and the count to dedicate; its parameter buttons pass the icon's name, which is the item id).
	static GameObject Treasury()
	{
		GameObject window = Obj("UITreasury");
		UITreasuryGetItem treasury = window.AddComponent<UITreasuryGetItem>();
		Obj("ItemlLsit", window).AddComponent<UIGrid>();
		treasury.m_ItemTip = Label("ItemTip", window);
		treasury.m_UIScrollBar = Obj("ScrollBar", window).AddComponent<UIScrollBar>();
		Button("BtnType1", window, treasury.BtnType1);
		Button("BtnType2", window, treasury.BtnType2);
		Button("BtnType3", window, treasury.BtnType3);
		Button("BtnClose", window, treasury.BtnClose);
		GameObject row = Obj("TreasuryItem");
		UITreasuryItem item = row.AddComponent<UITreasuryItem>();
		Label("NameLabel", row);
		item.m_ItemValue = Label("Value", row);
		Obj("ItemICon", row).AddComponent<UITexture>();
		item.m_ItemNum = Label("Num", row);
		item.m_ItemNum.text = "0";
		Button("BtnReduce", row, item.BtnReduceItem);
		treasury.TreasuryItem = row;
		return window;
	}

	// The object of that name that a tap opens (tagged OpenUI; the HUD has a "Spirit" too).
	public static Transform Tappable(string name)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("OpenUI"))
			if (go.name == name)
				return go.transform;
		return null;
	}

	// The tap's raycast hits nothing on the engine stand-in: this does what Player_Move.OnHitObj does with the hit on
	// target (tag Floor, OpenUI or Npc) at point; Player_Move.PlayerMove then walks there each frame.
	public static void Hit(Player_Move move, Transform target, Vector3 point)
	{
		move.Pos = point;
		if (target.tag == "OpenUI")
		{
			SetField(move, "m_Switch", point);
			Player_Move.UIName = target.name;
			SetField(move, "isHitObject", true);
		}
		else if (target.tag == "Npc")
		{
			SetField(move, "m_hitNpcPos", point);
			Player_Move.UIName = target.name;
			SetField(move, "isHitNpc", true);
		}
		move.isMoving = true;
	}
}
