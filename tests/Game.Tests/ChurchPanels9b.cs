// Builders for the character, options, news, reward and tutorial tests: the church HUD objects their scripts look
// up, and the prefabs they instantiate, as the church scene and its prefabs hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ChurchPanels9a;

public static class ChurchPanels9b
{
	// A button whose panel hands on its clicks through the UIEventListener it finds on it.
	public static GameObject Listened(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIEventListener>();
		return go;
	}

	public static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	// The active audio sources spawned under an object (the sounds that play).
	public static List<string> Playing(GameObject under, List<string> names = null)
	{
		names = names ?? new List<string>();
		for (int i = 0; i < under.transform.childCount; i++)
		{
			GameObject child = under.transform.GetChild(i).gameObject;
			if (child.activeSelf && child.GetComponent<AudioSource>() != null)
				names.Add(child.name);
			Playing(child, names);
		}
		return names;
	}

	// The sounds and the prefabs of these panels; as a scene load does, the sound cache is emptied.
	public static void Register()
	{
		foreach (Type modes in new[] { typeof(SoundManage.UIMode), typeof(SoundManage.ObjMode), typeof(SoundManage.BMGMode) })
			foreach (string name in Enum.GetNames(modes))
			{
				string sound = name;
				if (sound != "Node")
					EngineHost.RegisterPrefab("Audio/" + sound, () => Obj(sound).AddComponent<AudioSource>().gameObject);
			}
		EngineHost.RegisterPrefab("Prefab/Option/UIOption", OptionPanel);
		EngineHost.RegisterPrefab("Prefab/Role/UIRole", RolePanel);
		EngineHost.RegisterPrefab("Prefab/UI/UISystemNotice", () =>
		{
			GameObject notice = Obj("UISystemNotice");
			UIBroadcast broadcast = notice.AddComponent<UIBroadcast>();
			broadcast.Grid = Obj("Grid", notice);
			broadcast.UITextureWeb = new List<UITexture>();
			broadcast.ADItem = Obj("ADItem");
			Obj("TextureInfo", broadcast.ADItem).AddComponent<UITexture>();
			Button("BtnClose", notice, broadcast.BtnClose);
			return notice;
		});
		EngineHost.RegisterPrefab("Prefab/Teaching/TeachingReward", () =>
		{
			GameObject gift = Obj("TeachingReward");
			TeachingReward reward = gift.AddComponent<TeachingReward>();
			reward.m_GetButton = Button("BtnGet", gift, reward.TeachingGetRewardEnd);
			return gift;
		});
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetEffectControl", EffectControl);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetItemEffect", ItemEffect);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItemEffect", DedicateEffect);
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/DedicateItem", () => Obj("DedicateItem").AddComponent<UISprite>().gameObject.AddComponent<DedicateItem>().gameObject);
		EngineHost.RegisterPrefab("Object/LuckBox", () => Obj("LuckBox").AddComponent<BoxCollider>().gameObject);
		EngineHost.RegisterPrefab("Object/LuckBoxUI", () => Obj("LuckBoxUI").AddComponent<TweenScale>().gameObject);
		SoundManageTools.s_SoundManageTools.OnClearAll();
	}

	// The church's HUD parts: the main camera (effect sounds follow it), "HttpScript" (the network, the music),
	// the message box, the anchors, "HeadIcon" (it pulses when an icon arrives; with its RoleHeadControl, which
	// sends the medal as it starts, when asked) and "GetItemCount".
	public static GameObject Hud(bool withHead = false)
	{
		Register();
		Obj("Main Camera").AddComponent<Camera>().transform.tag = "MainCamera";
		Obj("HttpScript").AddComponent<HttpRequestUtil>();
		HttpCache.Instance.init();
		GameObject root = Obj("UI Root");
		root.SetActive(false);
		Scenes.MessageBox(root);
		Obj("AnchorCenter", root);
		Obj("AnchorBottomR", root);
		GameObject head = Obj("RoleHead", root);
		GameObject icon = Obj("HeadIcon", head);
		icon.AddComponent<TweenScale>().enabled = false;
		if (withHead)
		{
			RoleHeadControl role = head.AddComponent<RoleHeadControl>();
			role.m_PlayerHead = icon.AddComponent<UISprite>();
			role.m_TotalSpirit = Obj("TotalSpirit", head).AddComponent<UISlider>();
			role.m_SpiritLabel = Label("SpiritLabel", head);
			role.m_BadgeLabel = Label("BadgeLabel", head);
			role.NowSpiritText = Label("NowSpiritText", head);
			role.m_Badge = Obj("Badge", head).AddComponent<UISprite>();
		}
		Label("GetItemCount", root);
		root.SetActive(true);
		return root;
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
		TweenPosition move = go.AddComponent<TweenPosition>();
		move.enabled = false;
		move.onFinished.Add(new EventDelegate(next));
		TweenScale shrink = go.AddComponent<TweenScale>();
		shrink.enabled = false;
		shrink.onFinished.Add(new EventDelegate(done));
	}

	// What the HUD button "BtnOptions" opens (SceneChurch.postProcessButtonClick).
	public static OptionControl OpenOptions()
	{
		return NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Option/UIOption") as GameObject).GetComponent<OptionControl>();
	}

	// Prefab/Role/UIRole: the stats, the five sheep ("1".."5", animated; a drag turns them), the outfit page (its tab shows the price)
	// with a label per outfit and the change button, the badge-effect switch and the players per rank.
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
		role.ChangeModelUI = Obj("ChangeModelUI", panel);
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
		Button("BtnOutfit", panel, role.InitPlayerModelInfo);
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

	// Prefab/Option/UIOption: the music and sound switches with their on/off backgrounds, reload, quit and close.
	static GameObject OptionPanel()
	{
		GameObject panel = Obj("UIOption");
		OptionControl option = panel.AddComponent<OptionControl>();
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
}
