// Builders for the ugly monster, flock, card-game, space and storage tests: the objects the scripts look up, as the
// scenes and prefabs hold them, and the tables they read.
using System.Collections.Generic;
using Game;
using UnityEngine;
using static ChurchPanels9a;

public static class Panels10
{
	// The Space scene: its sprite with SpaceControl.
	public static void Space()
	{
		UISprite sprite = Obj("Space", Obj("UI Root")).AddComponent<UISprite>();
		sprite.gameObject.AddComponent<SpaceControl>().m_Sprite = sprite;
	}

	// A button wired in the inspector: its UIButton.onClick calls the handler.
	public static GameObject Button(string name, GameObject parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
		return go;
	}

	// A tween the scripts play: off until then.
	public static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	public static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	public static void Answer(string button)
	{
		UICamera.Notify(GameObject.Find(button), "OnClick", null);
	}

	// The card-flip game's scene: the board (the first card, cloned into the 5 x 4 grid), the mode toggles, the labels,
	// the monster, Watie, the countdown tip, the duel models, the play guide, the friends' ranking and the buttons.
	public static void FlopGame()
	{
		GameObject root = Obj("UI Root");
		Scenes.MessageBox(root);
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

		GetEffects();
	}

	// The reward effect: icons fly from where the reward came to the object named, which pulses when they arrive.
	static void GetEffects()
	{
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetEffectControl", () =>
		{
			GameObject effect = Obj("GetEffectControl");
			effect.AddComponent<GetEffectControl>();
			Obj("PointParent", effect);
			return effect;
		});
		EngineHost.RegisterPrefab("UIPrefab/GetItemEffect/GetItemEffect", () =>
		{
			GameObject icon = Obj("GetItemEffect");
			icon.AddComponent<UITexture>();
			GetItemEffect fly = icon.AddComponent<GetItemEffect>();
			Tween<TweenPosition>(icon).onFinished.Add(new EventDelegate(fly.OnNextPos));
			Tween<TweenScale>(icon).onFinished.Add(new EventDelegate(fly.OnCheckDestroy));
			return icon;
		});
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
		foreach (string label in new string[] { "RankLabel", "NameLabel", "ValueLabel" })
			Label(label, row);
		return row;
	}

	// The ugly monsters' invasion as the church scene holds it: UglyNpcControl with the luck-box points of the areas named
	// (one point each), the HUD markers "Monster0..2" and the UI "Camera"; and the prefabs it instantiates.
	public static UglyNpcControl UglyInvasion(params string[] areas)
	{
		foreach (string model in new string[] { "Model/Ugly_NPC", "Model/Ugly_NPC1" })
		{
			EngineHost.RegisterPrefab(model, () =>
			{
				GameObject ugly = Obj("Ugly_NPC");
				ugly.AddComponent<NavMeshAgent>();
				ugly.AddComponent<Animation>();
				ugly.AddComponent<AINavigation>();
				ugly.AddComponent<AIUglyEvil>();
				return ugly;
			});
		}
		EngineHost.RegisterPrefab("Prefab/UI/UglyNpcShowText", () =>
		{
			GameObject notice = Obj("UglyNpcShowText");
			Label("TeleportPlace", notice);
			return notice;
		});
		GetEffects();
		GameObject hud = GameObject.Find("UI Root") ?? Obj("UI Root");
		for (int i = 0; i < 3; i++)
			Obj("Monster" + i, hud);
		if (GameObject.Find("Camera") == null)
			Obj("Camera").AddComponent<Camera>();
		UglyNpcControl control = Obj("UglyNpcControl").AddComponent<UglyNpcControl>();
		foreach (string area in areas)
		{
			Transform point = Obj("Point", GameObject.Find(area) ?? Obj(area)).transform;
			point.position = UglyArea(area);
			control.m_AllPointList.Add(point);
		}
		return control;
	}

	// A spot inside each area's wander box.
	public static Vector3 UglyArea(string area)
	{
		switch (area)
		{
			case "StaffLuckBoxPoint": return new Vector3(-195f, 0f, 0f);
			case "PrayLuckBoxPoint": return new Vector3(119f, 0f, 0f);
			case "TreasuryLuckBoxPoint": return new Vector3(0f, 0f, 140f);
			default: return new Vector3(2f, 0f, 0f);
		}
	}
}
