using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests
{
	static List<string> Icons(GameObject effect)
	{
		Transform parent = effect.transform.Find("PointParent");
		List<string> names = new List<string>();
		for (int i = 0; i < parent.childCount; i++)
			names.Add(parent.GetChild(i).name);
		return names;
	}

	static int Items()
	{
		return PlayerData.s_PlayerData.ItemList.Values.Sum();
	}

	[Fact]
	public void RewardGivesOneToThreeItemsTwentyTimesADay_IconsFlyToTheAvatarAndGo()
	{
		Church.Enter("Hannah");
		GameObject headIcon = GameObject.Find("HeadIcon");
		// A panel that rewards a prayer adds GetReward to itself (UIPray, UIChurch, ...); its button gives the start.
		Player_Move.OpenUI = true;
		Player_Move.UIName = "Pray";
		EngineHost.Step(3);
		GetReward reward = Church.Get<GetReward>("AnchorCenter/UIPray(Clone)");

		reward.GetRewardItem(new Vector3(1f, 0f, 0f));
		Assert.Equal(19, (int)PlayerData.s_PlayerData.GetrewardCount);
		Assert.Equal("19", GameObject.Find("GetItemCount").GetComponent<UILabel>().text);
		Dictionary<string, int> items = PlayerData.s_PlayerData.ItemList;
		Assert.InRange(items.Count, 1, 3);
		Assert.All(items.Values, n => Assert.InRange(n, 1, 3));
		Assert.All(items.Keys, id => Assert.True(Game.ItemTableStaticData.s_ItemTableMap.ContainsKey(int.Parse(id))));
		GameObject effect = GameObject.Find("GetEffectControl(Clone)");
		Assert.Equal(items.Keys.OrderBy(k => k), Icons(effect).OrderBy(k => k));
		Assert.Equal(new[] { "GetReward(Clone)" }, Church.Playing(Camera.main.gameObject));

		// The icons scatter, fly to the avatar, shrink there as it pulses, and go with their effect.
		EngineHost.StepSeconds(4.1f);
		GameObject icon = effect.transform.Find("PointParent").GetChild(0).gameObject;
		Assert.NotNull(icon.GetComponent<UITexture>().mainTexture);
		Assert.Equal(headIcon.transform.position, icon.transform.position);
		Assert.True(headIcon.GetComponent<TweenScale>().enabled);
		EngineHost.StepSeconds(1f);
		Assert.True(effect == null);

		// Twenty a day: the last one shows 0, then nothing more is given.
		for (int i = 0; i < 19; i++)
			reward.GetRewardItem(Vector3.zero);
		Assert.Equal("0", GameObject.Find("GetItemCount").GetComponent<UILabel>().text);
		int given = Items();
		EngineHost.StepSeconds(6f);
		reward.GetRewardItem(Vector3.zero);
		Assert.Equal(given, Items());
		Assert.Null(GameObject.Find("GetEffectControl(Clone)"));
	}

	[Fact]
	public void LuckyBoxComesEvery30sToOneSpot_OneAtATime_TakenItGivesFourItems()
	{
		Church.Enter("Hannah");
		// The spots are the children of the areas' LuckBoxPointControl.
		Vector3[] spots = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(LuckBoxPointControl)), area => ((LuckBoxPointControl)area).transform.GetChild(0).position);

		EngineHost.StepSeconds(29f);
		Assert.Null(GameObject.Find("LuckBox(Clone)"));
		EngineHost.StepSeconds(2f);
		GameObject box = GameObject.Find("LuckBox(Clone)");
		Assert.Contains(box.transform.position, spots);
		EngineHost.StepSeconds(31f);
		Assert.Single(Object.FindObjectsOfType(typeof(BoxCollider)), c => c.name == "LuckBox(Clone)");

		// The player takes the HUD's button of the box's room, then taps the box and walks up to it: the box goes, its
		// panel pops up, then 4 items.
		string room = new[] { "Church", "Pray", "Treasury", "Staff" }
			.OrderBy(r => Vector3.Distance(GameObject.Find(r + "Portal").transform.position, box.transform.position)).First();
		Church.Tap("Btn" + room + "T");
		EngineHost.StepSeconds(3.1f);
		Church.Hit(box.transform, box.transform.position);
		Assert.True(EngineHost.StepUntil(() => box == null, 200));
		Assert.NotNull(GameObject.Find("LuckBoxUI(Clone)"));
		Assert.Empty(PlayerData.s_PlayerData.ItemList);
		EngineHost.StepSeconds(1.1f);
		Assert.Null(GameObject.Find("LuckBoxUI(Clone)"));
		Assert.Equal(4, PlayerData.s_PlayerData.ItemList.Count);
		Assert.All(PlayerData.s_PlayerData.ItemList.Values, n => Assert.Equal(1, n));
		Assert.Equal(4, Icons(GameObject.Find("GetEffectControl(Clone)")).Count);
		EngineHost.StepSeconds(30f);
		Assert.NotNull(GameObject.Find("LuckBox(Clone)"));
	}
}
