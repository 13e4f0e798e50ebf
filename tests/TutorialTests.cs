/*
 * Tests drive Unity scenes through inherited helpers that load a scene, press named buttons,
 * advance frames, and then check the scene name, active objects and static state. They cover the
 * start screen's delay before it accepts a key, the three tutorial boxes being cleared by key or
 * by timeout, and the dance-off that follows, where matched poses lead to Nivel1.
 * SingleDanceOffStarted is static, so it keeps its value between tests and is reset before each
 * tutorial load.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play {

	/// <summary>
	/// Three RealAButton presses clear all three boxes, as the box test shows, and the extra frames
	/// let the dance-off begin.
	/// </summary>
	static void AfterTutorial() {
		TutorialScript.SingleDanceOffStarted = false;
		Load("Tutorial");
		for (int box = 0; box < 3; box++) Press("RealAButton");
		Frames(3);
	}

	[Fact]
	public void The_start_screen_takes_a_key_only_after_five_seconds() {
		Load("StartScreen");
		StartScreen start = Find<StartScreen>();
		Press("AButton");
		Assert.Equal("StartScreen", Application.loadedLevelName);
		Assert.True(start.StartScreenGraph.activeSelf);
		Assert.False(start.SplashScreen.activeSelf);

		Frames(100);
		Assert.True(start.SplashScreen.activeSelf);
		Assert.False(start.StartScreenGraph.activeSelf);
		Press("AButton");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.NotNull(Find<TutorialScript>());
	}

	[Fact]
	public void RealAButton_steps_through_the_three_boxes() {
		TutorialScript.SingleDanceOffStarted = false;
		Load("Tutorial");
		TutorialScript tutorial = Find<TutorialScript>();
		Frames(10);
		// A localScale.x above 0.5 is taken to mean the box has grown into view.
		Assert.True(tutorial.Box1.localScale.x > 0.5f);

		Press("RealAButton");
		Frames(30);
		Assert.False(tutorial.Box1.gameObject.activeSelf);
		Assert.True(tutorial.Box2.localScale.x > 0.5f);

		Press("RealAButton");
		Frames(30);
		Assert.False(tutorial.Box2.gameObject.activeSelf);
		Assert.True(tutorial.Box3.localScale.x > 0.5f);
		Assert.False(TutorialScript.SingleDanceOffStarted);

		Press("RealAButton");
		Frames(1);
		Assert.False(tutorial.mascara.activeSelf);
		Assert.True(TutorialScript.SingleDanceOffStarted);
	}

	[Fact]
	public void With_no_key_the_boxes_time_out_after_5_5_and_10_seconds() {
		TutorialScript.SingleDanceOffStarted = false;
		Load("Tutorial");
		// The start flag is still false at 390 frames and true by 410, so the summed timeout falls
		// in that range.
		Frames(390);
		Assert.False(TutorialScript.SingleDanceOffStarted);
		Frames(20);
		Assert.True(TutorialScript.SingleDanceOffStarted);
	}

	[Fact]
	public void Three_matched_poses_load_Nivel1() {
		AfterTutorial();
		for (int round = 0; round < 3; round++) {
			Assert.Equal("Tutorial", Application.loadedLevelName);
			Match(SingleDanceOff.ShamanPose, SingleDanceOff.DemonPose);
			// The scene must still be Tutorial at the start of each round and must be Nivel1 only
			// after the third match.
			Frames(33);
		}
		Assert.Equal("Nivel1", Application.loadedLevelName);
		Assert.NotNull(Find<DanceOff>());
	}

	[Fact]
	public void The_first_press_after_the_tutorial_moves_its_limb() {
		AfterTutorial();
		Press("XButton");
		// The press takes effect right away, setting the shaman's first limb to 1.
		Assert.Equal(1, SingleDanceOff.ShamanPose[0]);
	}

	[Fact]
	public void An_unmatched_pose_neither_counts_nor_loads() {
		// A seed whose first pose is not the shaman's starting one, which would match at once.
		Random.InitState(1);
		AfterTutorial();
		Miss(SingleDanceOff.ShamanPose, SingleDanceOff.DemonPose);
		Frames(100);
		// A miss shows "Intentalo!", keeps the Tutorial scene and spawns no Spirit.
		Assert.Equal("Intentalo!", Find<SingleDanceOff>().Feedbacktext.text);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.False(Spawned("Spirit"));
	}
}
