using UnityEngine;
using Xunit;

public class LoadSceneTests
{
	[Fact]
	public void OnLoadScene_ShowsTheLoadingBar_ThenTheTargetAfterItsDelay()
	{
		Church.Boot();

		LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.SelectPlayer, 1f);

		Assert.Equal("LoadBarScene", Application.loadedLevelName);
		EngineHost.StepSeconds(0.9f);
		Assert.Equal("LoadBarScene", Application.loadedLevelName);
		Assert.True(Church.StepUntilScene("SelectPlayer", 5));
	}
}
