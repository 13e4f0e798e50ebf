/*
 * Runs a pose-matching duel as a per-frame state machine. After StarterTime seconds the demon
 * shows a random pose, and when the beat timer reaches BeatInterval, checkPoses compares it with
 * ShamanPose and then clears ShamanPose. A match costs the demon 10 HP and a miss costs the shaman
 * 10 HP, and the matching sound plays at once. After a 0.3 s feedback state the demon pose is
 * re-rolled and the interval is shortened or lengthened. PlayerInputs both draws ShamanPose
 * through text and sprites and steps it from button presses.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceOffLevel1 : MonoBehaviour {
    

    public Animator ShamanAnim;

	public Animator DemonAnim;

	public string[] DemonPoseAnimatorNames = { "Pi", "PD", "BD", "BI" };

	public float BeatInterval;

	public float StarterTime;

	public float RecurringTime;

	public float ShamanHP;

	public float DemonHP;

	public float IntervalReduction;

	public float IntervalIncrease;

	public float MinimumInterval;

	public float MaximumInterval;

	public float MaxHP;

	public Text TimerText;

	public Text FeedBackText;

	public Text[] DemonIntText;

	public Text[] ShamanIntText;

	public SpriteRenderer[] DemonSprites;

	public SpriteRenderer[] ShamanSprites;

	public Sprite[] poses;


	public Image DemonHPBar;

	public Image ShamanHPBar;

	public Image timer;

	public AudioClip Fail1;

	public AudioClip Fail2;

	public AudioClip ChangePose;

	public AudioClip HitDemon;

	public AudioClip GameOver;

	public AudioClip WinLevel;


	private AudioSource AudioSource;

	public AudioSource BackgroundMusic;

	public AudioSource BackgroundMusicDanger;

	public AudioSource BackgroundMusicGood;

	public Animator CurrentDemon;

	public int[] DemonPose;

	public int[] ShamanPose;

	/// <summary>
	/// The states are 0 warm-up, 1 waiting, 2 hit, 3 miss, 4 win, 5 loss and 6 idle, which has no
	/// case.
	/// </summary>
	private int BeatStates;

	private int FailAudioIndex;


    // Use this for initialization
    void Start () {
	
		BeatInterval = StarterTime;

		ShamanHP = MaxHP;

		DemonHP = MaxHP;

		FailAudioIndex = 0;

		AudioSource = GetComponent<AudioSource> ();

        leftLegPressed = false;

        rightLegPressed = false;



    }
	
	// Update is called once per frame
	void Update () {
		GameLoop ();

		PlayerInputs ();

		chooseBackgroundMusic ();

		// The fill is HP times 0.01, so DemonHP 40 shows 0.4.
		ShamanHPBar.fillAmount = ShamanHP * .01f;

		DemonHPBar.fillAmount = DemonHP * .01f;

        // A negative AButton axis clears the latch, so isLeftLegPressed can fire again.
        if (Input.GetAxis("AButton") < 0)
        {
            leftLegPressed = false;

        }

        if (Input.GetAxis("BButton") < 0)
        {
            leftLegPressed = false;
        }
        
        
    }



	void GameLoop(){
		switch (BeatStates) {

		case 0: //Gets Ready
			

			RecurringTime += Time.deltaTime;

			FeedBackText.text = "Get Ready!!";



			// StarterTime serves as both the warm-up length and the first interval.
			if(RecurringTime >= StarterTime){
				BeatStates = 1;
				RecurringTime = 0;

				ChangeDemonPose (DemonPose);

			    timer.gameObject.SetActive(true);


			}

			break;

		case 1://waits for player input


			RecurringTime += Time.deltaTime;

			TimerText.text = RecurringTime.ToString () + "/" + BeatInterval.ToString ();

	
			FeedBackText.text = " ";

			// The scale eases 10% per frame toward the time left divided by StarterTime: interval
			// 2, elapsed 0.5 and StarterTime 3 give 0.5.
			timer.rectTransform.localScale = new Vector3 (Mathf.Lerp (timer.rectTransform.localScale.x, (BeatInterval - RecurringTime)/ StarterTime, 0.1f), Mathf.Lerp(timer.rectTransform.localScale.y,(BeatInterval - RecurringTime)/ StarterTime,0.1f) );




			DemonAnim.SetInteger ("C", 1);
				
			if (RecurringTime >= BeatInterval) {
			
				// checkPoses also zeroes ShamanPose, so the next beat starts from a neutral pose
				// whatever the result.
				if (checkPoses ()) {
					DemonHP -= 10;
					RecurringTime = 0;
					BeatStates = 2;
					// The hit sound plays on the judging frame, at volume scale 4.
					AudioSource.PlayOneShot (HitDemon, 4);

				} else {
					
					ShamanHP -= 10;
					RecurringTime = 0;
					BeatStates = 3;
					playFailAudio ();

				}
			}


			break;

		case 2://Correct

			RecurringTime += Time.deltaTime;

			FeedBackText.text = "¡Good!";

			DemonAnim.SetInteger ("C", 3);


			// Feedback lasts 0.3 s, then the demon pose and the interval change together.
			if (RecurringTime >= .3) {
				
			
				if (DemonHP > 0) {
				
					BeatStates = 1;
				
				} else {
				
					BeatStates = 4;


				}

				RecurringTime = 0;


				ChangeDemonPose (DemonPose);

				// This runs after the state is set, so a demon at 0 HP is already headed for state
				// 4 and the hp <= 0 branch only repeats that.
				ChangeInterval (false);
			}


			break;

		case 3://Incorrect


			RecurringTime += Time.deltaTime;

			FeedBackText.text = "¡Bad!";

			DemonAnim.SetInteger ("C", 1);

			if (RecurringTime >= .3) {
				
				
				if (ShamanHP > 0) {

					BeatStates = 1;

				} else {

					BeatStates = 5;

				}

				RecurringTime = 0;

				ChangeDemonPose (DemonPose);
                ChangeInterval(true);
            }


			break;


		case 4:

			FeedBackText.text = "You won!!!";
			AudioSource.PlayOneShot (WinLevel);
			DemonAnim.SetInteger ("C", 2);
			DemonAnim.SetInteger ("Luz", 5);
			BeatStates = 6;
            break;



		case 5:
			FeedBackText.text = "You Lost!!!";
			AudioSource.PlayOneShot (GameOver);
			BeatStates = 6;
            break;



		}
	}

	/// <summary>
	/// Text and sprites are drawn from ShamanPose before this frame's presses, so the display
	/// trails by one frame. The stepping below keeps values 0..2, which index poses.
	/// </summary>
	void PlayerInputs(){


		for (int i = 0; i < ShamanPose.Length; i++) {
			ShamanIntText [i].text = ShamanPose [i].ToString ();
            this.ShamanSprites[i].sprite = poses[ShamanPose[i]];
		}

		if(Input.GetButtonDown("AButton")) {


			// Each button cycles its slot 0, 1, 2, 0: a press from 2 makes 3, which wraps to 0.
			ShamanPose [2] += 1;

			if (ShamanPose [2] >= 3) {
				
				ShamanPose [2] = 0;
			
			}

        }

        if (Input.GetButtonDown("BButton")) {

			ShamanPose [3] += 1 ;

			if (ShamanPose [3] >= 3) {

				ShamanPose [3] = 0;

			}

        }

        if (Input.GetButtonDown("YButton")) {

			ShamanPose [1] += 1;

			if (ShamanPose [1] >= 3) {

				ShamanPose [1] = 0;

			}

        }


        if (Input.GetButtonDown("XButton")) {

			ShamanPose [0] += 1;

			if (ShamanPose [0] >= 3) {

				ShamanPose [0] = 0;

			}

        }


      

      


	}

	void ChangeDemonPose(int[] PreviousPoses){



		for (int i = 0; i < DemonPose.Length; i++) {
			
			DemonPose [i] = Random.Range (0, 3);
			DemonAnim.SetInteger(DemonPoseAnimatorNames[i], DemonPose [i]);
			DemonIntText [i].text = DemonPose [i].ToString ();
            DemonSprites[i].sprite = poses[ DemonPose[i] ];
		}
	}

	/// <summary>
	/// True, for a miss, lengthens the interval. False, for a hit, shortens it and sets Luz from
	/// the demon's HP share, but only while the interval is above MinimumInterval.
	/// </summary>
	void ChangeInterval(bool IncrementOrDecrement){

		if (IncrementOrDecrement) {

			if (BeatInterval < MaximumInterval) { 
			

				BeatInterval += IntervalIncrease;

			}
		} else {

			if (BeatInterval > MinimumInterval) {

				BeatInterval -= IntervalReduction;


				// DemonHP 60 of MaxHP 100 gives 0.6 and Luz 2, and above 0.75 Luz is left as it
				// was.
				float hp = DemonHP / MaxHP;

				if (hp <= 0) {
				
					DemonAnim.SetInteger ("Luz",5);
					BeatStates = 4;

				} else if (hp <= 0.25f) {
				
					DemonAnim.SetInteger ("Luz",4);

				} else if (hp <= 0.50f) {
				
					DemonAnim.SetInteger ("Luz",3);

				} else if (hp <= 0.75) {
				
					DemonAnim.SetInteger ("Luz",2);

				}
			}
		}
	}

	/// <summary>
	/// Compares every slot, then zeroes ShamanPose on every call, so a second call in a row
	/// compares against zeros.
	/// </summary>
	bool checkPoses(){
		
		bool valid = true;
		for (int i = 0; i < DemonPose.Length; i++) {
			
			valid &= DemonPose [i] == ShamanPose [i];
		}


		for (int i = 0; i < ShamanPose.Length; i++) {
			
			ShamanPose [i] = 0;
		}


		return valid;
	}


	void playFailAudio(){
	
		switch (FailAudioIndex) {
		case 0:

			AudioSource.PlayOneShot (Fail1, .2f);
			break;
		case 1:

			AudioSource.PlayOneShot (Fail2, .2f);
			break;



		}

		// Cycles 0, 1, 0, so Fail1 and Fail2 alternate.
		FailAudioIndex = (FailAudioIndex + 1) % 2;
	}

	void chooseBackgroundMusic(){
		
		// A demon at 30 HP or less takes priority over a shaman at 30 or less.
		if (DemonHP > 30 && ShamanHP > 30) {
			if (!BackgroundMusic.isPlaying) {
				BackgroundMusic.Play ();

			}

		} else if (DemonHP <= 30) {
		
			if (!BackgroundMusicGood.isPlaying) {
				BackgroundMusic.Stop ();
				BackgroundMusicDanger.Stop ();
				BackgroundMusicGood.Play ();

			}

		
		} else {
		
			if (!BackgroundMusicDanger.isPlaying) {
				BackgroundMusic.Stop ();
			
				BackgroundMusicDanger.Play ();

			}
		
		}
	
	}

    bool leftLegPressed;

    bool rightLegPressed;

    /// <summary>
    /// Fires once per latch: it returns true on the first positive AButton reading, then false
    /// until Update clears leftLegPressed.
    /// </summary>
    bool isLeftLegPressed()
    {
        if (!leftLegPressed && Input.GetAxis("AButton") > 0)
        {
            leftLegPressed = true;
            return true;
        }


        return false;
    }

    bool isRightLegPressed()
    {
        if (!rightLegPressed && Input.GetAxis("BButton") > 0)
        {
            rightLegPressed = true;
            return true;
        }


        return false;
    }



}
