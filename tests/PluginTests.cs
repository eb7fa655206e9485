/*
 * Checks the plugin wrappers by the lines they print. The ad banner forwards a call only when it
 * changes something and throttles refreshes. Chartboost follows Host.Focus. UIViewport fits its
 * camera between two anchors.
 */
using UnityEngine;
using Xunit;

public class PluginTests
{
	[Fact]
	public void TheAdBannerCallsThePluginOnlyWhenNeeded()
	{
		// The checks here run before Play.Start, so anything printed now falls outside what
		// Play.Lines counts.
		Scene.Build();
		Assert.Equal(0, Ad.GetWidth());
		Assert.False(Ad.IsAdAvailable());

		Play.Start();
		Play.Lines("setupAdsStatic(0, 0, False)", 1);
		Play.Lines("HideAd()", 1);
		// Hiding a hidden banner and showing a shown one print nothing, which leaves one HideAd
		// from start-up and one ShowAd.
		Ad.HideAd();
		Ad.ShowAd();
		Ad.ShowAd();
		Play.Lines("HideAd()", 1);
		Play.Lines("ShowAd()", 1);
		Assert.True(Ad.IsVisible());
		Ad.SetPosition(10, 20);
		Play.Lines("SetPosition(10, 20)", 1);
		Assert.Equal(0, Ad.GetHeight());
		Assert.False(Ad.IsAdAvailable());
		Play.Lines("IsAdAvailable()", 1);

		Ad.RefreshAd();
		Host.Run(32.1f);
		Ad.RefreshAd();
		Ad.RefreshAd();
		Play.Lines("RefreshAd()", 1);

		Ad ad = Play.Get<Ad>("Ad");
		Assert.True(ad.HasBigScreen());
		// Screen.dpi is a shared static, so it is set back to 160 after the check.
		Screen.dpi = 120;
		Assert.False(ad.HasBigScreen());
		Screen.dpi = 160;
	}

	[Fact]
	public void TheChartboostSessionFollowsFocus()
	{
		Play.Start();
		Play.Lines("ChartBoostAndroid.init: YOUR_CHARTBOOST_APP_ID", 1);
		Play.Lines("ChartBoostAndroid.onStart", 1);
		Host.Focus(false);
		Play.Lines("ChartBoostAndroid.onStop", 1);
		Host.Focus(true);
		Play.Lines("ChartBoostAndroid.onStart", 2);
	}

	[Fact]
	public void AViewportCameraSeesOnlyTheRegionBetweenItsAnchors()
	{
		Play.Start();
		GameObject viewport = new GameObject("Viewport");
		viewport.AddComponent<Camera>();
		UIViewport script = viewport.AddComponent<UIViewport>();
		script.topLeft = new GameObject("TopLeft").transform;
		script.topLeft.position = new Vector3(-4, 2, 0);
		script.bottomRight = new GameObject("BottomRight").transform;
		script.bottomRight.position = new Vector3(4, -2, 0);
		Host.Step();
		// The main camera shows 16.67 x 10 units on 800 x 480 pixels.
		Rect rect = viewport.camera.rect;
		// The anchors give x = (-4 + 8.33) / 16.67 = 0.26, width = 8 / 16.67 = 0.48, y = (-2 + 5)
		// / 10 = 0.3 and height = 4 / 10 = 0.4, with the view centred on the origin.
		Assert.Equal(0.26f, rect.x, 3);
		Assert.Equal(0.3f, rect.y, 3);
		Assert.Equal(0.48f, rect.width, 3);
		Assert.Equal(0.4f, rect.height, 3);
		Assert.Equal(0.4f, viewport.camera.orthographicSize, 3);
	}
}
