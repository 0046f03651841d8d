// The scenes of the boot and account flow, as the engine stand-in builds them when the game loads one by name: each
// holds only the objects, components and inspector values that its scripts look up; and the prefabs the flow
// instantiates. Art (textures, sounds, models with nothing the scripts read) stays a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	// The bundles LoadPatch downloads at boot (its sceneList): the scenes, and the static data StaticDataManage reads.
	public static readonly string[] Bundles = { "Login", "SelectPlayer", "Church", "Space", "FlopGame", "LoadBarScene", "StaticData" };

	public static void Register(int botNum = 1)
	{
		EngineHost.RegisterScene("FirstScene", FirstScene);
		EngineHost.RegisterScene("LoadBarScene", LoadBarScene);
		EngineHost.RegisterScene("Login", Login);
		EngineHost.RegisterScene("SelectPlayer", SelectPlayer);
		EngineHost.RegisterScene("Church", Church);
		EngineHost.RegisterScene("Bot", () => Bot(botNum));
		foreach (string sheep in new[] { "Sheep_Green", "Sheep_Purple", "Sheep_Red", "Sheep_Blue", "Sheep_Yellow" })
		{
			string name = sheep;
			EngineHost.RegisterPrefab("Model/" + name, () => Sheep(name));
		}
		EngineHost.RegisterPrefab("Prefab/UI/UISystemNotice", SystemNotice);
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	// A button wired in the inspector: its UIButton.onClick calls the handler.
	static GameObject Button(string name, GameObject parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
		return go;
	}

	// The scene's message box; made first, so it is awake before the objects that show messages as they wake.
	public static UIMsgControl MessageBox(GameObject root)
	{
		UIMsgControl box = Obj("UIMsg", root).AddComponent<UIMsgControl>();
		box.m_MsgBox = Obj("MsgBox", box.gameObject);
		box.m_MsgLabel = Label("MsgLabel", box.m_MsgBox);
		box.m_BtnOK = Obj("BtnOK", box.m_MsgBox);
		box.m_BtnYes = Obj("BtnYes", box.m_MsgBox);
		box.m_BtnNo = Obj("BtnNo", box.m_MsgBox);
		return box;
	}

	// Splash steps fading in turn, then the loading bar that checks the server and downloads the bundles.
	static void FirstScene()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		GameObject patch = Obj("LoadPatch");
		LoadPatch loadPatch = patch.AddComponent<LoadPatch>();
		loadPatch.sceneList = Bundles;

		GameObject splash = Obj("Splash", root);
		splash.AddComponent<AudioSource>();
		splash.AddComponent<BoxCollider>().enabled = false;
		FirstSceneControl control = splash.AddComponent<FirstSceneControl>();
		control.m_theStepRunAudio = 1;
		for (int i = 0; i < 3; i++)
		{
			GameObject step = Obj("Step" + i, splash);
			step.AddComponent<UITexture>();
			TweenAlpha tween = step.AddComponent<TweenAlpha>();
			tween.onFinished.Add(new EventDelegate(control.OnNextTexture));
			step.SetActive(i == 0);
			control.m_theAllStepTextureList.Add(tween);
		}

		GameObject bar = Obj("LoadingBar", root);
		bar.SetActive(false);
		loadPatch.m_LoadingBar = bar.AddComponent<UISlider>();
		loadPatch.m_LoadintProcess = Label("Progress", bar);
		bar.AddComponent<FirstSceneLoading>().m_LoadingLabel = Label("LoadingLabel", bar);
		control.m_LoadingBarObj = bar;
	}

	static void LoadBarScene()
	{
		GameObject bar = Obj("LoadingBar", Obj("UI Root"));
		bar.AddComponent<UISlider>();
		bar.AddComponent<LoadSceneTool>();
	}

	// The login button, the version label, the first-login language panel and the static tables.
	static void Login()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		Obj("HttpScript");
		UILabel version = Label("Version", root);
		Obj("StaticData").AddComponent<Game.StaticDataManage>();

		GameObject first = Obj("FirstLogin", root);
		first.SetActive(false);
		UIFirstLogin firstLogin = first.AddComponent<UIFirstLogin>();
		firstLogin.m_langlist = Obj("LanguageList", first).AddComponent<UIPopupList>();
		Button("BtnEnglish", first, firstLogin.BtnEnglish);
		Button("BtnTw", first, firstLogin.BtnTw);
		Button("BtnChina", first, firstLogin.BtnChina);

		SceneLogin login = Obj("SceneLogin").AddComponent<SceneLogin>();
		login.m_FirstLogin = first;
		login.m_VersionLabel = version;
		Button("BtnLogin", root, login.CheckAccAndPasApi);
	}

	// Five sheep on a disc; the one standing at FormPoint when the disc is let go is picked.
	static void SelectPlayer()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		Obj("HttpScript");

		GameObject stage = Obj("SelectPlayer");
		stage.AddComponent<BoxCollider>();
		SelectPlayerControl control = stage.AddComponent<SelectPlayerControl>();
		Obj("FormPoint", stage).transform.localPosition = new Vector3(0f, 0f, -3f);
		control.m_DiscFloor = Obj("DiscFloor", stage);
		control.m_PickmeTexture = new Texture2D[5];
		for (int i = 0; i < 5; i++)
		{
			// Turning the disc by 72 * i degrees brings point i to FormPoint.
			GameObject point = Obj("Point" + i, control.m_DiscFloor);
			point.transform.localPosition = Quaternion.Euler(0f, -72f * i, 0f) * new Vector3(0f, 0f, -3f);
			control.m_AllPlayerpoint.Add(point);
			control.m_AllPlayerAnimationList.Add(Obj("Sheep" + i, point).AddComponent<Animation>());
			control.m_PickmeTexture[i] = Resources.Load("Texture/PickMe" + i, typeof(Texture2D)) as Texture2D;
		}
		control.pickTexture = Obj("PickTexture", root).AddComponent<UITexture>();
		TweenScale pop = control.pickTexture.gameObject.AddComponent<TweenScale>();
		pop.from = Vector3.zero;
		pop.enabled = false;
		control.UIPlayerInfo1 = Obj("PlayerInfo1", root);
		control.m_NameLabel = Label("NameLabel", control.UIPlayerInfo1);
		control.m_NameLabel.gameObject.AddComponent<UILocalize>().key = "207001";
		control.UIPlayerInfo2 = Obj("PlayerInfo2", root);
		control.m_InfoLabel = Label("InfoLabel", control.UIPlayerInfo2);
		control.m_InfoLabel.gameObject.AddComponent<UILocalize>().key = "207002";

		SceneSelectPlayer scene = Obj("SceneSelectPlayer").AddComponent<SceneSelectPlayer>();
		scene.m_InputName = Obj("InputName", control.UIPlayerInfo1).AddComponent<UIInput>();
		scene.m_SelectPlayerControl = control;
		Button("BtnStart", control.UIPlayerInfo1, scene.BtnStart);
	}

	// What SceneChurch and its HUD look up as they start: the player's spot, the pastors' anchors, the HUD anchors and
	// buttons (tagged "btn"), the head block, the chat bar, the two marquees and the lucky-box spots.
	static void Church()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		Obj("HttpScript");
		Obj("Player");
		for (int i = 0; i < 4; i++)
			Obj("NPC" + i).transform.position = new Vector3(10f * i, 0f, 0f);
		Obj("AnchorCenter", root);
		Obj("AnchorBottomR", root);
		foreach (string name in new[] { "BtnOptions", "BtnChat", "BtnSpace", "MainUICenter", "Btnfriend", "Btngame", "BtnChurchT", "BtnPrayT", "BtnStaffT", "BtnTreasuryT" })
			Obj(name, root).transform.tag = "btn";
		GameObject mails = Obj("BtnMails", root);
		mails.transform.tag = "btn";
		GameObject mailTip = Obj("MailTip", mails);
		mailTip.SetActive(false);
		mails.AddComponent<UIMailTipControl>().m_MailTipObj = mailTip;

		GameObject head = Obj("RoleHead", root);
		RoleHeadControl role = head.AddComponent<RoleHeadControl>();
		GameObject headIcon = Obj("HeadIcon", head);
		headIcon.transform.tag = "btn";
		role.m_PlayerHead = headIcon.AddComponent<UISprite>();
		role.m_Spirit = Obj("Spirit", head).AddComponent<UISlider>();
		role.m_TotalSpirit = Obj("TotalSpirit", head).AddComponent<UISlider>();
		role.m_SpiritLabel = Label("SpiritLabel", head);
		role.m_BadgeLabel = Label("BadgeLabel", head);
		role.NowSpiritText = Label("NowSpiritText", head);
		role.m_Badge = Obj("Badge", head).AddComponent<UISprite>();

		GameObject chatBar = Obj("UIChatBar", root);
		UIChatRoomBarControl bar = chatBar.AddComponent<UIChatRoomBarControl>();
		bar.m_MiniChatWindowLabel = Label("MiniChatWindow", chatBar);
		bar.m_MiniChatWindowLabel.gameObject.AddComponent<TweenPosition>();
		Marquee<ADMarquee>("Panel_AD", "Label_AD", root);
		Marquee<PrayListMarquee>("Panel_prayList", "Label_pray", root);

		GameObject church = Obj("SceneChurch");
		church.AddComponent<SceneChurch>().GetItemCount = Label("GetItemCount", root);
		LuckBoxControl luckBox = church.AddComponent<LuckBoxControl>();
		for (int i = 0; i < 3; i++)
		{
			GameObject spot = Obj("LuckBoxPoint" + i, church);
			spot.transform.position = new Vector3(5f * i, 0f, 5f);
			luckBox.m_AllPointList.Add(spot.transform);
		}
	}

	// A clipped panel whose label scrolls by.
	static void Marquee<T>(string panel, string label, GameObject parent) where T : Component
	{
		GameObject go = Obj(panel, parent);
		go.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 800f, 40f);
		Label(label, go);
		go.AddComponent<T>();
	}

	// The load-test scene: SceneBot on "HttpScript", where its bots are added.
	static void Bot(int botNum)
	{
		SceneBot bot = Obj("HttpScript").AddComponent<SceneBot>();
		bot.botNum = botNum;
		bot.loginAfterRegister = true;
	}

	// A sheep model: the church moves it with its CharacterController and plays its animations.
	static GameObject Sheep(string name)
	{
		GameObject sheep = Obj(name);
		sheep.AddComponent<CharacterController>();
		sheep.AddComponent<Animation>();
		return sheep;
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
		return notice;
	}
}
