/*
 * Drives the DanceOff duel of the Nivel1 scene one beat at a time through Play. It checks HP, the
 * beat interval, sounds, spawned effects, music, restart and the sprite display. Each test starts
 * from a freshly loaded level and reads or sets the script's public fields directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class DanceOffTests : Play {

	static void Beat(DanceOff duel, bool match) {
		Beat(duel.ShamanPose, duel.DemonPose, duel.FeedBackText, () => duel.DemonHP + duel.ShamanHP, match);
	}

	[Fact]
	public void A_matched_beat_hurts_the_demon_and_a_missed_one_the_shaman() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		Beat(duel, true);
		Assert.Equal((90, 100), (duel.DemonHP, duel.ShamanHP));
		Assert.Equal("GROOVIE", duel.FeedBackText.text);
		// A hit spawns a Spirit clone and no Fireball; the following miss adds a Fireball.
		Assert.True(Spawned("Spirit"));
		Assert.False(Spawned("Fireball"));

		Beat(duel, false);
		Assert.Equal((90, 90), (duel.DemonHP, duel.ShamanHP));
		Assert.Equal("¡Maldad!", duel.FeedBackText.text);
		Assert.True(Spawned("Fireball"));
	}

	[Fact]
	public void The_beat_interval_shrinks_on_hits_and_grows_on_misses_within_its_bounds() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		Beat(duel, true);
		// StarterTime 3 less IntervalReduction 0.25 gives 2.75; the miss adds IntervalIncrease
		// 0.25 back to 3.
		Assert.Equal(2.75f, duel.BeatInterval);
		Beat(duel, false);
		Assert.Equal(3f, duel.BeatInterval);

		// At MinimumInterval 1 a hit cannot shrink the interval, and at MaximumInterval 4 a miss
		// cannot grow it.
		duel.BeatInterval = duel.MinimumInterval;
		Beat(duel, true);
		Assert.Equal(duel.MinimumInterval, duel.BeatInterval);
		duel.BeatInterval = duel.MaximumInterval;
		Beat(duel, false);
		Assert.Equal(duel.MaximumInterval, duel.BeatInterval);
	}

	[Fact]
	public void Each_judgement_plays_its_sound_once_and_misses_alternate_the_fail_clips() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured only for these beats and restored before asserting, so later
		// output reaches the real console.
		Console.SetOut(output);
		Beat(duel, true);
		Beat(duel, false);
		Beat(duel, false);
		Until(() => duel.FeedBackText.text == " ");
		Console.SetOut(console);

		string[] sounds = { "sound: HitDemon", "sound: Fail1", "sound: Fail2" };
		// Keeping only the three sound lines, in order, checks that each played exactly once and
		// that the two misses used Fail1 then Fail2.
		Assert.Equal(sounds, output.ToString().Split(Environment.NewLine).Where(sounds.Contains));
	}

	[Fact]
	public void Beating_the_demon_wins() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		duel.DemonHP = 10;
		Beat(duel, true);
		Until(() => duel.FeedBackText.text == "Ganaste!!!\nX para jugar de nuevo");
	}

	[Fact]
	public void RealAButton_restarts_only_once_the_match_is_lost() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		duel.ShamanHP = 10;
		Press("RealAButton");
		// While the shaman is alive, RealAButton does not reload: Find still returns the same
		// script instance.
		Assert.Same(duel, Find<DanceOff>());

		Beat(duel, false);
		Until(() => duel.FeedBackText.text == "Perdiste!!!\nX para jugar de nuevo");
		Press("RealAButton");
		// After the loss the press reloads Nivel1, so Find returns a new DanceOff.
		Assert.NotSame(duel, Find<DanceOff>());
		Assert.Equal("Nivel1", UnityEngine.Application.loadedLevelName);
	}

	[Fact]
	public void The_demons_light_follows_its_HP() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		duel.DemonHP = 80;
		Beat(duel, true);
		// 80 HP becomes 70 after the hit and sets Luz to 2; 60 becomes 50 and sets Luz to 3.
		Assert.Equal(2, duel.DemonAnim.GetInteger("Luz"));

		duel.DemonHP = 60;
		Beat(duel, true);
		Assert.Equal(3, duel.DemonAnim.GetInteger("Luz"));
	}

	[Fact]
	public void The_music_follows_the_30_HP_rule() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		Assert.True(duel.BackgroundMusic.isPlaying);

		// ShamanHP 30 switches to the danger music; with DemonHP also at 30, the good music takes
		// over from danger.
		duel.ShamanHP = 30;
		Frames(1);
		Assert.True(duel.BackgroundMusicDanger.isPlaying);
		Assert.False(duel.BackgroundMusic.isPlaying);

		duel.DemonHP = 30;
		Frames(1);
		Assert.True(duel.BackgroundMusicGood.isPlaying);
		Assert.False(duel.BackgroundMusicDanger.isPlaying);
		Assert.False(duel.BackgroundMusic.isPlaying);
	}

	[Fact]
	public void A_stepped_limb_shows_its_matching_image_in_both_sprite_managers() {
		DanceOff duel = Started<DanceOff>("Nivel1");
		ShamanSprites sprites = Find<ShamanSprites>();
		// X steps the left arm to pose 1, and two A presses step the left leg to pose 2. In each
		// manager only the image at that pose index is enabled.
		Press("XButton");
		Press("AButton");
		Press("AButton");

		foreach (Image[] leftArm in new[] { duel.shamanSpritesManager.BrazoIzquierdo, sprites.BrazoIzquierdo }) {
			Assert.Equal(new[] { false, true, false }, leftArm.Select(image => image.enabled));
		}
		foreach (Image[] leftLeg in new[] { duel.shamanSpritesManager.PiernasIzquierdas, sprites.PiernasIzquierdas }) {
			Assert.Equal(new[] { false, false, true }, leftLeg.Select(image => image.enabled));
		}
	}
}
