using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the game in the console: builds the scene named by the argument (the start screen when
/// there is none), then about 60 frames a second, pressing each typed word on a frame of its own,
/// until the input ends.
/// </summary>
public static class Program {

	static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
		["a"] = "AButton", ["b"] = "BButton", ["x"] = "XButton", ["y"] = "YButton"
	};

	public static void Main(string[] args) {
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Engine.loader = Scenes.Build;
		Engine.Load(args.Length > 0 ? args[0] : "StartScreen");
		Queue<string> words = new Queue<string>();
		Stopwatch clock = Stopwatch.StartNew();
		while (!lines.IsCompleted || words.Count > 0) {
			if (words.Count == 0 && lines.TryTake(out string typed)) {
				GUI.clicked = typed.Trim();
				string[] pressed = typed.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				foreach (string word in pressed.Length > 0 ? pressed : new[] { "RealAButton" }) words.Enqueue(word);
			}
			if (words.Count > 0) {
				string word = words.Dequeue();
				Input.Press(buttons.GetValueOrDefault(word.ToLower(), word));
			}
			Thread.Sleep(16);
			Engine.Frame((float)clock.Elapsed.TotalSeconds);
			clock.Restart();
			Scenes.Show();
		}
	}
}
