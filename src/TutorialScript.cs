/*
 * Steps through three tutorial boxes. Each box grows from zero scale, then, after its timer or a
 * "RealAButton" press, shrinks while the next one grows. tutorialStates advances from 1 to 4 and
 * never goes back, and TutorialTimer resets at each advance. Entering state 4 hides mascara, and
 * state 4 sets the static SingleDanceOffStarted flag that the dance-off polls.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public RectTransform Box1;
	public RectTransform Box2;
	public RectTransform Box3;
	public GameObject mascara;
	float TutorialTimer;
	float TutorialFirstBoxTimer;
	float TutorialSecondBoxTimer;
	float TutorialThirdBoxTimer;
	/// <summary>
	/// This is the per-frame Lerp fraction, so growth speed depends on frame rate; with 0.1, a box
	/// covers a tenth of its remaining distance each frame.
	/// </summary>
	public float TimeDamp;
	int tutorialStates;
	public static bool StartGame;
	/// <summary>
	/// This static flag is not cleared in Start, so once set it stays true.
	/// </summary>
	public static bool SingleDanceOffStarted;

	void Start () {
		tutorialStates = 1;
		TutorialFirstBoxTimer = 5.0f;
		TutorialSecondBoxTimer = 5.0f;
		TutorialThirdBoxTimer = 10.0f;
		Box1.localScale = new Vector3(0, 0, 0);
		Box2.localScale = new Vector3(0, 0, 0);
		Box3.localScale = new Vector3(0, 0, 0);
	}

	void Update () {
		TutorialSequence ();
	}

	void TutorialSequence () {
		switch (tutorialStates) {
			case 1:
				TutorialTimer += Time.deltaTime;
				Box1.localScale = new Vector3 (Mathf.Lerp(Box1.localScale.x, 1, TimeDamp), Mathf.Lerp(Box1.localScale.y, 1, TimeDamp), 1);
				// A press skips the wait; otherwise the first two boxes last 5 s and the third
				// lasts 10 s.
				if (Input.GetButtonDown ("RealAButton") || TutorialTimer >= TutorialFirstBoxTimer) {
					tutorialStates = 2; 
					TutorialTimer = 0;
				}
				break;
			case 2:
				TutorialTimer += Time.deltaTime;
				Box1.localScale = new Vector3 (Mathf.Lerp(Box1.localScale.x, 0, TimeDamp), Mathf.Lerp(Box1.localScale.y, 0, TimeDamp), 1);
				// Lerp toward 0 by a fraction below 1 never reaches 0 exactly, so a 0.1 threshold
				// decides when Box1 is hidden and Box2 starts growing.
				if ( Box1.localScale.x <= 0.1f ) {
					Box1.gameObject.SetActive(false);
					Box2.localScale = new Vector3 (Mathf.Lerp(Box2.localScale.x, 1, TimeDamp), Mathf.Lerp(Box2.localScale.y, 1, TimeDamp), 1);
				}
				if (Input.GetButtonDown ("RealAButton") || TutorialTimer >= TutorialSecondBoxTimer) {
					tutorialStates = 3; 
					TutorialTimer = 0;
				}
				break;
			case 3:
				TutorialTimer += Time.deltaTime;
				Box2.localScale = new Vector3 (Mathf.Lerp(Box2.localScale.x, 0, TimeDamp), Mathf.Lerp(Box2.localScale.y, 0, TimeDamp), 1);
				Box1.gameObject.SetActive(false);
				if (Box2.localScale.x <= 0.1f) {
					Box2.gameObject.SetActive(false);
					Box3.localScale = new Vector3 (Mathf.Lerp(Box3.localScale.x, 1, TimeDamp), Mathf.Lerp(Box3.localScale.y, 1, TimeDamp), 1);
				}
				if (Input.GetButtonDown ("RealAButton") || TutorialTimer >= TutorialThirdBoxTimer) {
					tutorialStates = 4; 
					TutorialTimer = 0;
					mascara.SetActive(false);
				}
				break;
			case 4:
				Box3.localScale = new Vector3 (Mathf.Lerp(Box3.localScale.x, 0, TimeDamp), Mathf.Lerp(Box3.localScale.y, 0, TimeDamp), 1);
				Box2.gameObject.SetActive(false);
				if (Box3.localScale.x <= 0.1f) {
					Box3.gameObject.SetActive(false);
				}
				// The flag is set on every frame of state 4, even while Box3 is still shrinking.
				SingleDanceOffStarted = true;
				break;
		}
	}
}
