using System.Linq;
using UnityEngine;
using Xunit;

public class MailTests
{
	static void Yes()
	{
		UICamera.Notify(UIMsgControl.s_UIMsgControl.m_BtnYes, "OnClick", null);
	}

	static UIMailItemControl[] Rows(UIMailControl mail)
	{
		return Enumerable.Range(0, mail.m_UIGrid.transform.childCount).Select(i => mail.m_UIGrid.transform.GetChild(i).GetComponent<UIMailItemControl>()).ToArray();
	}

	[Fact]
	public void Mail_InboxReadReplyCooldownDelete()
	{
		SceneChurch church = Church.Enter("Abel");
		string bob = Church.Other("Bob");
		TestWorld.Send<SendMsg>(HttpRequestInfoTYPE.SendMsg, new PSendMsg { token = bob, receiver_name = "Abel", subject = "Hello", content = "Peace be with you" });
		TestWorld.Send<SendMsg>(HttpRequestInfoTYPE.SendMsg, new PSendMsg { token = bob, receiver_name = "Abel", subject = "Sunday", content = "See you at church" });
		EngineHost.StepSeconds(10);

		Church.Tap("BtnMails");
		EngineHost.Step(2);
		UIMailControl mail = Church.Get<UIMailControl>("UIMail(Clone)");
		UIMailItemControl[] rows = Rows(mail);
		Assert.Equal(new[] { "Sunday", "Hello" }, rows.Select(r => r.m_TitelLabel.text));
		Assert.Equal("Bob", rows[1].m_SenderLabel.text);
		Assert.True(rows[1].m_NoReadLabel.gameObject.activeSelf);
		Assert.True(church.m_UIMailTipControl.m_MailTipObj.activeSelf);
		// Asked for again while the window is open, each mail still shows once.
		Church.Tap("BtnMails");
		EngineHost.Step(2);
		rows = Rows(mail);
		Assert.Equal(new[] { "Sunday", "Hello" }, rows.Select(r => r.m_TitelLabel.text));

		UICamera.Notify(rows[1].gameObject, "OnClick", null);
		Assert.True(mail.m_UIMailLookControl.gameObject.activeSelf);
		Assert.Equal("Peace be with you", mail.m_UIMailLookControl.m_ContentLabel.text);
		Assert.True(rows[1].m_IsReadLabel.gameObject.activeSelf);
		int helloId = TestWorld.Server.Mails.Single(m => m.Subject == "Hello").Id;
		Assert.Contains(helloId.ToString(), PlayerData.s_PlayerData.ReadMailList);

		Church.Tap("MailLook/BtnReply");
		UIMailSendControl send = mail.m_UIMailSendControl;
		Assert.True(send.gameObject.activeSelf);
		Assert.Equal("Bob", send.Name_Input.value);
		send.Title_Input.value = "Re: Hello";
		send.Content_Input.value = "And also with you";
		Church.Tap("MailSend/BtnSend");
		Assert.Equal(Localization.Get("210070"), Church.Message);
		Yes();
		EngineHost.Step(2);
		Assert.Equal(Localization.Get("210051"), Church.Message);
		GameServer.Mail reply = TestWorld.Server.Mails.Single(m => m.Subject == "Re: Hello");
		Assert.Equal("Abel", reply.Sender);
		Assert.Equal("Bob", reply.Receiver.Nickname);
		Assert.Equal("", send.Content_Input.value);

		send.Name_Input.value = "Bob";
		send.Title_Input.value = "Again";
		send.Content_Input.value = "Too soon";
		Church.Tap("MailSend/BtnSend");
		Assert.Equal(Localization.Get("210084"), Church.Message);
		Assert.Equal(3, TestWorld.Server.Mails.Count);

		UICamera.Notify(rows[1].transform.Find("BtnDelete").gameObject, "OnClick", null);
		Yes();
		EngineHost.Step(2);
		Assert.DoesNotContain(TestWorld.Server.Mails, m => m.Id == helloId);
		Assert.Single(Rows(mail));
		Assert.DoesNotContain(helloId.ToString(), PlayerData.s_PlayerData.ReadMailList);
		Assert.True(church.m_UIMailTipControl.m_MailTipObj.activeSelf);
		UICamera.Notify(Rows(mail)[0].gameObject, "OnClick", null);
		Assert.False(church.m_UIMailTipControl.m_MailTipObj.activeSelf);

		// Opened again at once, the window shows the inbox the net control holds, without the deleted mail.
		Church.Tap("UIMail(Clone)/BtnClose");
		EngineHost.Step();
		Church.Tap("BtnMails");
		EngineHost.Step();
		Assert.Equal(new[] { "Sunday" }, Rows(Church.Get<UIMailControl>("UIMail(Clone)")).Select(r => r.m_TitelLabel.text));
	}

	// Types the mail, taps send and answers yes; returns the message shown then.
	static string Send(UIMailSendControl send, string to, string subject, string content)
	{
		send.Name_Input.value = to;
		send.Title_Input.value = subject;
		send.Content_Input.value = content;
		Church.Tap("MailSend/BtnSend");
		Yes();
		EngineHost.Step(2);
		return Church.Message;
	}

	[Fact]
	public void MailRefused_ToSelfFilteredSubjectUnknownReceiver_StoresNothingAndStartsNoCooldown()
	{
		Church.Enter("Abel");
		Church.Other("Bob");
		Church.Tap("BtnMails");
		EngineHost.Step();
		Church.Tap("UIMail(Clone)/BtnWrite");
		UIMailSendControl send = Church.Get<UIMailControl>("UIMail(Clone)").m_UIMailSendControl;

		Assert.Equal(Localization.Get("210082"), Send(send, "Abel", "Hi", "Hello"));
		Assert.Equal(Localization.Get("210071"), Send(send, "Bob", "damn", "Hello"));
		Assert.Equal(Localization.Get("210052"), Send(send, "Nobody", "Hi", "Hello"));
		Assert.Equal("Hello", send.Content_Input.value);
		Assert.Empty(TestWorld.Server.Mails);
		Assert.Equal(Localization.Get("210051"), Send(send, "Bob", "Hi", "Hello"));
		Assert.Single(TestWorld.Server.Mails);
	}
}
