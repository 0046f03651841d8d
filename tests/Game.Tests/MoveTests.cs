using System.Linq;
using UnityEngine;
using Xunit;
using static Church;

public class MoveTests
{
	static GameObject Under(string parent, string name)
	{
		Transform t = GameObject.Find(parent).transform.FindChild(name);
		return t == null ? null : t.gameObject;
	}

	// The newest tip (each teleport adds one under AnchorCenter).
	static string Tip(string label)
	{
		Transform anchor = GameObject.Find("AnchorCenter").transform, tip = null;
		for (int i = 0; i < anchor.childCount; i++)
			if (anchor.GetChild(i).name == "TeleportText(Clone)")
				tip = anchor.GetChild(i);
		return tip.FindChild(label).GetComponent<UILabel>().text;
	}

	static float Flat(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}

	[Fact]
	public void TapWalksAndOpens_TeleportsMoveBetweenRooms_NameTagsFollow()
	{
		Church.Enter("Walker");
		Player_Move move = Object.FindObjectOfType(typeof(Player_Move)) as Player_Move;
		GameObject sheep = PlayerData.s_PlayerData.m_Player;
		PlayerName nameTag = sheep.GetComponent<PlayerName>();
		Animation anim = sheep.GetComponent<Animation>();
		float y = sheep.transform.position.y;

		// A tap (press and release within 0.1 s) goes through the UI and world raycasts, which hit nothing here.
		EngineHost.SetMouse(new Vector3(400f, 300f, 0f), true);
		EngineHost.Step();
		EngineHost.SetMouse(new Vector3(400f, 300f, 0f), false);
		EngineHost.Step();
		Assert.False(move.isMoving);

		// A tap on the floor: the sheep runs there and stands; its name tag stays over its head.
		Hit(GameObject.Find("Floor").transform, new Vector3(3f, y, 4f));
		EngineHost.Step();
		Assert.True(anim.IsPlaying("run"));
		Assert.True(EngineHost.StepUntil(() => !move.isMoving, 200));
		Assert.True(Flat(sheep.transform.position, new Vector3(3f, 0f, 4f)) <= 0.2f);
		EngineHost.Step();
		Assert.True(anim.IsPlaying("idle"));
		Assert.Equal("[E63F00]Walker[-]", nameTag.UI.GetComponentInChildren<UILabel>().text);
		Assert.True(nameTag.UI.activeSelf);
		Assert.InRange(Vector3.Distance(nameTag.WorldToUI(sheep.transform.Find("head").position), nameTag.UI.transform.position), 0f, 1e-4f);

		// A tap on the Bible: the sheep walks up to it, and the church opens the New Testament.
		GameObject bible = Tappable("Bible").gameObject;
		Hit(bible.transform, bible.transform.position);
		Assert.True(EngineHost.StepUntil(() => GameObject.Find("UIBibleverse(Clone)") != null, 200));
		Assert.True(Flat(sheep.transform.position, bible.transform.position) <= 2f);
		Assert.Equal("New Testament", GameObject.Find("UIBibleverse(Clone)").GetComponent<UIChurch>().m_Label_Main.text);
		Assert.False(Player_Move.OpenUI);

		// The HUD's prayer-room button: the sheep stands at the prayer portal, the tip names the room, the camera flies
		// in for 3 s while the name tags hide and the HUD slides in; then taps move it again.
		Church.Tap("BtnPrayT");
		Assert.Equal(GameObject.Find("PrayPortal").transform.position, sheep.transform.position);
		Assert.Equal("Moving to", Tip("TeleportTip"));
		Assert.Equal("Prayer Room", Tip("TeleportPlace"));
		EngineHost.Step();
		Assert.True(move.m_BoolCamMove);
		Assert.False(nameTag.UI.activeSelf);
		Assert.True(GameObject.Find("MainUIBottom").GetComponent<TweenPosition>().enabled);
		EngineHost.StepSeconds(3.1f);
		Assert.False(move.m_BoolCamMove);
		Assert.True(nameTag.UI.activeSelf);
		// The sheep stands in the prayer portal's trigger: arriving opens no menu; it walks out, and back in, which
		// opens the teleport menu; the menu's church button moves it and closes the menu.
		moveTo portal = GameObject.Find("PrayPortal").GetComponent<moveTo>();
		CharacterController body = sheep.GetComponent<CharacterController>();
		Call(portal, "OnTriggerEnter", body);
		Assert.Null(Under("AnchorCenter", "UITeleport(Clone)"));
		Hit(GameObject.Find("Floor").transform, sheep.transform.position + new Vector3(2f, 0f, 0f));
		EngineHost.Step(5);
		Assert.True(Flat(sheep.transform.position, portal.transform.position) > 0.3f);
		Call(portal, "OnTriggerExit", body);
		Call(portal, "OnTriggerEnter", body);
		Assert.NotNull(Under("AnchorCenter", "UITeleport(Clone)"));
		// Leaving another pad keeps this pad's menu; out of this one and back in opens it again.
		Call(GameObject.Find("ChurchPortal").GetComponent<moveTo>(), "OnTriggerExit", body);
		EngineHost.Step();
		Assert.NotNull(Under("AnchorCenter", "UITeleport(Clone)"));
		Call(portal, "OnTriggerExit", body);
		EngineHost.Step();
		Assert.Null(Under("AnchorCenter", "UITeleport(Clone)"));
		Call(portal, "OnTriggerEnter", body);
		Assert.NotNull(Under("AnchorCenter", "UITeleport(Clone)"));
		Church.Tap("ChurchT");
		EngineHost.Step();
		Assert.Null(Under("AnchorCenter", "UITeleport(Clone)"));
		Assert.Equal(GameObject.Find("ChurchPortal").transform.position, sheep.transform.position);
		Assert.Equal("Church Hall", Tip("TeleportPlace"));
		Assert.True(GameObject.Find("BtnChurchT").GetComponent<UIToggle>().value);

		// Pastors bear four different names of the pastor table; their tags show within 10 units of the sheep only.
		EngineHost.StepSeconds(3.1f);
		Object[] pastors = Object.FindObjectsOfType(typeof(NPCName));
		Assert.Equal(4, pastors.Select(p => ((NPCName)p).NPC_Name).Distinct().Count());
		Assert.All(pastors, p => Assert.Contains(Game.PastorTableStaticData.s_PastorTableMap.Values, row => row.NameID.ToString() == ((NPCName)p).NPC_Name));
		// The player taps where the church hall's pastor stands, again as it walks on, until the sheep is beside it.
		Transform near = GameObject.Find("NPC0").transform.GetChild(0);
		Assert.True(EngineHost.StepUntil(() =>
		{
			Hit(GameObject.Find("Floor").transform, near.position);
			return Flat(sheep.transform.position, near.position) < 3f;
		}, 1200));
		foreach (NPCName pastor in pastors)
		{
			Assert.Equal("[ffff00]" + Localization.Get(pastor.NPC_Name) + "[-]", pastor.UI.transform.FindChild("Label").GetComponent<UILabel>().text);
			Assert.Equal(Vector3.Distance(sheep.transform.position, pastor.transform.position) < 10f, pastor.UI.activeSelf);
		}
		Assert.True(near.GetComponent<NPCName>().UI.activeSelf);

		// The player closes the Bible and taps the pastor, who teaches; his reward taken, he turns round once and goes,
		// and his name tag with him.
		Church.Tap("UIBibleverse(Clone)/BtnClose");
		GameObject tag = near.GetComponent<NPCName>().UI;
		Hit(near, near.position);
		Assert.True(EngineHost.StepUntil(() => GameObject.Find("UIBibleverse(Clone)/BtnLove") != null, 200));
		EngineHost.Step(2);
		Church.Tap("UIBibleverse(Clone)/BtnLove");
		EngineHost.StepSeconds(1.1f);
		Assert.True(near == null && tag == null);
	}
}
