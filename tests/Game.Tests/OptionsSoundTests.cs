using UnityEngine;
using Xunit;

public class OptionsSoundTests
{
	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	// What the HUD button "BtnOptions" opens (SceneChurch.postProcessButtonClick).
	static OptionControl OpenOptions()
	{
		Church.Tap("BtnOptions");
		EngineHost.Step();
		return Church.Get<OptionControl>("AnchorCenter/UIOption(Clone)");
	}

	[Fact]
	public void OptionsSwitchMusicAndSoundOff_SoundManageObeysAndTheNextStartReadsThemBack()
	{
		Church.Enter("Asaph");
		GameObject camera = Camera.main.gameObject, http = GameObject.Find("HttpScript");
		// The church's music starts (SceneChurch.Start after a game, UITeleport); a HUD button plays its click.
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		Click(GameObject.Find("MainUICenter"));
		Assert.Equal(new[] { "BMG1(Clone)" }, Church.Playing(http));
		Assert.Equal(new[] { "UIClick(Clone)" }, Church.Playing(camera));

		OptionControl option = OpenOptions();
		Assert.True(option._musicOpenBG.activeSelf && option._AudioOpenBG.activeSelf);
		Assert.False(option._musicClosedBG.activeSelf || option._AudioClosedBG.activeSelf);
		// A sub page shown from the main view returns to it.
		Click(option.m_UIMain.transform.Find("BtnUI02").gameObject);
		Assert.True(option.m_UI02.activeSelf && !option.m_UIMain.activeSelf);
		Click(option.m_UI02.transform.Find("BtnReturn").gameObject);
		Assert.True(option.m_UIMain.activeSelf && !option.m_UI02.activeSelf);

		Click(option.m_MusicCloseButton);
		Assert.False(PlayerData.s_PlayerData.Music);
		Assert.True(option._musicClosedBG.activeSelf && !option._musicOpenBG.activeSelf);
		Assert.Empty(Church.Playing(http));
		Assert.NotEmpty(Church.Playing(camera));
		Click(option.m_AudioCloseButton);
		Assert.False(PlayerData.s_PlayerData.Audio);
		Assert.True(option._AudioClosedBG.activeSelf && !option._AudioOpenBG.activeSelf);
		Assert.Empty(Church.Playing(camera));
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG2);
		Click(GameObject.Find("MainUICenter"));
		Assert.Empty(Church.Playing(http));
		Assert.Empty(Church.Playing(camera));
		Click(option.transform.Find("BtnClose").gameObject);
		EngineHost.Step();
		Assert.True(option == null);

		// The next start reads the switches from the saved prefs; switched on, the sounds play again.
		Church.Restart();
		Church.Tap("BtnLogin");
		Assert.True(Church.StepUntilScene("Church"));
		EngineHost.Step(5);
		camera = Camera.main.gameObject;
		http = GameObject.Find("HttpScript");
		option = OpenOptions();
		Assert.True(option._musicClosedBG.activeSelf && option._AudioClosedBG.activeSelf);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		Assert.Empty(Church.Playing(http));
		Click(option.m_MusicOpenButton);
		Click(option.m_AudioOpenButton);
		Assert.True(PlayerData.s_PlayerData.Music && PlayerData.s_PlayerData.Audio);
		Assert.True(option._musicOpenBG.activeSelf && option._AudioOpenBG.activeSelf);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG3);
		Click(GameObject.Find("MainUICenter"));
		Assert.Equal(new[] { "BMG3(Clone)" }, Church.Playing(http));
		Assert.Contains("UIClick(Clone)", Church.Playing(camera));
	}

	[Fact]
	public void OptionsQuitAndReloadAskFirst_NoKeepsTheGame_YesQuitsOrGoesBackToTheFirstScene()
	{
		Church.Enter("Asaph");
		OptionControl option = OpenOptions();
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
