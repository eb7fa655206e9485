/*
 * Drives the menus end to end through Play and Host, and every test begins with Play.Start,
 * directly or through StartRun or GameOver. Play.Start gives the console a fresh StringWriter,
 * deletes the prefs file, builds the scene, seeds Random with 1, runs one frame and gains focus.
 * The tests then mix direct calls (clicks, toggles, slider values) with Host.Step or Host.Run so
 * the game reacts frame by frame. Play.Lines counts a text in all output since that start.
 * Parallel runs are off because the tests share statics such as Global.instance, PlayerPrefs and
 * LocalUser.signInSucceeds.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Global global { get { return Global.instance; } }

	static void GameOver()
	{
		Play.StartRun();
		Host.Run(0.2f);
		// The player is moved far below the run and four seconds of frames follow; the retry test
		// confirms that this ends on the TotalScore screen with a best score above 0.
		SumatraPlayer.instance.transform.position = new Vector3(-1, -9, 0);
		Host.Run(4f);
	}

	[Fact]
	public void EscapePausesTheRunAndResumeGoesOn()
	{
		Play.StartRun();
		Manager manager = Manager.instance;
		Play.Escape();
		Assert.True(manager.paused);
		Assert.Equal(0f, Global.timeScale);
		Assert.Equal(Global.MenuState.ePause, global.CurrentMenuState);
		Assert.False(MusicObject.instance.audio.isPlaying);
		Assert.Same(manager.pauseSound, manager.audio.clip);
		Assert.True(manager.audio.isPlaying);
		Assert.Equal(0f, Lumberjack.instance.animatedObject.animation["walk"].speed);
		Assert.Equal(0f, SumatraPlayer.instance.animatedObject.animation["swing"].speed);
		Assert.Null(GameObject.Find("DistanceText"));
		Assert.Null(GameObject.Find("PauseMenuAnchor/ResumeBtnSmall"));
		// Over 1.1 s of paused frames, neither the player's position nor Global.time moves, so the
		// pause freezes movement and the game clock as well as the animations.
		Vector3 position = SumatraPlayer.instance.transform.position;
		float time = Global.time;
		Host.Run(1.1f);
		Assert.Equal(position, SumatraPlayer.instance.transform.position);
		Assert.Equal(time, Global.time);

		Play.Click("Global", "Resume");
		// One frame after Resume, Global.time has grown by exactly one Host.FrameTime, so that
		// frame already counts as running time.
		Host.Step();
		Assert.False(manager.paused);
		Assert.Equal(1f, Global.timeScale);
		Assert.Equal(time + Host.FrameTime, Global.time, 3);
		Assert.True(MusicObject.instance.audio.isPlaying);
		// Resume restores each clip's own speed: walk returns to 1 but swing returns to 1.2.
		Assert.Equal(1f, Lumberjack.instance.animatedObject.animation["walk"].speed);
		Assert.Equal(1.2f, SumatraPlayer.instance.animatedObject.animation["swing"].speed);
		Assert.NotNull(GameObject.Find("DistanceText"));
		Assert.NotNull(GameObject.Find("PauseMenuAnchor/ResumeBtnSmall"));
		Play.NoExceptions();
	}

	[Fact]
	public void RetryStartsAFreshRunAndKeepsTheSessionBest()
	{
		GameOver();
		Manager manager = Manager.instance;
		int best = Highscores.bestScore;
		Assert.True(best > 0);
		Assert.NotNull(GameObject.Find("TotalScore"));
		Play.Click("Global", "Retry");
		Host.Step();
		Assert.Null(GameObject.Find("TotalScore"));
		Assert.Equal(best, Highscores.bestSession);
		Assert.Equal(0, Highscores.bananaScore);
		Assert.True(Highscores.progressScore < 1f);
		// Play.Gone relies on == treating a destroyed object as null, so the old Manager must be
		// destroyed while both instances are live new ones.
		Play.Gone(manager);
		Assert.True(Manager.instance);
		Assert.True(SumatraPlayer.instance);
		Play.NoExceptions();
	}

	[Fact]
	public void EscapeOnGameOverOrInThePauseMenuReturnsToTheOpening()
	{
		GameOver();
		Play.Escape();
		Play.Lines("ChartBoostAndroid.showInterstitial", 1);
		Play.Lines("ChartBoostAndroid.cacheInterstitial", 2);
		Assert.Equal(0, Highscores.bestScore);
		Assert.Equal(Global.MenuState.eOpening, global.CurrentMenuState);
		Play.Gone(Manager.instance);
		Assert.NotNull(GameObject.Find("OpeningMenu(Clone)"));
		Assert.Null(GameObject.Find("DistanceScore"));
		Host.Run(1.1f);
		Assert.Equal(0, Global.Tweening);

		Play.Click("TapScreenTweener", "OnClick");
		Host.Run(3f);
		Play.Escape();
		Host.Run(1.1f);
		Play.Escape();
		// Play.Lines counts from Play.Start, so 2 means this second exit, made from the pause
		// menu, showed one more interstitial.
		Play.Lines("ChartBoostAndroid.showInterstitial", 2);
		Play.Gone(Manager.instance);
		Assert.Equal(1f, Global.timeScale);
		Assert.Equal(Global.MenuState.eOpening, global.CurrentMenuState);
		Play.NoExceptions();
	}

	[Fact]
	public void OptionsSetTheVolumesAndKeepThemForTheNextStart()
	{
		Play.Start();
		global.ToggleOptionsGUI();
		Assert.Equal(Global.MenuState.eOptions, global.CurrentMenuState);
		Play.Get<UISlider>("VolumeSlider").sliderValue = 0.5f;
		Play.Get<UISlider>("FXSlider").sliderValue = 0.3f;
		Host.Step();
		Assert.Equal(0.5f, MusicObject.instance.audio.volume);
		Assert.Equal(0.3f, MusicObject.instance.FXVolume);
		Assert.Equal(0.3f, Play.Get<AudioSource>("GameOverAnchor").volume);
		Assert.True(MusicObject.instance.TestSound.audio.isPlaying);
		Host.Run(1.1f);
		Play.Escape();
		Host.Run(1.1f);
		Assert.Equal(Global.MenuState.eOpening, global.CurrentMenuState);
		Assert.Equal(0, Global.Tweening);

		// This calls Scene.Build without Play.Start, so PlayerPrefs.path and the values stored in
		// this test stay in place, and the rebuilt scene must restore 0.3 and 0.5 from them.
		Scene.Build();
		Host.Step();
		Assert.Equal(0.3f, Play.Get<UISlider>("FXSlider").sliderValue);
		Assert.Equal(0.5f, MusicObject.instance.audio.volume);
	}

	[Fact]
	public void HighscoresSignInShowsTheLeaderboard()
	{
		Play.Start();
		global.ToggleHighscoreGUI();
		Assert.Equal(Global.MenuState.eHighscores, global.CurrentMenuState);
		Assert.Equal(3, Global.Tweening);
		Host.Run(1.1f);
		Play.Click("Highscores", "SignUpAndroid");
		// signInSucceeds is still false, and Authenticate calls back at once, so the failure
		// prints one "nope!" line without a frame and the menu stays.
		Play.Lines("nope!", 1);
		Assert.Equal(Global.MenuState.eHighscores, global.CurrentMenuState);

		LocalUser.signInSucceeds = true;
		Play.Click("Highscores", "SignUpAndroid");
		Play.Lines("Social.ShowLeaderboardUI", 1);
		Assert.Equal(Global.MenuState.eOpening, global.CurrentMenuState);
		Host.Run(1.1f);
		global.ToggleHighscoreGUI();
		// localUser.authenticated stays true, so the next toggle shows the leaderboard directly,
		// making 2 lines in total, and starts no tween.
		Play.Lines("Social.ShowLeaderboardUI", 2);
		Assert.Equal(0, Global.Tweening);
		Play.NoExceptions();
	}

	[Fact]
	public void CreditsOpenTheirAddresses()
	{
		Play.Start();
		global.ToggleCreditsGUI();
		Assert.Equal(Global.MenuState.eInfo, global.CurrentMenuState);
		foreach (string button in new[] { "CallTwiter", "CallMail", "CallWeb", "RateApp" }) Play.Click("Credits", button);
		Play.Lines("Application.OpenURL: ", 4);
		Play.Lines("Application.OpenURL: market://details?id=", 1);
	}

	[Fact]
	public void EscapeOnTheOpeningQuits()
	{
		Play.Start();
		Play.Escape();
		Assert.True(Host.quit);
		Play.Lines("Application.Quit", 1);
	}

	[Fact]
	public void AToggleIsRefusedWhileTwoTweensRun()
	{
		Play.Start();
		global.ToggleOpeningGUI();
		// ToggleOpeningGUI starts two tweens, and a credits toggle during them changes nothing;
		// once 1.1 s has let them end, the same call switches to eInfo.
		Assert.Equal(2, Global.Tweening);
		global.ToggleCreditsGUI();
		Assert.Equal(Global.MenuState.eOpening, global.CurrentMenuState);
		Assert.Equal(2, Global.Tweening);
		Host.Run(1.1f);
		Assert.Equal(0, Global.Tweening);
		global.ToggleCreditsGUI();
		Assert.Equal(Global.MenuState.eInfo, global.CurrentMenuState);
	}
}
