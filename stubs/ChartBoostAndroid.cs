// Stand-in for the Chartboost ad plugin: no ad network here; each call prints one line.
using System;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) { Console.WriteLine("ChartBoostAndroid.init: " + appId); }
	public static void onStart() { Console.WriteLine("ChartBoostAndroid.onStart"); }
	public static void onStop() { Console.WriteLine("ChartBoostAndroid.onStop"); }
	public static void cacheInterstitial(string location) { Console.WriteLine("ChartBoostAndroid.cacheInterstitial"); }
	public static void showInterstitial(string location) { Console.WriteLine("ChartBoostAndroid.showInterstitial"); }
}
