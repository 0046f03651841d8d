using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UglyMonsterTests
{
	// What Player_Move hands the church once the player has walked up to the monster tapped.
	static void Strike(AIUglyEvil ugly)
	{
		Player_Move.OpenUI = true;
		Player_Move.UIName = ugly.name;
		EngineHost.StepSeconds(1.6f);
	}

	// The HUD markers shown, one per monster in the church.
	static int Markers()
	{
		return Enumerable.Range(0, 3).Count(i => GameObject.Find("Monster" + i) != null);
	}

	static int Blood()
	{
		Transform anchor = GameObject.Find("AnchorCenter").transform;
		return Enumerable.Range(0, anchor.childCount).Count(i => anchor.GetChild(i).name == "Blood(Clone)");
	}

	[Fact]
	public void UglyMonster_ComesAfterThreeMinutes_TakesSpirit_FallsToItsThirdBlowAndDropsItems()
	{
		Church.Enter("Ruth");
		PlayerData.s_PlayerData.Spirit = 1500;
		UglyNpcControl invasion = Object.FindObjectOfType(typeof(UglyNpcControl)) as UglyNpcControl;
		EngineHost.StepSeconds(179f);
		Assert.Empty(invasion.m_UglyNpc);
		Assert.Equal(0, Markers());

		EngineHost.StepSeconds(2f);
		List<GameObject> monsters = invasion.m_UglyNpc.ToList();
		int count = monsters.Count;
		Assert.InRange(count, 1, 3);
		Assert.Equal(Enumerable.Range(0, count).Select(i => "Ugly_NPC" + i), monsters.Select(m => m.name));
		Assert.Equal(monsters.Select(m => m.name), PlayerData.s_PlayerData.UglyNPC);
		Assert.Equal(count, Markers());
		Assert.Equal(1500 - 200 * count, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Equal((200 * count).ToString(), GameObject.Find("AnchorCenter/UglyNpcShowText(Clone)/TeleportPlace").GetComponent<UILabel>().text);
		Assert.Equal(1, Blood());
		EngineHost.StepSeconds(15f);
		Assert.Equal(2, Blood());

		// Two blows hurt a monster; the third kills it: it drops four items and is gone.
		int items = PlayerData.s_PlayerData.ItemList.Values.Sum();
		foreach (GameObject monster in monsters)
		{
			AIUglyEvil ugly = monster.GetComponent<AIUglyEvil>();
			Strike(ugly);
			Assert.Equal(1, ugly.HitCoount);
			Strike(ugly);
			Assert.Equal(2, ugly.HitCoount);
			Strike(ugly);
			Assert.Equal("Die", ugly.stateName);
			Assert.NotNull(GameObject.Find("Ugly_NPC_dead(Clone)"));
			EngineHost.StepSeconds(1.5f);
			Assert.True(monster == null, ugly.stateName);
			items += 4;
			Assert.Equal(items, PlayerData.s_PlayerData.ItemList.Values.Sum());
			Assert.Equal(--count, Markers());
			Assert.Equal(count, PlayerData.s_PlayerData.UglyNPC.Count);
		}
		// The death's effect goes once its particles have played (5 s); the last one gone, the blood stops; the next
		// invasion comes three minutes later.
		EngineHost.StepSeconds(3.6f);
		Assert.Null(GameObject.Find("Ugly_NPC_dead(Clone)"));
		int blood = Blood();
		EngineHost.StepSeconds(166.4f);
		Assert.Equal(blood, Blood());
		Assert.Empty(invasion.m_UglyNpc);
		EngineHost.StepSeconds(15f);
		Assert.NotEmpty(invasion.m_UglyNpc);
	}

	[Fact]
	public void UglyMonster_SavedOnesComeBackOnEachEntry_AtAnyLuckBoxPoint_WithoutANewLossAfterAGame()
	{
		Church.Enter("Naomi");
		UnityEngine.Random.seed = 24;
		PlayerData.s_PlayerData.UglyNPC = new List<string> { "Ugly_NPC0", "Ugly_NPC1" };
		PlayerData.s_PlayerData.Spirit = 1500;
		// Back from the card game or the space scene (login sets 0).
		PlayerData.s_PlayerData.InGame = 1;
		HashSet<Vector3> areas = new HashSet<Vector3>();
		for (int entry = 0; entry < 12; entry++)
		{
			LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.Church);
			Assert.True(Church.StepUntilScene("Church", 20));
			EngineHost.Step();
			UglyNpcControl invasion = Object.FindObjectOfType(typeof(UglyNpcControl)) as UglyNpcControl;
			Assert.Equal(new string[] { "Ugly_NPC0", "Ugly_NPC1" }, invasion.m_UglyNpc.Select(m => m.name));
			Assert.Equal(2, Markers());
			areas.Add(invasion.m_UglyNpc[0].GetComponent<AINavigation>().rightTop);
		}
		Assert.Equal(4, areas.Count);
		Assert.Equal(1500, (int)PlayerData.s_PlayerData.Spirit);
		Assert.Null(GameObject.Find("AnchorCenter/UglyNpcShowText(Clone)"));
	}
}
