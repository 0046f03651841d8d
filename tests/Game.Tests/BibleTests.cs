using System.Linq;
using UnityEngine;
using Xunit;
using static Church;

public class BibleTests
{
	// Walks to the object and waits for the Bible window it opens.
	static UIChurch Open(Transform target)
	{
		Hit(target, target.position);
		Assert.True(EngineHost.StepUntil(() => Object.FindObjectOfType(typeof(UIChurch)) != null, 200));
		EngineHost.Step(2);
		return Object.FindObjectOfType(typeof(UIChurch)) as UIChurch;
	}

	static int Items()
	{
		return PlayerData.s_PlayerData.ItemList.Values.Sum();
	}

	[Fact]
	public void TestamentsShowTheSavedPassage_ReadingPaysOnce_PastorsTeach()
	{
		Church.Enter("Reader");

		// The Old Testament: a random volume's first passage; the reward shows once scrolled to the end.
		UIChurch window = Open(Tappable("Spirit"));
		Assert.Equal("Old Testament", window.m_Label_Main.text);
		Assert.InRange((int)PlayerData.s_PlayerData.OldBibleVolume, 1, 39);
		Assert.StartsWith(window.m_TitleLabel.text + " 1: ", window.m_Label_Bible.text);
		Assert.False(window.m_BtnLove.activeSelf);
		window.m_ScrollBible.value = 1f;
		Assert.True(window.m_BtnLove.activeSelf);

		// Reading pays once, however often the button is tapped: items, one of the day's 20 rewards, the next page.
		int items = Items();
		UICamera.Notify(window.m_BtnLove, "OnClick", null);
		UICamera.Notify(window.m_BtnLove, "OnClick", null);
		Assert.InRange(Items() - items, 1, 9);
		Assert.Equal(19, (int)PlayerData.s_PlayerData.GetrewardCount);
		Assert.Equal("19", GameObject.Find("GetItemCount").GetComponent<UILabel>().text);
		Assert.Equal(1, (int)PlayerData.s_PlayerData.OldBiblePage);
		EngineHost.Step(5);
		Assert.Null(Object.FindObjectOfType(typeof(UIChurch)));

		// The next reading goes on in the same volume; after its last passage the next one starts a new volume.
		string title = window.m_TitleLabel.text;
		window = Open(Tappable("Spirit"));
		Assert.StartsWith(title + " 2: ", window.m_Label_Bible.text);
		Assert.Equal(0, (int)PlayerData.s_PlayerData.OldBibleVolume);
		Church.Tap("UIBibleverse(Clone)/BtnClose");
		EngineHost.Step();

		// The New Testament.
		window = Open(Tappable("Bible"));
		Assert.Equal("New Testament", window.m_Label_Main.text);
		Assert.InRange((int)PlayerData.s_PlayerData.NewBibleVolume, 1, 27);
		Assert.StartsWith(window.m_TitleLabel.text + " 1: ", window.m_Label_Bible.text);
		Church.Tap("UIBibleverse(Clone)/BtnClose");
		EngineHost.Step();

		// A pastor stops, turns to the sheep and teaches; his reward is offered at once and turns no testament's page;
		// afterwards he can't be tapped again and leaves the saved layout.
		GameObject pastor = GameObject.Find("NPC0").transform.GetChild(0).gameObject;
		window = Open(pastor.transform);
		Assert.Equal("Spiritual teaching", window.m_Label_Main.text);
		Assert.Equal("A word from the pastor", window.m_TitleLabel.text);
		Assert.StartsWith("Teaching ", window.m_Label_Bible.text);
		Assert.False(pastor.GetComponent<NavMeshAgent>().enabled);
		Assert.True(window.m_BtnLove.activeSelf);
		UICamera.Notify(window.m_BtnLove, "OnClick", null);
		Assert.Equal(18, (int)PlayerData.s_PlayerData.GetrewardCount);
		Assert.Equal(0, (int)PlayerData.s_PlayerData.NewBiblePage);
		Assert.False(pastor.GetComponent<CapsuleCollider>().enabled);
		Assert.False(PlayerData.s_PlayerData.PastorList.ContainsKey(pastor.name));
	}
}
