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
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "TestPrefs.txt");
		File.Delete(PlayerPrefs.path);
		Scene.Build();
		UnityEngine.Random.InitState(1);
		Host.Step();
		Host.Focus(true);
	}

	// From the opening to a run: the tap, then the intro until the Game prefab has started.
	public static void StartRun()
	{
		Start();
		Click("TapScreenTweener", "OnClick");
		while (Manager.instance == null) Host.Step();
		Host.Step();
	}

	public static void Click(string name, string method) { GameObject.Find(name).SendMessage(method); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Label(string name) { return Get<UILabel>(name).text; }

	// Frames until the player hangs on a branch: a grab stops the world.
	public static void UntilGrab()
	{
		for (int i = 0; i < 300 && Manager.instance.scroll != 0f; i++) Host.Step();
		Assert.Equal(0f, Manager.instance.scroll);
		Host.Step();
	}

	// The pivot turned as the swing clip would, then Space flings.
	public static void Fling(float angle)
	{
		SumatraPlayer.instance.pivotObject.eulerAngles = new Vector3(0, 0, angle);
		Host.PressKey(KeyCode.Space);
		Host.Step();
	}

	public static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	public static void Lines(string text, int count) { Assert.Equal(count, output.ToString().Split(text).Length - 1); }

	// Destroyed: the engine's null.
	public static void Gone(UnityEngine.Object o) { Assert.True(o == null); }

	public static void NoExceptions() { Assert.Empty(Host.exceptions); }
}
