/*
 * Runs a pose-matching minigame in which the demon shows a random value per limb and the player
 * cycles the shaman's four limbs with four buttons. GameLoop is a state machine: 0 waits for
 * TutorialScript.SingleDanceOffStarted, 1 sets the first demon pose, 2 compares poses, and 3 plays
 * a timed reaction before a new pose. Each match spawns a spirit, and after three matches "Nivel1"
 * is loaded. PlayerInputs runs after GameLoop in each Update, so a button press is compared on the
 * next frame. The two static pose arrays share indices with DemonPoseAnimatorNames.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleDanceOff : MonoBehaviour {

	public GameObject SpiritPrefab;
	public Transform SpiritSpawner;
	public Animator ShamanAnim;
	public Animator DemonAnim;
	public AudioClip ChangePose;
	public AudioClip HitDemon;
	public AudioSource BackgroundMusic;
	AudioSource AudioSource;
	public Animator CurrentDemon;
	/// <summary>
	/// These are static, so other scripts can read them; Start recreates both with four zeroed
	/// entries.
	/// </summary>
	public static int[] DemonPose;
	public static int[] ShamanPose;
	public Text Feedbacktext;
	int TutorialState;
	int aciertos;
	float CurrentTime;

	//Ints para darle la vuelta a los InputManager
	int InputCorrection1 = 1;
	int InputCorrection2 = 1;
	int InputCorrection3 = 1;
	int InputCorrection4 = 1;

	/// <summary>
	/// Entry i names the animator integer parameter driven by index i of both pose arrays, on both
	/// animators.
	/// </summary>
	public string[] DemonPoseAnimatorNames = new string[] { "BrazoIzq", "BrazoDer", "PiernaIzq", "PiernaDer"};

	void Start () {
		DemonPose = new int[4];
		ShamanPose = new int[4];
		AudioSource = GetComponent<AudioSource>();
		TutorialState = 0;
		aciertos = 0;
		BackgroundMusic.Play();
		CurrentTime = 0.0f;
	}

	void Update () {
		GameLoop();
		PlayerInputs();		
	}

	void GameLoop () {
		switch (TutorialState) {
			case 0:
				if (TutorialScript.SingleDanceOffStarted) {
					TutorialState = 1;
				}
				break;
			case 1:
				ChangeDemonPose (DemonPose);
				TutorialState = 2;
				break;
			case 2:
				DemonAnim.SetInteger ("C", 1);
				// A match moves to state 3 in the same frame, and the switch below already sees
				// the new count, so the first match shows "De nuevo!". There is no text for 3, so
				// the last text stays.
				if(checkPoses()) {
					TutorialState = 3;
					aciertos ++;
					Instantiate(SpiritPrefab, SpiritSpawner.position, SpiritSpawner.rotation);
					CurrentTime = 0.0f;
				}
				switch (aciertos) {
					case 0:
						Feedbacktext.text = "Intentalo!";
						break;
					case 1:
						Feedbacktext.text = "De nuevo!";
						break;
					case 2:
						Feedbacktext.text = "Una vez mas!";
						break;
				}
				break;
			case 3:
				CurrentTime += Time.deltaTime;

				// At 1.2 s only the first branch runs and "C" becomes 3. At 1.5 s both branches
				// run, and "C" ends at 1 because the second assignment comes later.
				if(CurrentTime >= 1) {
					DemonAnim.SetInteger ("C", 3);
				}
				if(CurrentTime >= 1.5f) {
					AudioSource.PlayOneShot (HitDemon);
					DemonAnim.SetInteger ("C", 1);
					ChangeDemonPose(DemonPose);
					TutorialState = 2;
					CurrentTime = 0;
					// The reset also sets every step back to +1, so the next press raises a limb
					// from 0.
					resetShamanPoses();
					if(aciertos >= 3) {
						Application.LoadLevel("Nivel1");
					}
				}				
				break;
		}
	}

	void PlayerInputs() {
		if (Input.GetButtonDown ("AButton")) {
			// Each button steps its limb by its own direction value and reverses at the ends, so
			// presses cycle 0, 1, 2, 1, 0, 1. For example, reaching 2 sets the step to -1, so the
			// next press gives 1.
			ShamanPose [2] += InputCorrection1;
			if (ShamanPose [2] >= 2) {
				InputCorrection1 = -1;
			} else if (ShamanPose [2] <= 0) {
				InputCorrection1 = 1;
			}
		}
		if (Input.GetButtonDown ("BButton")) {
			ShamanPose [3] += InputCorrection2;
			if (ShamanPose [3] >= 2) {
				InputCorrection2 = -1;
			} else if (ShamanPose [3] <= 0) {
				InputCorrection2 = 1;
			}
		}
		if (Input.GetButtonDown ("YButton")) {
			ShamanPose [1] += InputCorrection3;
			if (ShamanPose [1] >= 2) {
				InputCorrection3 = -1;
			} else if (ShamanPose [1] <= 0) {
				InputCorrection3 = 1;
			}
		}
		if (Input.GetButtonDown ("XButton")) {
			ShamanPose [0] += InputCorrection4;
			if (ShamanPose [0] >= 2) {
				InputCorrection4 = -1;
			} else if (ShamanPose [0] <= 0) {
				InputCorrection4 = 1;
			}
		}

		if (Input.GetButtonDown ("AButton") || Input.GetButtonDown ("BButton") || Input.GetButtonDown ("XButton") || Input.GetButtonDown ("YButton")) {
			AudioSource.PlayOneShot (ChangePose, 0.3f);
		}
		// The shaman animator gets the current pose every frame, pressed or not.
		for (int i = 0; i < DemonPoseAnimatorNames.Length; i++) {
			ShamanAnim.SetInteger (DemonPoseAnimatorNames [i], ShamanPose [i]);
		}
	}


	/// <summary>
	/// Random.Range with int bounds excludes 3, so each limb gets 0, 1 or 2, the same range the
	/// buttons cycle through. A new pose can repeat the previous one.
	/// </summary>
	private void ChangeDemonPose (int[] PreviousPoses) {
		for (int i = 0; i < DemonPose.Length; i++) {
			DemonPose[i] = Random.Range(0, 3);
			DemonAnim.SetInteger(DemonPoseAnimatorNames[i], DemonPose[i]);
		}
	}

	/// <summary>
	/// All four limbs must be equal; once any limb differs, &amp;&amp; keeps the result false.
	/// </summary>
	bool checkPoses () {
		bool result = true;
		for( int i = 0; i < DemonPose.Length; i ++) {
			result = result && DemonPose[i] == ShamanPose[i];
		}
		return result;
	}

	void resetShamanPoses() {
		for (int i = 0; i < ShamanPose.Length; i ++) {
			ShamanPose[i] = 0;
		}
		InputCorrection1 = 1;
		InputCorrection2 = 1;
		InputCorrection3 = 1;
		InputCorrection4 = 1;
	}
}
