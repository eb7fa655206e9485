/*
 * Walks from the opening menu into a run. After a tap, two tweens play for about a second, the
 * tree tilts and its dust plays. After 1.5 more seconds the menu is gone, the game prefab with its
 * Player exists and the distance label follows the score.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TapOnTheOpeningStartsARun()
	{
		Play.Start();
		Assert.Equal(Global.MenuState.eOpening, Global.instance.CurrentMenuState);
		Assert.Null(Manager.instance);

		Play.Click("TapScreenTweener", "OnClick");
		Host.Step();
		Assert.Equal(2, Global.Tweening);
		Host.Run(1.1f);
		Assert.Equal(0, Global.Tweening);
		Assert.True(Play.Get<ParticleSystem>("OpeningMenu/Tree/Dust").isPlaying);
		Assert.NotEqual(0f, GameObject.Find("OpeningMenu/Tree").transform.eulerAngles.z);

		Host.Run(1.5f);
		Assert.Null(GameObject.Find("OpeningMenu"));
		Assert.NotNull(GameObject.Find("Game(Clone)/Player"));
		Assert.True(Manager.instance);
		Play.Lines("ChartBoostAndroid.cacheInterstitial", 1);
		Host.Run(0.5f);
		Assert.True(int.Parse(Play.Label("DistanceText")) > 0);
		Assert.Equal(Highscores.progressScoreI.ToString(), Play.Label("DistanceText"));
		Play.NoExceptions();
	}
}
