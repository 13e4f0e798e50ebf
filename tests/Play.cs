using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the scenes as the host builds them, at a fixed 20 frames a second.
/// </summary>
public abstract class Play {

	// Limb slots 0..3 and the buttons that step them.
	static readonly string[] limbButtons = { "XButton", "YButton", "AButton", "BButton" };

	protected Play() {
		Engine.loader = Scenes.Build;
	}

	protected static void Load(string level) {
		Engine.Load(level);
	}

	/// <summary>
	/// Loads a level, runs its first frame and gives the script of type T in it.
	/// </summary>
	protected static T Started<T>(string level) {
		Load(level);
		Frames(1);
		return Find<T>();
	}

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame(0.05f);
	}

	protected static void Press(string button) {
		Input.Press(button);
		Frames(1);
	}

	protected static void Until(Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) Frames(1);
		Assert.True(done());
	}

	protected static T Find<T>() => Engine.objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

	protected static bool Spawned(string prefab) => Engine.objects.Exists(go => go.name == prefab + "(Clone)");

	/// <summary>
	/// Presses each limb's button until the shaman's pose is the demon's.
	/// </summary>
	protected static void Match(int[] shaman, int[] demon) {
		for (int i = 0; i < limbButtons.Length; i++) {
			for (int presses = 0; presses < 4 && shaman[i] != demon[i]; presses++) Press(limbButtons[i]);
		}
	}

	protected static void Miss(int[] shaman, int[] demon) {
		for (int presses = 0; presses < 4 && shaman[0] == demon[0]; presses++) Press(limbButtons[0]);
	}

	/// <summary>
	/// Waits for a duel's next beat, matches or misses the demon's pose, and stops on the first frame
	/// of the feedback that follows the judgement.
	/// </summary>
	protected static void Beat(int[] shaman, int[] demon, Text feedback, Func<float> hp, bool match) {
		Until(() => feedback.text == " ");
		if (match) Match(shaman, demon);
		else Miss(shaman, demon);
		float before = hp();
		Until(() => hp() != before);
		Frames(1);
	}
}
