using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpaceTests
{
	[Fact]
	public void Space_TheSpriteCyclesOnceASecond_HoldingTheLastForTwo()
	{
		Church.Enter("Stargazer");

		Church.Tap("BtnSpace");
		Assert.True(Church.StepUntilScene("Space", 100));
		UISprite sprite = GameObject.Find("Space").GetComponent<UISprite>();
		List<string> seen = new List<string>();
		EngineHost.StepSeconds(0.5f);
		for (int second = 0; second < 8; second++)
		{
			EngineHost.StepSeconds(1f);
			seen.Add(sprite.spriteName);
		}

		Assert.Equal(new string[] { "Country", "Country01", "Country02", "Country02", "Country", "Country01", "Country02", "Country02" }, seen);
	}
}
