using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlockTests
{
	static readonly Vector3[] Offsets = { Vector3.zero, new Vector3(-0.5f, 0f, 0f), new Vector3(0.5f, 0f, 0f) };

	// The waypoints flock1..4 of a floor, the corners of a 6 m square.
	static Vector3 Corner(int i)
	{
		return new Vector3(i == 2 || i == 3 ? 6f : 0f, 0f, i >= 3 ? 6f : 0f);
	}

	// The church's first floor: three flocks, each led by its first member (AIFlockLeader): FlockGroup4 with followers
	// only, FlockGroup with AIFlock boids, FlockGroup2 with AIFlock2.
	static Dictionary<string, Transform[]> Flocks()
	{
		Dictionary<string, Transform[]> flocks = new Dictionary<string, Transform[]>();
		foreach (string name in new string[] { "FlockGroup4", "FlockGroup", "FlockGroup2" })
		{
			Transform group = GameObject.Find("Church1F/" + name).transform;
			flocks[name] = new Transform[] { group.GetChild(0), group.GetChild(1), group.GetChild(2) };
		}
		return flocks;
	}

	[Fact]
	public void Flocks_FollowTheirLeaderRoundTheWaypoints_AlsoWhenTheChurchIsEnteredAgain()
	{
		Church.Enter("Shepherd");
		EngineHost.StepSeconds(5f);
		// The player leaves the church for the card game and comes back.
		Church.Tap("Btngame");
		Assert.True(Church.StepUntilScene("FlopGame"));
		EngineHost.Step(2);
		Church.Tap("BtnLeave");
		Assert.True(Church.StepUntilScene("Church"));
		Dictionary<string, Transform[]> flocks = Flocks();

		List<int> corners = new List<int>();
		float farthest = 0f, offFormation = 0f, boidSwing = 0f;
		for (int frame = 0; frame < 1200; frame++)
		{
			EngineHost.Step();
			Transform[] four = flocks["FlockGroup4"];
			for (int i = 1; i <= 4; i++)
			{
				if (Vector3.Distance(four[0].localPosition, Corner(i)) < 0.3f && (corners.Count == 0 || corners[corners.Count - 1] != i))
					corners.Add(i);
			}
			if (frame < 80)
				continue;
			foreach (Transform[] flock in flocks.Values)
			{
				for (int i = 1; i < 3; i++)
					farthest = System.Math.Max(farthest, Vector3.Distance(flock[i].position, flock[0].position));
			}
			for (int i = 1; i < 3; i++)
			{
				offFormation = System.Math.Max(offFormation, Vector3.Distance(four[i].position, four[0].position + Offsets[i]));
				boidSwing = System.Math.Max(boidSwing, Vector3.Distance(flocks["FlockGroup"][i].position, flocks["FlockGroup"][0].position + Offsets[i]));
			}
		}
		// FlockGroup4's leader goes round flock1..4 in turn; each flock keeps up with its leader, FlockGroup4's followers
		// half a metre to its left and right, the boids of FlockGroup moving about it by their own rules.
		Assert.Equal(new int[] { 1, 2, 3, 4, 1, 2, 3, 4, 1 }, corners.Take(9));
		Assert.InRange(farthest, 0f, 2f);
		Assert.InRange(offFormation, 0f, 0.3f);
		Assert.InRange(boidSwing, 0.5f, 2f);
	}

	[Fact]
	public void Decor_TheBoidWatcherFacesTheFlock_AndTheLightRunsAlongItsPoints()
	{
		Church.Boot();
		Church.Play("Shepherd", 0);
		GameObject eye = GameObject.Find("BoidWatcher");
		FollowPointLight follow = Object.FindObjectOfType(typeof(FollowPointLight)) as FollowPointLight;
		Vector3[] path = new Vector3[3];
		for (int i = 0; i < 3; i++)
			path[i] = follow.transform.Find("LightPointParent").GetChild(i).position;

		// The flock's center is (12, 0, 2): the watcher, at (0, 5, 0), looks down at it.
		EngineHost.Step();
		Vector3 toCenter = new Vector3(12f, -5f, 2f);
		toCenter.Normalize();
		Assert.True(Vector3.Distance(eye.transform.rotation * new Vector3(0f, 0f, 1f), toCenter) < 0.01f);
		// Each frame the light moves half way on to its next point; past the last it hides, waits 2 s and runs again.
		List<string> seen = new List<string>();
		for (int frame = 1; frame < 100; frame++)
		{
			EngineHost.Step();
			int at = System.Array.FindIndex(path, p => Vector3.Distance(p, follow.m_FX.transform.position) < 0.2f);
			string now = !follow.m_FX.activeSelf ? "hidden" : at < 0 ? "moving" : "at" + at;
			if (seen.Count == 0 || !seen[seen.Count - 1].StartsWith(now))
				seen.Add(now + " " + frame);
		}
		Assert.Equal(new string[] { "moving 1", "at1 5", "moving 6", "hidden 10", "at0 51", "moving 52", "at1 56", "moving 57", "hidden 61" }, seen);
	}
}
