// Helpers of the tests: a fresh start as the program makes it, and the objects that the jobs read.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static StringWriter output;

	// The start program's start: the scene, one frame, focus gained. Output is kept for reading.
	public static void Start()
	{
		output = new StringWriter();
		Console.SetOut(output);
		PlayerPrefs.path = Path.GetTempFileName();
		Scene.Build();
		Host.Step();
		Host.Focus(true);
	}

	// From the opening to a run: the tap, then the intro until the Game prefab is up.
	public static void StartRun()
	{
		Start();
		Click("TapScreenTweener", "OnClick");
		Host.Run(3f);
	}

	public static void Click(string name, string method) { GameObject.Find(name).SendMessage(method); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Label(string name) { return Get<UILabel>(name).text; }

	public static void NoExceptions() { Assert.Empty(Host.exceptions); }
}
