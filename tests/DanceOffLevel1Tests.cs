/*
 * Plays the DanceOffLevel1 scene through the shared Play helpers: stepping a limb, judging beats
 * by HP and feedback text, and ending the match either way.
 */
using Xunit;

public class DanceOffLevel1Tests : Play {

	static void Beat(DanceOffLevel1 duel, bool match) {
		// The sum of both HPs changes on any judgement, which is how Beat tells that the beat was
		// judged.
		Beat(duel.ShamanPose, duel.DemonPose, duel.FeedBackText, () => duel.DemonHP + duel.ShamanHP, match);
	}

	[Fact]
	public void A_button_steps_its_limb_0_1_2_and_back_to_0() {
		DanceOffLevel1 duel = Started<DanceOffLevel1>("DanceOffLevel1");
		foreach (int pose in new[] { 1, 2, 0 }) {
			Press("XButton");
			Assert.Equal(pose, duel.ShamanPose[0]);
		}
	}

	[Fact]
	public void A_matched_beat_hurts_the_demon_and_a_missed_one_the_shaman() {
		DanceOffLevel1 duel = Started<DanceOffLevel1>("DanceOffLevel1");
		Beat(duel, true);
		Assert.Equal((90, 100), (duel.DemonHP, duel.ShamanHP));
		Assert.Equal("¡Good!", duel.FeedBackText.text);

		Beat(duel, false);
		Assert.Equal((90, 90), (duel.DemonHP, duel.ShamanHP));
		Assert.Equal("¡Bad!", duel.FeedBackText.text);

		duel.DemonHP = 50;
		Beat(duel, true);
		Until(() => duel.FeedBackText.text != "¡Good!");
		// The hit takes the demon from 50 to 40 HP; the light is checked once the Good feedback
		// has been replaced.
		Assert.Equal(3, duel.DemonAnim.GetInteger("Luz"));
	}

	[Fact]
	public void The_match_ends_in_a_win_or_a_loss() {
		DanceOffLevel1 duel = Started<DanceOffLevel1>("DanceOffLevel1");
		duel.DemonHP = 10;
		Beat(duel, true);
		Until(() => duel.FeedBackText.text == "You won!!!");

		duel = Started<DanceOffLevel1>("DanceOffLevel1");
		duel.ShamanHP = 10;
		Beat(duel, false);
		Until(() => duel.FeedBackText.text == "You Lost!!!");
	}
}
