using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using Xunit;
using static Church;

public class PastorTests
{
	static string Text(GameObject card, string label)
	{
		return card.transform.Find(label).GetComponent<UILabel>().text;
	}

	// What a card shows of a table row: name, type and spirit.
	static string[] Shows(GameObject card, string main)
	{
		return new[] { Text(card, main + "Label_Name"), Text(card, main + "Label_Type"), Text(card, main + "Label_Spirit") };
	}

	static string[] Row(PastorTableStaticData row)
	{
		return new[] { Localization.Get(row.NameID.ToString()), Localization.Get(row.TypeNameID.ToString()), row.Spirit.ToString() };
	}

	[Fact]
	public void ChurchPlacesFourPastors_StaffPanelChangesOne_HudStillAnswers()
	{
		Church.Enter("Elder");
		GameObject sheep = PlayerData.s_PlayerData.m_Player;

		// Four pastors, one under each anchor NPC0..3 in a random order, walking their anchor's box; the layout is kept.
		Dictionary<string, string> layout = PlayerData.s_PlayerData.PastorList;
		Assert.Equal(new[] { "NpcPastor0", "NpcPastor1", "NpcPastor2", "NpcPastor3" }, layout.Keys.OrderBy(k => k));
		for (int i = 0; i < 4; i++)
		{
			Transform anchor = GameObject.Find("NPC" + i).transform;
			Assert.Equal(1, anchor.childCount);
			Assert.Equal("NPC" + i, layout[anchor.GetChild(0).name]);
			Assert.NotNull(anchor.GetChild(0).GetComponent<AINavigation>());
		}
		Assert.Equal(new Vector3(125f, -0.2071223f, 7f), GameObject.Find("NPC2").transform.GetChild(0).GetComponent<AINavigation>().rightTop);

		// The staff room's "Pastor" object opens the panel: four employed pastors from the table, then a hire slot.
		Hit(GameObject.Find("Pastor").transform, GameObject.Find("Pastor").transform.position);
		EngineHost.Step(3);
		UIPastor panel = Object.FindObjectOfType(typeof(UIPastor)) as UIPastor;
		Assert.Equal(Row(PastorTableStaticData.s_PastorTableMap[106151]), Shows(panel.Pastor[1], "Main/"));
		Assert.Equal(Row(PastorTableStaticData.s_PastorTableMap[106114]), Shows(panel.Pastor[3], "Main/"));
		Assert.False(panel.Pastor[4].transform.Find("Main").gameObject.activeSelf);
		Assert.True(panel.Pastor[4].transform.Find("BtnHire").gameObject.activeSelf);

		// Change: the hire page offers six different pastors with their prices; picking the third puts it in the
		// fourth slot, and it can't be picked again.
		Church.Tap("BtnChange");
		Assert.False(panel.UIPastorList.activeSelf);
		Assert.True(panel.UIHire.activeSelf);
		Assert.Equal(6, UIPastor.PastorList.Select(p => p.PastorID).Distinct().Count());
		PastorTableStaticData picked = UIPastor.PastorList[2];
		Assert.Equal(Row(picked), Shows(panel.ChangePastor[2], ""));
		Assert.Equal(picked.PastorPrice.ToString(), Text(panel.ChangePastor[2], "Label_PastorPrice"));
		GameObject pick = panel.ChangePastor[2].transform.Find("BtnChangePastor").gameObject;
		UICamera.Notify(pick, "OnClick", null);
		Assert.True(panel.UIPastorList.activeSelf);
		Assert.Equal(Row(picked), Shows(panel.Pastor[3], "Main/"));
		Assert.Equal(new[] { "Pastor John Lee", "Preacher", "100" }, Shows(panel.Pastor[0], "Main/"));
		Assert.False(pick.GetComponent<UIButton>().isEnabled);
		Assert.Equal("Over", Text(pick, "Label"));

		// The hire slot shows the same candidates again; "new" draws others.
		UICamera.Notify(panel.Pastor[4].transform.Find("BtnHire").gameObject, "OnClick", null);
		Assert.Same(picked, UIPastor.PastorList[2]);
		Church.Tap("BtnNew");
		Assert.Equal(6, UIPastor.PastorList.Count);
		Assert.Equal(Row(UIPastor.PastorList[0]), Shows(panel.ChangePastor[0], ""));
		Church.Tap("BtnReturn");
		Assert.True(panel.UIPastorList.activeSelf);

		// A pastor's own panel: "change" only says it can't yet; close takes it away.
		Church.Tap("BtnInfoChange");
		Assert.Equal("Pastors cannot be changed yet.", Church.Message);
		UICamera.Notify(UIMsgControl.s_UIMsgControl.m_BtnOK, "OnClick", null);
		Church.Tap("BtnInfoClose");
		EngineHost.Step();
		Assert.Null(GameObject.Find("PastorInfo"));

		// Closing hides the panel; the HUD's buttons still do their own work.
		Church.Tap("UIPastor(Clone)/BtnClose");
		Assert.False(panel.gameObject.activeSelf);
		Church.Tap("BtnStaffT");
		Assert.Equal(GameObject.Find("StaffPortal").transform.position, sheep.transform.position);
	}

	[Fact]
	public void UIPastorNew_StartsWithEmptySlots_HiringRecordsTheCandidate()
	{
		Church.Enter("Elder");
		// The newer staff window stands hidden in the church; no script opens it.
		UIPastorNew staff = GameObject.Find("AnchorCenter").transform.Find("UIPastorNew").GetComponent<UIPastorNew>();
		staff.gameObject.SetActive(true);
		EngineHost.Step();
		Assert.All(staff.Pastor, slot => Assert.False(slot.transform.Find("Main").gameObject.activeSelf));

		UICamera.Notify(staff.Pastor[0].transform.Find("BtnHire").gameObject, "OnClick", null);
		Assert.True(staff.UIHire.activeSelf);
		Assert.Equal(6, UIPastorNew.PastorList.Select(p => p.PastorID).Distinct().Count());
		Assert.Equal(UIPastorNew.PastorList[4].PastorPrice.ToString(), Text(staff.ChangePastor[4], "Label_PastorPrice"));
		Assert.Equal(Row(UIPastorNew.PastorList[4]), Shows(staff.ChangePastor[4], ""));
		GameObject pick = staff.ChangePastor[4].transform.Find("BtnChangePastor").gameObject;
		UICamera.Notify(pick, "OnClick", null);
		Assert.Equal(new[] { UIPastorNew.PastorList[4].PastorID.ToString() }, staff.pastorid);
		Assert.False(pick.GetComponent<UIButton>().isEnabled);
		Assert.False(staff.UIHire.activeSelf);
	}

	[Fact]
	public void PastorControl_NextEntryPlacesTheSavedLayout_LessTheTaughtPastor()
	{
		Church.Enter("Deacon");
		Dictionary<string, string> layout = new Dictionary<string, string>(PlayerData.s_PlayerData.PastorList);
		string taught = layout.Keys.First();
		Dictionary<string, string> left = PlayerData.s_PlayerData.PastorList;
		left.Remove(taught);
		PlayerData.s_PlayerData.PastorList = left;

		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step();
		foreach (KeyValuePair<string, string> pair in layout)
		{
			Transform anchor = GameObject.Find(pair.Value).transform;
			Assert.Equal(pair.Key == taught ? 0 : 1, anchor.childCount);
			if (pair.Key != taught)
				Assert.Equal(pair.Key, anchor.GetChild(0).name);
		}
	}
}
