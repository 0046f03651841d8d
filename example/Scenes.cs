// The scenes of the game, as the engine stand-in builds them when the game loads one by name: each holds only the
// objects, components and inspector values that its scripts look up. The prefabs are in Prefabs.cs. Art (textures,
// sounds, models with nothing the scripts read) stays a blank placeholder.
using UnityEngine;

public static partial class Scenes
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
		EngineHost.RegisterScene("Space", Space);
		EngineHost.RegisterScene("FlopGame", FlopGame);
		EngineHost.RegisterScene("Bot", () => Bot(botNum));
		EngineHost.RegisterScene("ApiTest", ApiTest);
		EngineHost.RegisterScene("Store", Store);
		RegisterPrefabs();
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null)
			go.transform.parent = parent.transform;
		if (tag != null)
			go.transform.tag = tag;
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	// A button wired in the inspector: its UIButton.onClick calls the handler.
	static GameObject Button(string name, GameObject parent, EventDelegate.Callback handler)
	{
		return Button(name, parent, new EventDelegate(handler));
	}

	static GameObject Button(string name, GameObject parent, EventDelegate handler)
	{
		return Wire(Obj(name, parent), handler);
	}

	// Makes go a button whose UIButton.onClick calls the handler.
	static GameObject Wire(GameObject go, EventDelegate handler)
	{
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>().onClick.Add(handler);
		return go;
	}

	// A handler the inspector names on target, with its arguments: an object, or a member of it (see Arg).
	static EventDelegate Call(MonoBehaviour target, string method, params EventDelegate.Parameter[] args)
	{
		EventDelegate del = new EventDelegate(target, method);
		args.CopyTo(del.parameters, 0);
		return del;
	}

	static EventDelegate.Parameter Arg(Object obj, string member = null)
	{
		return new EventDelegate.Parameter(obj, member);
	}

	// The camera that renders the world; the effect sounds follow it.
	static GameObject MainCamera()
	{
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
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

	// The login button, the version label, the first-login language panel, the static tables and the developers' tools.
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

		// The developers' tools: keys D, I, K and G, a button that deletes every saved value and one that sets the total
		// spirit to 500000.
		GameObject tools = Obj("DebugTools");
		tools.AddComponent<PlayerPrefsDeleteAll>().showItmeKey = true;
		Deleplayeralldata data = tools.AddComponent<Deleplayeralldata>();
		Button("BtnDeleteData", tools, data.deletealldata);
		Button("BtnSetSpirit", tools, data.SetPlayerSpirit);
	}

	// Five sheep on a disc; the one standing at FormPoint when the disc is let go is picked. A tap on the disc shows the
	// picked sheep's info panel, which has its close button.
	static void SelectPlayer()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		MainCamera();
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
		Button("BtnClose", control.UIPlayerInfo2, control.OcCloseinfo);

		SceneSelectPlayer scene = Obj("SceneSelectPlayer").AddComponent<SceneSelectPlayer>();
		scene.m_InputName = Obj("InputName", control.UIPlayerInfo1).AddComponent<UIInput>();
		scene.m_SelectPlayerControl = control;
		Button("BtnStart", control.UIPlayerInfo1, scene.BtnStart);
	}

	// The church: the world (the player's spot with Player_Move and its cameras, the floor, the room portals, the objects
	// tapped to open a panel, the pastors' anchors, the luck-box and monster areas, the believers of the first floor
	// with their notice boards, the flocks and their waypoints, the boids and the running light) and the HUD (anchors,
	// buttons tagged "btn" with their click sound, the room toggles, the head block that flips between avatar and
	// badge, the chat bar, the tickers, the sliding notice, the monster markers, the bottom bar that slides in, the
	// tutorial); the newer staff window, which no script opens, stands hidden under AnchorCenter.
	static void Church()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		Obj("Camera", root).AddComponent<Camera>();
		GameObject cam = MainCamera();
		TweenPosition fly = cam.AddComponent<TweenPosition>();
		fly.enabled = false;
		cam.AddComponent<TweenRotation>().enabled = false;
		Obj("HttpScript");
		Player_Move move = Obj("Player").AddComponent<Player_Move>();
		// The camera's fly-in ends on the tween's finish: input and name tags come back.
		fly.onFinished.Add(new EventDelegate(move.closecammove));
		fly.onFinished.Add(new EventDelegate(move.OnChangeModo));
		Obj("Floor", null, "Floor").AddComponent<BoxCollider>();
		string[] portals = { "ChurchPortal", "PrayPortal", "TreasuryPortal", "StaffPortal" };
		Vector3[] rooms = { new Vector3(0f, 0f, -8f), new Vector3(115f, 0f, 0f), new Vector3(0f, 0f, 145f), new Vector3(-195f, 0f, 0f) };
		for (int i = 0; i < 4; i++)
		{
			GameObject portal = Obj(portals[i]);
			portal.transform.position = rooms[i];
			portal.AddComponent<BoxCollider>();
			portal.AddComponent<moveTo>();
		}
		string[] tappables = { "Bible", "Spirit", "Pastor", "Member", "OpenTreasuryUI", "Pray", "PrayList" };
		Vector3[] spots = { new Vector3(-4f, 0f, 6f), new Vector3(4f, 0f, 6f), new Vector3(-1f, 0f, -1f), new Vector3(1f, 0f, -1f), new Vector3(0f, 0f, 1f), new Vector3(-1f, 0f, 1f), new Vector3(1f, 0f, 1f) };
		for (int i = 0; i < tappables.Length; i++)
		{
			GameObject tappable = Obj(tappables[i], null, "OpenUI");
			tappable.transform.position = spots[i];
			tappable.AddComponent<BoxCollider>();
		}
		Vector3[] anchors = { new Vector3(0f, 0f, 5f), new Vector3(-195f, 0f, 0f), new Vector3(119f, 0f, 0f), new Vector3(0f, 0f, 140f) };
		for (int i = 0; i < 4; i++)
			Obj("NPC" + i).transform.position = anchors[i];

		GameObject center = Obj("AnchorCenter", root);
		Obj("AnchorBottomR", root);
		foreach (string name in new[] { "BtnOptions", "BtnChat", "BtnSpace", "MainUICenter", "Btnfriend", "Btngame", "BtnMails", "BtnChurchT", "BtnPrayT", "BtnStaffT", "BtnTreasuryT" })
			Obj(name, root, "btn").AddComponent<SoundButtonPlugin>().SoundUIMode = SoundManage.UIMode.UIClick;
		foreach (string name in new[] { "BtnChurchT", "BtnPrayT", "BtnStaffT", "BtnTreasuryT" })
			GameObject.Find(name).AddComponent<UIToggle>();
		GameObject mails = GameObject.Find("BtnMails");
		GameObject mailTip = Obj("MailTip", mails);
		mailTip.SetActive(false);
		mails.AddComponent<UIMailTipControl>().m_MailTipObj = mailTip;

		GameObject head = Obj("RoleHead", root);
		head.AddComponent<TweenRotation>().duration = 2f;
		RoleHeadControl role = head.AddComponent<RoleHeadControl>();
		GameObject headIcon = Obj("HeadIcon", head, "btn");
		role.m_PlayerHead = headIcon.AddComponent<UISprite>();
		headIcon.AddComponent<TweenScale>().enabled = false;
		role.m_Spirit = Obj("Spirit", head).AddComponent<UISlider>();
		role.m_TotalSpirit = Obj("TotalSpirit", head).AddComponent<UISlider>();
		role.m_SpiritLabel = Label("SpiritLabel", head);
		role.m_BadgeLabel = Label("BadgeLabel", head);
		role.NowSpiritText = Label("NowSpiritText", head);
		role.m_Badge = Obj("Badge", head).AddComponent<UISprite>();
		RoleRotation flip = head.AddComponent<RoleRotation>();
		flip.m_FirstIcon = headIcon.AddComponent<TweenAlpha>();
		flip.m_NotFirstIcon = role.m_Badge.gameObject.AddComponent<TweenAlpha>();

		GameObject chatBar = Obj("UIChatBar", root);
		UIChatRoomBarControl bar = chatBar.AddComponent<UIChatRoomBarControl>();
		bar.m_MiniChatWindowLabel = Label("MiniChatWindow", chatBar);
		bar.m_MiniChatWindowLabel.gameObject.AddComponent<TweenPosition>();
		Marquee<ADMarquee>("Panel_AD", "Label_AD", root);
		Marquee<PrayListMarquee>("Panel_prayList", "Label_pray", root);
		UILabel slide = Label("Label_Slide", root);
		slide.transform.localPosition = new Vector3(0f, 100f, 0f);
		slide.gameObject.AddComponent<TweenPosition>().duration = 0.5f;
		for (int i = 0; i < 3; i++)
			Obj("Monster" + i, root);
		GameObject bottom = Obj("MainUIBottom", root);
		bottom.AddComponent<TweenPosition>();
		bottom.AddComponent<UIChurchMove>();
		Tutorial(center);
		StaffNew(center);

		GameObject church = Obj("SceneChurch");
		SceneChurch scene = church.AddComponent<SceneChurch>();
		scene.GetItemCount = Label("GetItemCount", root);
		// The end of the fly-in also checks whether the beginner's pages open.
		fly.onFinished.Add(new EventDelegate(scene.CheckInGame));
		ADChange change = Obj("ADChange", root).AddComponent<ADChange>();
		change.m_MarqueeLabel = slide;
		change.m_ADControl = church.AddComponent<ADControl>();
		church.AddComponent<LuckBoxControl>();
		Obj("NPCNameControl").AddComponent<NPCNameControl>();

		// The areas where the lucky box and the ugly monsters appear, a spot each inside the area's wander box.
		UglyNpcControl ugly = Obj("UglyNpcControl").AddComponent<UglyNpcControl>();
		string[] areas = { "ChurchLuckBoxPoint", "StaffLuckBoxPoint", "PrayLuckBoxPoint", "TreasuryLuckBoxPoint" };
		Vector3[] inside = { new Vector3(2f, 0f, 0f), new Vector3(-195f, 0f, 0f), new Vector3(119f, 0f, 0f), new Vector3(0f, 0f, 140f) };
		for (int i = 0; i < areas.Length; i++)
		{
			GameObject area = Obj(areas[i]);
			Transform point = Obj("Point", area).transform;
			point.position = inside[i];
			area.AddComponent<LuckBoxPointControl>();
			ugly.m_AllPointList.Add(point);
		}
		FirstFloor();
		Decor();
		// NGUI's UIRoot scales the UI, once it is built, for a 720-high screen.
		root.transform.localScale = Vector3.one * (2f / 720f);
	}

	// A clipped panel whose label scrolls by.
	static void Marquee<T>(string panel, string label, GameObject parent) where T : Component
	{
		GameObject go = Obj(panel, parent);
		go.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 800f, 40f);
		Label(label, go);
		go.AddComponent<T>();
	}

	// The church's tutorial: three steps of key "Church", each shown by its item and left with its "next" button; the
	// last one's button also hands out the gift icon; and the "?" button that shows it again.
	static void Tutorial(GameObject parent)
	{
		GameObject tutorial = Obj("Tutorial", parent);
		AddRewardObject gift = tutorial.AddComponent<AddRewardObject>();
		for (int i = 1; i <= 3; i++)
		{
			TeachingItem item = Obj("Item" + i, tutorial).AddComponent<TeachingItem>();
			item.m_UIKey = "Church";
			item.m_Step = i;
			item.m_StepObj = Hidden("Step" + i, tutorial);
			UIButton next = Button("BtnNext", item.m_StepObj, item.OnNextStep).GetComponent<UIButton>();
			if (i == 3)
				next.onClick.Add(new EventDelegate(gift.TeachingEndCanGetReward));
		}
		TeachingButton help = tutorial.AddComponent<TeachingButton>();
		help.m_UIKey = "Church";
		Button("BtnHelp", tutorial, help.OnShowTeachingUI);
	}

	// The store, a scene of its own, since UIStore wires every button of its scene to itself and no script opens it: the
	// static tables it reads (StaticDataManage, which asks for an update in the message box when the versions differ),
	// and the store window with the category menu and the close and return buttons, tagged "btn" as UIStore's
	// initAllButton wants them, and its list prefab.
	static void Store()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		Obj("StaticData").AddComponent<Game.StaticDataManage>();
		GameObject window = Obj("UIStore", root);
		UIStore store = window.AddComponent<UIStore>();
		store.UIMenu = Obj("UIMenu", window);
		foreach (string name in new[] { "BtnGoldLeaf", "BtnSpecialMaterial", "BtnTreasureToken", "BtnDecoration", "BtnTool", "BtnEquipment", "BtnThemePackage", "BtnLimitedTimeSpecial" })
			Obj(name, store.UIMenu, "btn");
		store.BtnReturn = Obj("BtnReturn", window, "btn");
		Obj("BtnCloseUI", window, "btn");
		store.UIContent = Resources.Load("Store/UIContent") as GameObject;
	}

	// The first floor, "Church1F": the notice boards "PanelGroup/Panel1..4" with their "WatchPoint1..4", the believers
	// (AINPC) under "NPCGroup", the flocks' waypoints "flock1..4" and three flocks, each led by its first member
	// (AIFlockLeader): FlockGroup4 with followers only, FlockGroup with AIFlock boids, FlockGroup2 with AIFlock2.
	static void FirstFloor()
	{
		GameObject place = Obj("Church1F");
		GameObject panels = Obj("PanelGroup", place);
		for (int i = 1; i <= 4; i++)
		{
			Vector3 watch = new Vector3(i % 2 == 0 ? 6f : -6f, 0f, i > 2 ? 6f : -6f);
			Obj("Panel" + i, panels).transform.position = watch * 1.2f;
			Obj("WatchPoint" + i, panels).transform.position = watch;
		}
		GameObject believers = Obj("NPCGroup", place);
		for (int i = 0; i < 3; i++)
		{
			GameObject believer = Obj("Believer" + i, believers);
			believer.transform.position = new Vector3(i * 2f - 2f, 0f, 0f);
			believer.AddComponent<NavMeshAgent>();
			believer.AddComponent<Animation>();
			believer.AddComponent<AINavigation>();
			believer.AddComponent<AINPC>().NowPlace = place.name;
		}
		for (int i = 1; i <= 4; i++)
			Obj("flock" + i, place).transform.localPosition = new Vector3(i == 2 || i == 3 ? 6f : 0f, 0f, i >= 3 ? 6f : 0f);
		foreach (string name in new[] { "FlockGroup4", "FlockGroup", "FlockGroup2" })
		{
			GameObject group = Obj(name, place);
			for (int i = 0; i < 3; i++)
			{
				GameObject member = Obj(name + "Member" + i, group);
				member.transform.localPosition = new Vector3(i - 1f, 0f, -1f);
				member.AddComponent<Animation>();
				if (i == 0)
				{
					AIFlockLeader leader = member.AddComponent<AIFlockLeader>();
					leader.nowPlace = place.name;
					leader.flockGroupName = name;
				}
				else if (name == "FlockGroup")
					member.AddComponent<AIFlock>();
				else if (name == "FlockGroup2")
					member.AddComponent<AIFlock2>();
			}
		}
	}

	// The boids with the camera that watches their centre, and the light that runs along its points.
	static void Decor()
	{
		GameObject boids = Obj("Boids");
		boids.transform.position = new Vector3(10f, 0f, 0f);
		boids.AddComponent<BoidController>();
		foreach (Vector3 at in new[] { new Vector3(1f, 0f, 1f), new Vector3(3f, 0f, 1f), new Vector3(2f, 0f, 4f) })
			Obj("Boid", boids).transform.localPosition = at;
		GameObject watcher = Obj("BoidWatcher");
		watcher.transform.position = new Vector3(0f, 5f, 0f);
		watcher.AddComponent<BoidWatcher>().boidController = boids.transform;

		GameObject light = Obj("Light");
		GameObject points = Obj("LightPointParent", light);
		foreach (Vector3 at in new[] { Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(4f, 0f, 4f) })
			Obj("Point", points).transform.position = at;
		FollowPointLight follow = light.AddComponent<FollowPointLight>();
		follow.m_FX = Obj("FX", light);
		follow.m_IsResetActive = true;
	}

	// Space: its sprite with SpaceControl.
	static void Space()
	{
		UISprite sprite = Obj("Space", Obj("UI Root")).AddComponent<UISprite>();
		sprite.gameObject.AddComponent<SpaceControl>().m_Sprite = sprite;
	}

	// The card-flip game: the board (the first card, cloned into the 5 x 4 grid), the mode toggles, the labels, the
	// monster, Watie, the countdown tip, the duel models, the play guide, the friends' ranking and the buttons.
	static void FlopGame()
	{
		GameObject root = Obj("UI Root");
		MessageBox(root);
		MainCamera();
		Obj("HttpScript");
		Obj("SceneCommon").AddComponent<SceneCommon>();
		Obj("AnchorCenter", root);
		Obj("CheckCheating").AddComponent<CheckCheatingTools>();

		GameObject game = Obj("FlopGame", root);
		FlopGameControl control = game.AddComponent<FlopGameControl>();
		control.m_CardGrid = Obj("CardGrid", game).AddComponent<UIGrid>();
		control.m_CardItemPrefab = Card(control.m_CardGrid.gameObject);
		control.m_ToggleNormal = Button("ToggleNormal", game, control.OnSetNormalMode).AddComponent<UIToggle>();
		control.m_ToggleChallenge = Button("ToggleChallenge", game, control.OnSetChallengeMode).AddComponent<UIToggle>();
		control.m_ModeLabel = Label("ModeLabel", game);
		control.m_ScoreLabel = Label("ScoreLabel", game);
		GameObject start = Button("BtnStart", game, control.OnGameStart);
		control.m_BtnStartTweenScale = Tween<TweenScale>(start);
		control.m_StartButtonLabel = Label("StartLabel", start);
		control.m_CountdownLabel = Label("CountdownLabel", game);
		Tween<TweenColor>(control.m_CountdownLabel.gameObject);
		Tween<TweenScale>(control.m_CountdownLabel.gameObject);
		control.m_AddScoreLabel = Label("AddScoreLabel", game);
		Tween<TweenPosition>(control.m_AddScoreLabel.gameObject);
		Tween<TweenAlpha>(control.m_AddScoreLabel.gameObject);
		control.m_MonsterMain = Obj("MonsterMain", game);
		control.m_Monster = Hidden("Monster", control.m_MonsterMain);
		control.m_Monster.AddComponent<Animation>();
		control.m_MonsterCDLabel = Label("MonsterCD", control.m_MonsterMain);
		control.m_MonsterEffect = Hidden("MonsterEffect", control.m_MonsterMain);
		control.m_Watie = Hidden("Watie", game);
		control.m_Watie.AddComponent<Animation>();
		control.m_WatieEffect = Hidden("WatieEffect", game);

		GameObject tipObj = Hidden("CountdownTip", game);
		FlopGameCountdownTip tip = tipObj.AddComponent<FlopGameCountdownTip>();
		tip.m_SelfLabel = Label("TipLabel", tipObj);
		tip.m_SelfTweenScale = Tween<TweenScale>(tipObj);
		tip.m_SelfTweenAlpha = Tween<TweenAlpha>(tipObj);
		control.m_FlopGameCountdownTip = tip;

		FlopGameModelControl duel = Obj("Duel", game).AddComponent<FlopGameModelControl>();
		duel.m_Watie = Obj("DuelWatie", duel.gameObject);
		duel.m_Watie.AddComponent<Animation>();
		duel.m_Ugly = Obj("DuelUgly", duel.gameObject);
		duel.m_Ugly.AddComponent<Animation>();
		duel.m_UglyHitEffect = Hidden("UglyHit", duel.gameObject);
		control.m_FlopGameModelControl = duel;

		control.m_PlayGuide = Hidden("PlayGuide", game);
		Button("BtnGuide", game, control.OnOpenPlayGuide);
		control.m_RankObj = Hidden("Rank", game);
		FlopGameRankControl rank = control.m_RankObj.AddComponent<FlopGameRankControl>();
		rank.m_RankGrid = Obj("RankGrid", control.m_RankObj).AddComponent<UIGrid>();
		rank.m_PlayerDataPrefab = RankRow("PlayerRow", control.m_RankObj);
		rank.m_RankDataPrefab = RankRow("RankRow", rank.m_RankGrid.gameObject);
		rank.m_TipUILabel = Label("RankTip", control.m_RankObj);
		control.m_FlopGameRankControl = rank;
		Button("BtnRank", game, control.OnOpenRankList);
		Button("BtnLeave", game, control.OnLeave);
	}

	// A card: tapped, its toggle turns it face up and its button calls OnCheckFlop.
	static FlopGameItem Card(GameObject grid)
	{
		GameObject card = Obj("CardItem", grid);
		card.AddComponent<BoxCollider>();
		card.AddComponent<UIToggle>();
		card.AddComponent<UISprite>().spriteName = "CardBack";
		Tween<TweenPosition>(card);
		FlopGameItem item = card.AddComponent<FlopGameItem>();
		item.m_BackgroundButton = card.AddComponent<UIButton>();
		item.m_BackgroundButton.onClick.Add(new EventDelegate(item.OnCheckFlop));
		item.m_ItemIcon = Obj("Icon", card).AddComponent<UITexture>();
		item.m_CheckmarkSprite = Obj("Checkmark", card).AddComponent<UISprite>();
		item.m_CheckmarkSprite.spriteName = "CardFace";
		item.m_FlopFX = Hidden("FlopFX", card);
		return item;
	}

	static GameObject RankRow(string name, GameObject parent)
	{
		GameObject row = Obj(name, parent);
		foreach (string label in new[] { "RankLabel", "NameLabel", "ValueLabel" })
			Label(label, row);
		return row;
	}

	// The load-test scene: SceneBot on "HttpScript", where its bots are added.
	static void Bot(int botNum)
	{
		SceneBot bot = Obj("HttpScript").AddComponent<SceneBot>();
		bot.botNum = botNum;
		bot.loginAfterRegister = true;
	}

	// The API smoke run: HttpUnitTest logs in, then sends every request once, on "HttpScript" with SceneCommon.
	static void ApiTest()
	{
		GameObject script = Obj("HttpScript");
		script.AddComponent<SceneCommon>();
		script.AddComponent<HttpUnitTest>();
	}
}
