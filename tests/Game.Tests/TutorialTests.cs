using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// The church's tutorial: the three steps of key "Church".
	static List<GameObject> Tutorial()
	{
		Transform tutorial = GameObject.Find("AnchorCenter/Tutorial").transform;
		return new List<GameObject> { tutorial.Find("Step1").gameObject, tutorial.Find("Step2").gameObject, tutorial.Find("Step3").gameObject };
	}

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	static int Shown(List<GameObject> steps)
	{
		return steps.FindIndex(s => s.activeSelf) + 1;
	}

	static List<string> Flying(GameObject effect)
	{
		Transform parent = effect.transform.Find("PointParent");
		if (parent.GetChild(0).GetComponent<DedicateItemEffect>() != null)
			parent = parent.GetChild(0);
		List<string> names = new List<string>();
		for (int i = 0; i < parent.childCount; i++)
			names.Add(parent.GetChild(i).name);
		return names;
	}

	[Fact]
	public void TutorialStepsInOrder_ReplayedWithTheHelpButton_ItsGiftGives1000SpiritAndTenItems()
	{
		Church.Enter("Timothy");
		List<GameObject> steps = Tutorial();
		Assert.Equal(1, Shown(steps));
		for (int i = 0; i < 2; i++)
		{
			Click(steps[i].transform.Find("BtnNext").gameObject);
			Assert.Equal(i + 2, Shown(steps));
			Assert.Single(steps, s => s.activeSelf);
		}
		Click(steps[2].transform.Find("BtnNext").gameObject);
		Assert.Equal(0, Shown(steps));
		Assert.Contains("Church", PlayerData.s_PlayerData.TeachingStep);
		GameObject gift = GameObject.Find("AnchorBottomR/TeachingReward(Clone)");
		Assert.Equal(new Vector3(300f, 550f, 0f), gift.transform.localPosition);
		Assert.Equal(1, (int)PlayerData.s_PlayerData.IsGiveTeachingReward);

		// The help button shows it again from step 1; going through it again gives no second gift.
		Click(GameObject.Find("AnchorCenter/Tutorial/BtnHelp"));
		Assert.Equal(1, Shown(steps));
		foreach (GameObject step in steps)
			Click(step.transform.Find("BtnNext").gameObject);
		Assert.Equal(0, Shown(steps));
		Assert.Equal(1, GameObject.Find("AnchorBottomR").transform.childCount);

		// The gift: 1000 spirit flies to the avatar as digits, ten items as icons; the icon goes; a second tap pays nothing.
		Click(gift.transform.Find("BtnGet").gameObject);
		Assert.Equal(new[] { 1000, 1000 }, new[] { (int)PlayerData.s_PlayerData.Spirit, (int)PlayerData.s_PlayerData.TotalSpirit });
		Assert.Equal(10, PlayerData.s_PlayerData.ItemList.Count);
		Assert.Equal("1000", GameObject.Find("NowSpiritText").GetComponent<UILabel>().text);
		Assert.Equal(2, (int)PlayerData.s_PlayerData.IsGiveTeachingReward);
		Transform center = GameObject.Find("AnchorCenter").transform;
		GameObject[] effects = Enumerable.Range(0, center.childCount).Select(i => center.GetChild(i).gameObject).Where(c => c.GetComponent<GetEffectControl>() != null).ToArray();
		Assert.Equal(new[] { "1", "0", "0", "0" }, Flying(effects[0]));
		Assert.Equal(PlayerData.s_PlayerData.ItemList.Keys.OrderBy(k => k), Flying(effects[1]).OrderBy(k => k));
		Click(gift.transform.Find("BtnGet").gameObject);
		Assert.Equal(1000, (int)PlayerData.s_PlayerData.Spirit);
		EngineHost.StepSeconds(6.2f);
		Assert.True(gift == null && effects[0] == null && effects[1] == null);

		// The next start: the finished tutorial does not show by itself.
		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(5);
		Assert.Equal(0, Shown(Tutorial()));
	}

	[Fact]
	public void BeginnerPagesTurnOnEachTap_AfterTheLastTheOverlayHidesAndStartsAgainFromTheFirst()
	{
		Church.Enter("Lois");
		// At the end of the camera's fly-in into a room, the church opens the beginner's pages for a player back the same
		// day from no game (InGame 0).
		Church.Tap("BtnChurchT");
		EngineHost.StepSeconds(3.1f);
		Newheadtecth pages = Church.Get<Newheadtecth>("AnchorCenter/NewTeaching03(Clone)");
		GameObject overlay = pages.gameObject;
		EngineHost.Step();
		Assert.Equal(0, pages.TeachingStepList.FindIndex(p => p.activeSelf));
		Assert.Single(pages.TeachingStepList, p => p.activeSelf);

		Click(pages.m_BgBtn);
		Click(pages.m_BgBtn);
		Assert.Equal(2, pages.TeachingStepList.FindIndex(p => p.activeSelf));
		Assert.Single(pages.TeachingStepList, p => p.activeSelf);
		Click(pages.m_BgBtn);
		Assert.False(overlay.activeSelf);
		Assert.Equal(0, pages.TeachingStepList.FindIndex(p => p.activeSelf));
		Assert.Single(pages.TeachingStepList, p => p.activeSelf);
	}
}
