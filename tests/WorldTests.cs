/*
 * Puts world pieces and the player into contact and checks what follows: bananas and banana packs
 * scoring, sawn trees releasing birds, ruins shaking the camera, a held big bird, scrollers
 * wrapping or being destroyed, and the game-over score screen. Each test starts a run, mostly
 * waits with Play.UntilGrab, then places objects by hand and steps frames. Results are read from
 * Highscores, UI labels, audio and particle state. Play.Gone and Play.NoExceptions close most
 * tests.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// Loads the prefab from Resources at x on the ground line and steps one frame, so the new
	/// object has been through a frame before the test uses it.
	/// </summary>
	static GameObject Piece(string name, float x)
	{
		GameObject piece = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(name), new Vector3(x, 0, 0), Quaternion.identity);
		Host.Step();
		return piece;
	}

	[Fact]
	public void ATouchedBananaCountsAndFliesToTheCollector()
	{
		Play.StartRun();
		Play.UntilGrab();
		Banana banana = (Banana)UnityEngine.Object.FindObjectOfType(typeof(Banana));
		// The banana is placed on the player's left hand and two frames are run. The score must
		// still be one a second later, so a banana counts only once.
		banana.transform.position = SumatraPlayer.instance.leftHand.position;
		Host.Run(2 * Host.FrameTime);
		Assert.Equal(1, Highscores.bananaScore);
		Assert.Equal("1", Play.Label("BananaText"));
		Assert.True(Play.Get<AudioSource>("BlipSound").isPlaying);
		Host.Run(1f);
		Play.Gone(banana);
		Assert.Equal(1, Highscores.bananaScore);
		// Each selector keeps the bananas of one cluster.
		foreach (UnityEngine.Object selector in UnityEngine.Object.FindObjectsOfType(typeof(ClusterSelector)))
			Assert.Single(((ClusterSelector)selector).gameObject.GetComponentsInChildren<BananaCluster>(), c => c.gameObject.GetComponentsInChildren<Banana>().Length > 0);
		Play.NoExceptions();
	}

	[Fact]
	public void ABananaPackSpawnsTenBananasApart()
	{
		Play.StartRun();
		Play.UntilGrab();
		GameObject pack = Piece("Tree6", 0).GetComponentsInChildren<BananaPack>()[0].gameObject;
		// Touching the Tree6 pack gives one banana at once, a second within 0.1 s and ten after
		// another second, and then the pack is removed.
		Assert.Equal("Banana(Clone)", pack.name);
		pack.transform.position = SumatraPlayer.instance.leftHand.position;
		Host.Step();
		Assert.Equal(1, Highscores.bananaScore);
		Host.Run(0.1f);
		Assert.Equal(2, Highscores.bananaScore);
		Host.Run(1f);
		Assert.Equal(10, Highscores.bananaScore);
		Play.Gone(pack);
		Play.NoExceptions();
	}

	[Fact]
	public void TheLumberjackSawsTreesThatFallWithTheirBirds()
	{
		Play.StartRun();
		Play.UntilGrab();
		GameObject birds = Piece("Birds1_a", 14);
		Bird bird = birds.GetComponentsInChildren<Bird>()[0];
		// With the lumberjack half a unit right of the piece placed at 14, the Wood is sawn in one
		// frame. The birds are unparented a frame later and fly upward while the tree tilts.
		Lumberjack.instance.transform.position = new Vector3(14.5f, -3, 0);
		Host.Step();
		Assert.True(birds.GetComponent<Wood>().IsSawed());
		Assert.True(Lumberjack.instance.dust.particleSystem.isPlaying);
		Assert.True(Lumberjack.instance.source1.audio.isPlaying);
		Host.Step();
		Assert.Null(bird.transform.parent);
		Assert.True(bird.animation.IsPlaying("fly"));
		float y = bird.transform.position.y;
		Host.Run(2.5f);
		Assert.True(bird.transform.position.y > y);
		Assert.NotEqual(0f, birds.transform.eulerAngles.z);
		Host.Run(5f);
		Play.Gone(birds);
		Play.NoExceptions();
	}

	[Fact]
	public void RuinsCollapseWithAQuake()
	{
		Play.StartRun();
		Play.UntilGrab();
		GameObject ruin = Piece("Ruins1", 4);
		Transform camera = GameObject.Find("Main Camera").transform;
		// With the lumberjack at 5.5, past the ruin placed at 4, the collapse pushes the camera
		// off x 0 on the next frame. The camera settles back within a second while the ruin sinks
		// below y 0.
		Lumberjack.instance.transform.position = new Vector3(5.5f, -3, 0);
		Host.Step();
		Assert.True(ruin.audio.isPlaying);
		Assert.True(ruin.GetComponent<Ruins>().dust.isPlaying);
		Host.Step();
		Assert.NotEqual(0f, camera.position.x);
		Host.Run(1f);
		Assert.Equal(0f, camera.position.x, 3);
		Assert.True(ruin.transform.position.y < 0);
		Host.Run(3f);
		Play.Gone(ruin);
		Play.NoExceptions();
	}

	[Fact]
	public void ABigBirdSinksWhileHeldAndFleesOnRelease()
	{
		Play.StartRun();
		Play.UntilGrab();
		Host.Run(0.2f);
		GameObject bigBird = Piece("Birds2_a", 4).transform.Find("BigBird").gameObject;
		SumatraPlayer player = SumatraPlayer.instance;
		Play.Fling(45);
		Host.Run(0.2f);
		bigBird.transform.position = player.leftHand.position;
		Host.Run(0.2f);
		// While the big bird is held, scrolling stays at zero. Over 0.5 s the bird sinks about 0.5
		// units and the player hangs 0.65 below it.
		Assert.Equal(0f, Manager.instance.scroll);
		Assert.True(bigBird.particleSystem.isPlaying);
		Vector3 held = bigBird.transform.position;
		Host.Run(0.5f);
		Assert.Equal(held.y - 0.5f, bigBird.transform.position.y, 1);
		Assert.Equal(bigBird.transform.position.y - 0.65f, player.transform.position.y, 3);
		Play.Fling(120);
		Host.Run(0.5f);
		Assert.False(bigBird.particleSystem.isPlaying);
		Assert.True(bigBird.transform.position.y > held.y);
		Play.NoExceptions();
	}

	[Fact]
	public void ScrollersMoveWrapRespawnOrDestroy()
	{
		Play.StartRun();
		// At -24.9 both Gap1 copies are at the scroll end. The plain copy is destroyed after one
		// step. The copy cloned from it with destroyAtEnd off reappears near spawnPosition 30.
		Vector3 end = new Vector3(-24.9f, 0, 0);
		GameObject piece = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Gap1"), end, Quaternion.identity);
		Scroller wrapping = ((GameObject)UnityEngine.Object.Instantiate(piece, end, Quaternion.identity)).GetComponent<Scroller>();
		wrapping.destroyAtEnd = false;
		wrapping.spawnPosition = 30;
		RandomScroller cloud = (RandomScroller)UnityEngine.Object.FindObjectOfType(typeof(RandomScroller));
		// On the first step the cloud at -11.99 stops at exactly -12, and on the second it jumps
		// past 11.
		cloud.transform.position = new Vector3(-11.99f, 4, 0);
		Material background = ((TextureScroller)UnityEngine.Object.FindObjectOfType(typeof(TextureScroller))).renderer.material;
		float offset = background.GetTextureOffset("_MainTex").x;
		Host.Step();
		Play.Gone(piece);
		Assert.True(wrapping.transform.position.x > 29.5f);
		Assert.Equal(-12f, cloud.transform.position.x);
		Assert.True(background.GetTextureOffset("_MainTex").x > offset);
		Host.Step();
		Assert.True(cloud.transform.position.x > 11f);
		Play.NoExceptions();
	}

	[Fact]
	public void AFallEndsTheRunAndTheScreenCountsToTheTotal()
	{
		Play.StartRun();
		// Sign-in is set to succeed before the fall, so the total is reported to the leaderboard.
		LocalUser.signInSucceeds = true;
		Highscores.bananaScore = 3;
		SumatraPlayer.instance.transform.position = new Vector3(-1, -9, 0);
		Host.Step();
		Play.Gone(SumatraPlayer.instance);
		Assert.Equal(Global.MenuState.eGameOver, Global.instance.CurrentMenuState);
		Assert.Null(GameObject.Find("DistanceText"));
		// Here three bananas add 30 to the distance. After 0.6 s the distance label has counted up
		// to at most 23, and after three more seconds it shows the full values.
		int distance = Highscores.progressScoreI, total = distance + 30;
		Play.Lines("Social.ReportScore: " + total + " to YOUR_LEADERBOARD_ID", 1);
		Host.Run(0.6f);
		Assert.Equal(Math.Min(23, distance).ToString(), Play.Label("DistanceScore"));
		Host.Run(3f);
		Assert.Equal(distance.ToString(), Play.Label("DistanceScore"));
		Assert.Equal("3", Play.Label("BananaScore"));
		Assert.Equal(total.ToString(), Play.Label("TotalScore"));
		Play.NoExceptions();
	}
}
