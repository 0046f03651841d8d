using System;
using UnityEngine;
using Xunit;
using static ChurchPanels9b;
using static ChurchPanels9a;

public class J20_OptionsSoundTests
{
	[Fact]
	public void J20_OptionsSwitchMusicAndSoundOff_SoundManageObeysAndTheNextStartReadsThemBack()
	{
		TestWorld.Fresh();
		Hud();
		GameObject camera = Camera.main.gameObject, http = GameObject.Find("HttpScript");
		SoundButtonPlugin chat = Obj("BtnChat").AddComponent<SoundButtonPlugin>();
		chat.SoundUIMode = SoundManage.UIMode.UIClick;
		// The church's music starts (SceneChurch.Start, UITeleport); a button with its sound is tapped.
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		Click(chat.gameObject);
		Assert.Equal(new[] { "BMG1(Clone)" }, Playing(http));
		Assert.Equal(new[] { "UIClick(Clone)" }, Playing(camera));

		OptionControl option = OpenOptions();
		EngineHost.Step();
		Assert.True(option._musicOpenBG.activeSelf && option._AudioOpenBG.activeSelf);
		Assert.False(option._musicClosedBG.activeSelf || option._AudioClosedBG.activeSelf);

		Click(option.m_MusicCloseButton);
		Assert.False(PlayerData.s_PlayerData.Music);
		Assert.True(option._musicClosedBG.activeSelf && !option._musicOpenBG.activeSelf);
		Assert.Empty(Playing(http));
		Assert.Single(Playing(camera));
		Click(option.m_AudioCloseButton);
		Assert.False(PlayerData.s_PlayerData.Audio);
		Assert.True(option._AudioClosedBG.activeSelf && !option._AudioOpenBG.activeSelf);
		Assert.Empty(Playing(camera));
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG2);
		Click(chat.gameObject);
		Assert.Empty(Playing(http));
		Assert.Empty(Playing(camera));
		Click(option.transform.Find("BtnClose").gameObject);
		EngineHost.Step();
		Assert.True(option == null);

		// The next start reads the switches from the saved prefs; switched on, the sounds play again.
		EngineHost.Reset();
		Activator.CreateInstance(typeof(PlayerData), true);
		Hud();
		camera = Camera.main.gameObject;
		http = GameObject.Find("HttpScript");
		chat = Obj("BtnChat").AddComponent<SoundButtonPlugin>();
		chat.SoundUIMode = SoundManage.UIMode.UIClick;
		option = OpenOptions();
		EngineHost.Step();
		Assert.True(option._musicClosedBG.activeSelf && option._AudioClosedBG.activeSelf);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		Assert.Empty(Playing(http));
		Click(option.m_MusicOpenButton);
		Click(option.m_AudioOpenButton);
		Assert.True(PlayerData.s_PlayerData.Music && PlayerData.s_PlayerData.Audio);
		Assert.True(option._musicOpenBG.activeSelf && option._AudioOpenBG.activeSelf);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG3);
		Click(chat.gameObject);
		Assert.Equal(new[] { "BMG3(Clone)" }, Playing(http));
		Assert.Equal(new[] { "UIClick(Clone)" }, Playing(camera));
	}

	[Fact]
	public void OptionsQuitAndReloadAskFirst_NoKeepsTheGame_YesQuitsOrGoesBackToTheFirstScene()
	{
		TestWorld.Fresh();
		Hud();
		OptionControl option = OpenOptions();
		EngineHost.Step();
		UIMsgControl box = UIMsgControl.s_UIMsgControl;

		Click(option.transform.Find("BtnQuit").gameObject);
		Assert.Equal(Localization.Get("210111"), box.m_MsgLabel.text);
		Click(box.m_BtnNo);
		Assert.False(EngineHost.QuitRequested);
		Click(option.transform.Find("BtnQuit").gameObject);
		Click(box.m_BtnYes);
		Assert.True(EngineHost.QuitRequested);

		Click(option.transform.Find("BtnReload").gameObject);
		Assert.Equal(Localization.Get("210110"), box.m_MsgLabel.text);
		Click(box.m_BtnYes);
		Assert.Equal(HttpConfig.ServerState.OfficialServer, HttpConfig.ServerMode);
		Assert.Equal("LoadBarScene", Application.loadedLevelName);
		Assert.Equal("FirstScene", LoadSceneTool.m_NextScene);
	}
}
