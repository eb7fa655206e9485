// Stand-in for the device's display metrics plugin: reads the screen's dpi from the engine
// stand-in's Screen.
using System;
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int DensityDPI { get; private set; }

	public static void FetchMetrics()
	{
		DensityDPI = (int)Screen.dpi;
		Console.WriteLine("DisplayMetricsAndroid.FetchMetrics: " + DensityDPI + " dpi");
	}
}
