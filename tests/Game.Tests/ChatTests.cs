using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests
{
	// The rows' texts without their colour tags.
	static string[] Lines(UIChatRoomControl room)
	{
		Transform table = room.m_table.transform;
		return Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i).GetComponent<UIChatRoomItemControl>().m_ChatLabel.text).Select(t => t.Substring(8, t.Length - 11)).ToArray();
	}

	static string[] Poll(string token, int channelNo)
	{
		return TestWorld.Send<GetChat>(HttpRequestInfoTYPE.GetChat, new PGetChat { token = token, channelNo = channelNo }).chat_content;
	}

	[Fact]
	public void Chat_LinesReachTheirChannelOnlyFilterCooldownTicker()
	{
		Church.Enter("Abel");
		string bob = Church.Other("Bob");
		TestWorld.Send<Chat>(HttpRequestInfoTYPE.Chat, new PChat { token = bob, channelNo = 1, content = "Bob#Hello church", receive_name = "" });
		TestWorld.Send<Chat>(HttpRequestInfoTYPE.Chat, new PChat { token = bob, channelNo = 2, content = "Bob#Other room", receive_name = "" });
		EngineHost.StepSeconds(6);

		Church.Tap("BtnChat");
		EngineHost.Step();
		UIChatRoomControl room = Church.Get<UIChatRoomControl>("AnchorCenter/UIChatRoom(Clone)");
		Assert.Equal(new[] { "Welcome to the chat room.", "Hello church" }, Lines(room));
		UILabel ticker = Church.Get<UILabel>("UIChatBar/MiniChatWindow");
		EngineHost.StepSeconds(4);
		Assert.Contains("Hello church", ticker.text);

		room.m_ChatInput.value = "Amen";
		Assert.Contains("Keyin(Clone)", Church.Playing(Camera.main.gameObject));
		Church.Tap("UIChatRoom(Clone)/BtnSend");
		EngineHost.Step(2);
		Assert.Equal("", room.m_ChatInput.value);
		Assert.Equal("Amen", Lines(room).Last());
		Assert.Equal(new[] { "Abel#Amen" }, Poll(bob, 1));
		Assert.Empty(Poll(bob, 2));

		room.m_ChatInput.value = "Again";
		Church.Tap("UIChatRoom(Clone)/BtnSend");
		Assert.Equal(Localization.Get("210084"), Church.Message);
		EngineHost.StepSeconds(5);
		room.m_ChatInput.value = "you idiot";
		Church.Tap("UIChatRoom(Clone)/BtnSend");
		Assert.Equal(Localization.Get("210072"), Church.Message);
		EngineHost.Step(2);
		Assert.Single(TestWorld.Server.ChatLines, c => c.Sender.Nickname == "Abel");

		room.m_ChannelNo.value = "2";
		room.m_ChannelNo.Submit();
		EngineHost.StepSeconds(6);
		Assert.Equal(new[] { "Other room" }, Lines(room));
		Assert.Equal(2, (int)PlayerData.s_PlayerData.ChatNo);

		Church.Tap("UIChatRoom(Clone)/BtnClose");
		EngineHost.Step();
		Assert.True(room == null);
	}
}
