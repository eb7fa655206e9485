/*
 * Steps a started run frame by frame through Host and checks the scrolling world: how pieces move,
 * how the distance score and the lumberjack's level speed grow, and how pieces are dealt. Each
 * test starts with Play.StartRun, or with Play.Start and a tap, and advances with Host.Step or
 * Host.Run. Between steps it reads shared static state such as Highscores and Manager.instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Rebuilds the list of live Scroller objects on every call, so pieces spawned during a step
	/// appear on the next call.
	/// </summary>
	static Scroller[] Pieces() { return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(Scroller)), o => (Scroller)o); }

	[Fact]
	public void PiecesSpawnAheadAndScrollWhileTheDistanceGrows()
	{
		Play.StartRun();
		Scroller first = Pieces()[0];
		float x = first.transform.position.x, score = Highscores.progressScore;
		Host.Step();
		Assert.Equal(x - Manager.instance.totalScroll * Host.FrameTime, first.transform.position.x, 3);
		// One step adds 7.5 times twice the frame time to the distance; with a 0.02 frame that is
		// 0.3.
		Assert.Equal(score + 7.5f * Host.FrameTime * 2, Highscores.progressScore, 3);
		Assert.True(Array.Exists(Pieces(), p => p.transform.position.x >= 12f));
		Assert.Equal(Highscores.progressScoreI.ToString(), Play.Label("DistanceText"));
		Play.NoExceptions();
	}

	[Fact]
	public void TheLevelRisesOneStepAFrameUpToFourteen()
	{
		Play.StartRun();
		Highscores.progressScore = 700;
		Host.Step();
		Assert.Equal(1.5f, Lumberjack.instance.speed);
		Host.Run(3 * Host.FrameTime);
		Assert.Equal(2.5f, Lumberjack.instance.speed);
		Play.Lines("levelUp: 3", 1);
		Play.Lines("levelUp: 4", 0);
		Highscores.progressScore = 5000;
		Host.Run(0.5f);
		// +0.5 for levels 1-4, +0.25 for 5-7, +0.1 for 8-14.
		Assert.Equal(4.45f, Lumberjack.instance.speed, 3);
		Play.Lines("levelUp: 14", 1);
		Play.Lines("levelUp: 15", 0);
	}

	[Fact]
	public void TheBagDealsEveryEntryOfTheRowOncePerCycle()
	{
		Play.Start();
		Play.Click("TapScreenTweener", "OnClick");
		List<Scroller> seen = new List<Scroller>();
		for (int i = 0; i < 600 && seen.Count < 12; i++)
		{
			Host.Step();
			// Forcing a large scroll every frame pushes pieces out fast so new ones are dealt; the
			// null check covers frames before the tap's transition creates the Manager.
			if (Manager.instance) Manager.instance.scroll = 30f;
			foreach (Scroller piece in Pieces()) if (!seen.Contains(piece)) seen.Add(piece);
		}
		List<string> names = seen.ConvertAll(p => p.name.Replace("(Clone)", ""));
		// The first two pieces are fixed, and the next ten are sorted before comparing, so only
		// the contents of one cycle are checked, not their order.
		Assert.Equal(new[] { "Tree2_a", "Tree3_a" }, names.GetRange(0, 2));
		List<string> dealt = names.GetRange(2, 10);
		dealt.Sort(string.CompareOrdinal);
		Assert.Equal(new[] { "Gap1", "Tree1_a", "Tree1_a", "Tree2_a", "Tree2_a", "Tree3_a", "Tree3_a", "Tree4_a", "Tree4_a", "Tree6_a" }, dealt);
		Play.NoExceptions();
	}
}
