// Builds the scene that the scripts look up, with blank placeholders and no art: the persistent
// objects, the menus, the opening, the Opening and Game prefabs, and the pieces and the banana
// that Resources.Load serves. The start program and the tests both begin here.
using UnityEngine;

public static class Scene
{
	public static void Build()
	{
		// The reset comes first so that a second build, as in the tests, starts from an empty
		// scene, with the scripts' statics as they were at the first start.
		Host.Reset(typeof(Global).Assembly);

		GameObject musicObject = Node("MusicObject", null, 0, 0);
		// The music clip lasts 120 s of frame time before its source stops; the default clip
		// length is 1 s.
		Sound(musicObject, "music").clip.length = 120f;
		MusicObject music = musicObject.AddComponent<MusicObject>();
		music.track1 = new AudioClip("track1");
		music.track2 = new AudioClip("track2");
		music.track3 = new AudioClip("track3");
		music.TestSound = Node("TestSound", musicObject, 0, 0);
		Sound(music.TestSound, "test");

		GameObject cameraObject = Node("Main Camera", null, 0, 0);
		cameraObject.transform.position = new Vector3(0, 0, -10);
		// The MainCamera tag is what Camera.main looks for.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraMan>();

		Global global = Node("Global", null, 0, 0).AddComponent<Global>();
		Node("Ad", null, 0, 0).AddComponent<Ad>();
		GameObject blip = Node("BlipSound", null, 0, 0);
		// Both this object and GameOverAnchor carry the FXAudio tag, and each has an AudioSource
		// with a clip.
		blip.tag = "FXAudio";
		Sound(blip, "blip");
		blip.AddComponent<BlipSound>();

		Tween("TapScreenTweener", null).gameObject.AddComponent<TapScreenReceiver>();
		Tween("MainButtons", null);
		// Tween returns the window's tweener, and its object becomes the parent of the two sliders
		// that the music script is given.
		GameObject options = Tween("Options Window", Node("Options anchor", null, 0, 0)).gameObject;
		music.VolumeSlider = Node("VolumeSlider", options, 0, 0).AddComponent<UISlider>();
		music.FXSlider = Node("FXSlider", options, 0, 0).AddComponent<UISlider>();
		GameObject highscores = Tween("Highscore Window", Node("Highscore Anchor", null, 0, 0)).gameObject;
		Node("Highscores", highscores, 0, 0).AddComponent<Highscores>();
		GameObject information = Tween("Information", Node("InformationAnchor", null, 0, 0)).gameObject;
		Node("Credits", information, 0, 0).AddComponent<CreditsPage>();
		GameObject pause = Node("PauseMenuAnchor", null, 0, 0);
		Tween("PauseWindow", pause);
		Node("ResumeBtnSmall", pause, 0, 0);

		GameObject over = Node("GameOverAnchor", null, 0, 0);
		over.tag = "FXAudio";
		Sound(over, "count");
		GamOverScreen screen = over.AddComponent<GamOverScreen>();
		// Hidden objects are not in the host's live list, so the first frame gives them no Awake;
		// they wake only once they are activated later.
		screen.DistanceScoreLabel = Hidden("DistanceScore", over).AddComponent<UILabel>();
		screen.BananaScoreLabel = Hidden("BananaScore", over).AddComponent<UILabel>();
		screen.TotalScoreLabel = Hidden("TotalScore", over).AddComponent<UILabel>();
		GameObject gameGui = Node("GameGuiAnchor", null, 0, 0);
		Hidden("DistanceText", gameGui).AddComponent<UILabel>();
		Hidden("BananaText", gameGui).AddComponent<UILabel>();
		Hidden("PauseBtn", Node("PauseBtnAnchor", null, 0, 0));
		GameObject doubleJump = Node("DoubleJumpAnchor", null, 0, 0);
		GameObject slider = Hidden("DoubleJumpSlider", doubleJump);
		slider.AddComponent<UISlider>();
		// The double jump slider object has its own UISlider, and its shadow is a second UISlider
		// on a hidden sibling.
		slider.AddComponent<DoubleJumpSlider>().shadow = Hidden("DoubleJumpShadow", doubleJump).AddComponent<UISlider>();

		// The first call builds an opening that stays in the scene and wakes on the first frame;
		// the second builds a separate copy, which Host.Asset takes out of the scene to serve as
		// the prefab.
		Opening("OpeningMenu");
		global.Opening = Host.Asset(Opening("OpeningMenu"));
		global.Game = Game();
		Pieces();
	}

	static GameObject Node(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Each position is the parent's world position plus the offset, e.g. Pivot under Player
		// (-1, 0) ends at (-1, 0.65).
		go.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + new Vector3(x, y, 0);
		return go;
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Node(name, parent, 0, 0);
		go.SetActive(false);
		return go;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// A null clip leaves the source empty, so Play on it stays not playing until a clip is
		// set.
		if (clip != null) source.clip = new AudioClip(clip);
		return source;
	}

	static void Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each name becomes an AnimationState, so looking up a state by that name finds it.
		foreach (string name in names) animation.AddClip(name);
	}

	/// <summary>
	/// Sphere colliders are the only shape whose overlaps the host checks.
	/// </summary>
	static void Sphere(GameObject go, float radius) { go.AddComponent<SphereCollider>().radius = radius; }

	static UITweener Tween(string name, GameObject parent) { return Node(name, parent, 0, 0).AddComponent<UITweener>(); }

	static GameObject Opening(string name)
	{
		GameObject opening = Node(name, null, 0, 0);
		OpeningMenu menu = opening.AddComponent<OpeningMenu>();
		GameObject tree = Node("Tree", opening, 3, 0);
		Sound(tree, "fall");
		menu.animatedTree = tree.AddComponent<AnimatedTree>();
		// The dust sits one unit below the tree, at (3, -1).
		menu.animatedTree.dust = Node("Dust", tree, 0, -1);
		menu.animatedTree.dust.AddComponent<ParticleSystem>();
		GameObject ape = Node("Ape", opening, 3, 2);
		Clips(ape, "sitting", "flee");
		menu.animatedApe = ape.AddComponent<AnimatedApe>();
		return opening;
	}

	static GameObject Game()
	{
		GameObject game = Node("Game", null, 0, 0);
		GameObject manager = Node("Manager", game, 0, 0);
		Sound(manager, null);
		manager.AddComponent<Manager>().pauseSound = new AudioClip("pause");
		Node("Spawner", game, 0, 0);

		GameObject playerObject = Node("Player", game, -1, 0);
		Sound(playerObject, null);
		SumatraPlayer player = playerObject.AddComponent<SumatraPlayer>();
		player.flingSound = new AudioClip("fling");
		player.grabSound = new AudioClip("grab");
		player.bionicSound = new AudioClip("bionic");
		player.birdSound = new AudioClip("bird");
		player.birdFlySound = new AudioClip("birdFly");
		// Twelve empty children, named Sprite1 to Sprite12.
		for (int i = 1; i <= 12; i++) Node("Sprite" + i, playerObject, 0, 0);
		player.pivotObject = Node("Pivot", playerObject, 0, 0.65f).transform;
		GameObject body = Node("Body", playerObject, 0, 0);
		body.AddComponent<Renderer>();
		body.AddComponent<PlayerAnimation>();
		Clips(body, "swing", "swing_L", "jumpOff_00", "jumpOff_01", "jumpOff_02", "jumpOff_03", "jumpOff_04",
			"jumpOff_L_00", "jumpOff_L_01", "jumpOff_L_02", "jumpOff_L_03", "jumpOff_L_04");
		player.animatedObject = body.transform;
		player.line = Node("Arrow", playerObject, 0, 0).AddComponent<LineRenderer>();
		// The hands sit 0.35 to each side of the player at the pivot's height, e.g. (-1.35, 0.65)
		// and (-0.65, 0.65).
		player.leftHand = Hand("LeftHand", playerObject, -0.35f);
		player.rightHand = Hand("RightHand", playerObject, 0.35f);
		player.particles = Node("Particles", playerObject, 0, 0).AddComponent<ParticleSystem>();

		// The lumberjack starts 12 units left of the game's origin and 3 below it.
		GameObject jackObject = Node("Lumberjack", game, -12, -3);
		Lumberjack jack = jackObject.AddComponent<Lumberjack>();
		jack.source1 = Node("Saw1", jackObject, 0, 0);
		Sound(jack.source1, "saw");
		jack.source2 = Node("Saw2", jackObject, 0, 0);
		Sound(jack.source2, "saw");
		jack.dust = Node("Dust", jackObject, 0, 0);
		jack.dust.AddComponent<ParticleSystem>();
		jack.animatedObject = Node("Body", jackObject, 0, 0);
		Clips(jack.animatedObject, "walk", "saw");

		GameObject collectorObject = Node("BananaCollector", game, 0, 0);
		Sphere(collectorObject, 0.5f);
		BananaCollector collector = collectorObject.AddComponent<BananaCollector>();
		collector.screenPosition = new Vector2(60, 40);
		collector.distanceFromScreen = 10;

		GameObject background = Node("Background", game, 0, 0);
		// The background's placeholder is 20 by 12 units; renderers default to 1 by 1.
		background.AddComponent<Renderer>().size = new Vector3(20, 12, 1);
		background.AddComponent<TextureScroller>();
		GameObject cloud = Node("Cloud", game, 6, 4);
		cloud.AddComponent<Renderer>();
		RandomScroller scroller = cloud.AddComponent<RandomScroller>();
		scroller.spawnPosition = 12;
		scroller.resetPosition = -12;
		scroller.timeVariation = new Vector2(1, 3);
		scroller.zSpawnArea = new Vector2(0, 2);
		scroller.defaultSpeed = 0.5f;
		// Host.Asset marks the whole game tree as an asset and removes it from the scene, so
		// nothing in it runs until it is instantiated.
		return Host.Asset(game);
	}

	static Transform Hand(string name, GameObject player, float x)
	{
		GameObject hand = Node(name, player, x, 0.65f);
		// A hand's 0.3 sphere plus a branch's 0.4 sphere touch once their centres are closer than
		// 0.7 units at unit scale.
		hand.tag = "Player";
		Sphere(hand, 0.3f);
		return hand.transform;
	}

	// The 21 pieces of Manager.Awake and the "Banana" of BananaPack.
	static void Pieces()
	{
		// Six trees in two forms: Tree1_a, Tree3_a and Tree5_a carry bananas, and so do Tree2,
		// Tree4 and Tree6; with six ruins, Gap1 and two bird pieces, that makes 21.
		for (int i = 1; i <= 6; i++)
		{
			Host.Register("Tree" + i + "_a", Tree("Tree" + i + "_a", i % 2 == 1));
			GameObject tree = Tree("Tree" + i, i % 2 == 0);
			// Only Tree6 holds the pack, one unit left of the tree's origin and one unit up.
			if (i == 6)
			{
				GameObject pack = Node("BananaPack", tree, -1, 1);
				Sphere(pack, 0.5f);
				pack.AddComponent<BananaPack>();
			}
			Host.Register("Tree" + i, tree);
		}
		for (int i = 1; i <= 3; i++)
		{
			Host.Register("Ruins" + i + "_a", Ruin("Ruins" + i + "_a"));
			Host.Register("Ruins" + i, Ruin("Ruins" + i));
		}
		// Gap1 is a bare four-unit piece with no branch to grab.
		Host.Register("Gap1", Piece("Gap1", 4));
		Host.Register("Birds1_a", Birds("Birds1_a"));
		Host.Register("Birds2_a", Birds("Birds2_a"));
		GameObject banana = Banana("Banana", null, 0, 0);
		// Bananas from a pack are collected as they are made, never again by touch.
		banana.GetComponent<Banana>().collectable = false;
		Host.Register("Banana", banana);
	}

	static GameObject Piece(string name, float width)
	{
		GameObject piece = Node(name, null, 0, 0);
		// Every piece is 8 units tall; trees and gaps are 4 units wide, ruins and bird pieces 5.
		piece.AddComponent<Renderer>().size = new Vector3(width, 8, 1);
		Scroller scroller = piece.AddComponent<Scroller>();
		scroller.destroyAtEnd = true;
		scroller.resetPosition = -25;
		return piece;
	}

	// A branch the player can grab, where the first piece meets his opening leap.
	static void Branch(GameObject piece) { Sphere(Node("Branch", piece, 0, 3.2f), 0.4f); }

	static GameObject Tree(string name, bool bananas)
	{
		GameObject tree = Piece(name, 4);
		tree.AddComponent<Wood>().rotationOffset = new Vector3(0, -4, 0);
		Branch(tree);
		if (bananas)
		{
			GameObject selector = Node("Bananas", tree, 0, 0);
			selector.AddComponent<ClusterSelector>();
			// Two clusters, one unit apart in height, each hold three bananas 0.7 apart, at x
			// offsets -1, -0.3 and 0.4 from the tree.
			for (int c = 0; c < 2; c++)
			{
				GameObject cluster = Node("Cluster" + c, selector, -1, c);
				cluster.AddComponent<BananaCluster>();
				// The name matches what an instantiated banana would be called, and these bananas
				// keep their default collectable setting.
				for (int b = 0; b < 3; b++) Banana("Banana(Clone)", cluster, b * 0.7f, 0);
			}
		}
		return tree;
	}

	static GameObject Ruin(string name)
	{
		GameObject ruin = Piece(name, 5);
		Sound(ruin, "collapse");
		// The ruin's dust sits three units below its origin.
		ruin.AddComponent<Ruins>().dust = Node("Dust", ruin, 0, -3).AddComponent<ParticleSystem>();
		Branch(ruin);
		return ruin;
	}

	static GameObject Birds(string name)
	{
		GameObject piece = Piece(name, 5);
		piece.AddComponent<Wood>();
		for (int i = 0; i < 2; i++)
		{
			// The two small birds sit at x offsets -1.5 and -0.5, 3.5 units up.
			GameObject bird = Node("Bird", piece, -1.5f + i, 3.5f);
			Sound(bird, "flap");
			Clips(bird, "idle", "fly");
			Bird script = bird.AddComponent<Bird>();
			script.body = Node("Body", bird, 0, 0);
			script.body.AddComponent<Renderer>();
		}
		// The big bird takes the spot and sphere size that a branch has on a tree or ruin.
		GameObject bigBird = Node("BigBird", piece, 0, 3.2f);
		Sphere(bigBird, 0.4f);
		Clips(bigBird, "idle");
		bigBird.AddComponent<ParticleSystem>();
		bigBird.AddComponent<BigBird>();
		return piece;
	}

	static GameObject Banana(string name, GameObject parent, float x, float y)
	{
		GameObject banana = Node(name, parent, x, y);
		Sphere(banana, 0.3f);
		banana.AddComponent<Banana>();
		// The idle clip lives on a child named banana, not on the banana object itself.
		Clips(Node("banana", banana, 0, 0), "idle");
		return banana;
	}
}
