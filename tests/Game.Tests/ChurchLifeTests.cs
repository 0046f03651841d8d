// Church life: the believers (AINPC) walk their SCXML chart Xml/AINPC on StateMachine<GameObject>, frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ChurchLifeTests
	{
		// One believer in one state of its chart, as the player sees it when it enters.
		class Stint
		{
			public AINPC npc;
			public string previous, state, next;
			public float start, end;
			public bool running, standing;
			public float nearestOther, nearestBoard;
		}

		// Steps the floor frame by frame and writes down every state each believer enters.
		static List<Stint> Watch(List<AINPC> npcs, float seconds)
		{
			List<Stint> stints = new List<Stint>();
			Dictionary<AINPC, Stint> current = new Dictionary<AINPC, Stint>();
			for (int frame = 0; frame < seconds / EngineHost.DeltaTime; frame++)
			{
				EngineHost.Step();
				foreach (AINPC npc in npcs)
				{
					Stint last;
					current.TryGetValue(npc, out last);
					if (last != null && last.state == npc.stateName)
						continue;
					Animation animation = npc.GetComponent<Animation>();
					Stint stint = new Stint
					{
						npc = npc, previous = last == null ? null : last.state, state = npc.stateName, start = Time.time,
						running = animation.IsPlaying("run"), standing = animation.IsPlaying("idle"),
						nearestOther = npcs.Where(o => o != npc).Min(o => Vector3.Distance(o.transform.position, npc.transform.position)),
						nearestBoard = Enumerable.Range(1, 4).Min(i => Vector3.Distance(GameObject.Find("Church1F/PanelGroup/WatchPoint" + i).transform.position, npc.transform.position))
					};
					if (last != null)
					{
						last.next = stint.state;
						last.end = stint.start;
					}
					current[npc] = stint;
					stints.Add(stint);
				}
			}
			return stints;
		}

		// The three believers of the church's first floor for its first ten minutes, watched once for the tests below.
		static readonly Lazy<List<Stint>> Run = new Lazy<List<Stint>>(() =>
		{
			Church.Boot();
			Church.Play("Watcher", 0);
			UnityEngine.Random.seed = 25;
			return Watch(UnityEngine.Object.FindObjectsOfType(typeof(AINPC)).Cast<AINPC>().ToList(), 600f);
		});

		[Fact]
		public void ChurchLife_BelieversWanderReadTheBoardsAndChat()
		{
			List<Stint> run = Run.Value;

			Assert.All(run.Where(s => s.previous == null), s => Assert.Equal("Wander", s.state));
			foreach (string state in new string[] { "Wander", "MoveToPanel", "WatchPanel", "MoveToIdleOrWatchPanelPerson", "Chat", "Idle" })
				Assert.Contains(run, s => s.state == state);
			// Off to a board running; reading it standing at its watch point.
			Assert.All(run.Where(s => s.state == "MoveToPanel"), s => Assert.True(s.running));
			Assert.All(run.Where(s => s.state == "WatchPanel"), s =>
			{
				Assert.True(s.standing);
				Assert.InRange(s.nearestBoard, 0f, 1.6f);
			});
			// A believer waiting idle chats once the one who came to it stands beside it chatting.
			List<Stint> answered = run.Where(s => s.previous == "Idle" && s.state == "Chat").ToList();
			Assert.NotEmpty(answered);
			Assert.All(answered, s =>
			{
				Assert.True(s.standing);
				Assert.InRange(s.nearestOther, 0f, 1.6f);
				Assert.Contains(run, o => o.npc != s.npc && o.state == "Chat" && o.start <= s.start && (o.end == 0f || o.end >= s.start));
			});
		}

		[Fact]
		public void NpcChart_ATransitionFiresOnlyOnceItsConditionHolds()
		{
			List<Stint> finished = Run.Value.Where(s => s.next != null).ToList();

			// Time:a~b counts from entering the state.
			Assert.All(finished.Where(s => s.state == "WatchPanel" || s.state == "Chat"), s => Assert.InRange(s.end - s.start, 3.99f, 8.1f));
			Assert.All(finished.Where(s => s.state == "Idle" && s.next == "Wander"), s => Assert.InRange(s.end - s.start, 4.99f, 10.1f));
			Assert.All(finished.Where(s => s.state == "Wander" && s.next == "Idle"), s => Assert.InRange(s.end - s.start, 5.99f, 10.1f));
			// NotFoundTarget: with no idle believer to go to, it idles at once; else it chats once beside it (Distance:1).
			Assert.All(finished.Where(s => s.state == "MoveToIdleOrWatchPanelPerson" && s.next == "Idle"), s => Assert.InRange(s.end - s.start, 0f, 0.06f));
			Assert.Contains(finished, s => s.state == "MoveToIdleOrWatchPanelPerson" && s.next == "Chat" && s.end - s.start > 0.5f);
			// Each state goes on only where its chart leads.
			Assert.All(finished, s => Assert.Contains(s.state + ">" + s.next, new string[] {
				"Wander>MoveToPanel", "Wander>MoveToIdleOrWatchPanelPerson", "Wander>Idle", "MoveToPanel>WatchPanel", "WatchPanel>Wander",
				"MoveToIdleOrWatchPanelPerson>Idle", "MoveToIdleOrWatchPanelPerson>Chat", "Chat>Wander", "Idle>Chat", "Idle>Wander" }));
		}

		[Fact]
		public void NpcChart_ProbabilityIsDrawnOncePerState_AndTheFirstMatchingTransitionWins()
		{
			List<Stint> wander = Run.Value.Where(s => s.state == "Wander" && s.next != null).ToList();

			// The draw (1..99) is made on entering Wander: "Probability:25" or "Probability:50" leaves at the first frame,
			// or never, and then Time:6~10 does.
			Assert.All(wander.Where(s => s.next != "Idle"), s => Assert.InRange(s.end - s.start, 0f, 0.06f));
			// A draw up to 25 passes both probability transitions; the first (to the boards) takes it.
			Assert.InRange(wander.Count(s => s.next == "MoveToPanel") / (float)wander.Count, 0.1f, 0.4f);
			Assert.InRange(wander.Count(s => s.next == "MoveToIdleOrWatchPanelPerson") / (float)wander.Count, 0.1f, 0.4f);
			Assert.InRange(wander.Count(s => s.next == "Idle") / (float)wander.Count, 0.35f, 0.65f);
		}
	}
}
