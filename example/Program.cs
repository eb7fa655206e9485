// The start: builds the scene, sends OnApplicationFocus(true) as a device does, runs the engine
// stand-in's frames of 1/60 s and reads one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		// One frame runs before the focus message, so every active script has had Awake, OnEnable
		// and Start by the time OnApplicationFocus(true) reaches it.
		Host.Step();
		Host.Focus(true);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(Words(line));
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("usage: " + e.Message);
			}
		}
	}

	// Words split at spaces; a name with spaces is written in double quotes.
	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		// Splitting at quotes puts quoted text at the odd indexes, so click "Play Button" OnPress
		// gives the words click, Play Button and OnPress; an unclosed quote takes the rest of the
		// line as one word.
		string[] parts = line.Trim().Split('"');
		for (int i = 0; i < parts.Length; i++)
		{
			if (i % 2 == 1) words.Add(parts[i]);
			else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		return words;
	}

	static void Command(List<string> words)
	{
		if (words.Count == 0) return;
		string argument = words.Count > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames: wait 0.5 runs 30 frames of 1/60 s.
				Host.Run(Number(argument));
				break;
			case "key":
				if (argument != "space" && argument != "escape") throw new ArgumentException("key space | key escape");
				Host.PressKey(argument == "space" ? KeyCode.Space : KeyCode.Escape);
				break;
			case "touch":
				// With only one number, the last word is that same number, so touch 5 touches at
				// (5, 5).
				Host.Touch(new Vector2(Number(argument), Number(words[words.Count - 1])));
				break;
			case "click":
				Object(argument).SendMessage(words.Count > 2 ? words[2] : "OnClick");
				break;
			case "slider":
				// The value is always the last word, whatever comes between it and the name.
				Object(argument).GetComponent<UISlider>().sliderValue = Number(words[words.Count - 1]);
				break;
			case "focus":
				// Any argument other than on sends focus false.
				Host.Focus(argument == "on");
				break;
			case "show":
				Show();
				break;
			case "quit":
				Host.quit = true;
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static GameObject Object(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static void Show()
	{
		Console.WriteLine("menu: " + Global.instance.CurrentMenuState);
		foreach (UnityEngine.Object label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			Console.WriteLine(label.name + ": " + ((UILabel)label).text);
		foreach (UnityEngine.Object slider in UnityEngine.Object.FindObjectsOfType(typeof(UISlider)))
			Console.WriteLine(slider.name + ": " + ((UISlider)slider).sliderValue.ToString(CultureInfo.InvariantCulture));
	}
}
