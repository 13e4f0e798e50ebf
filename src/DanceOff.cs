/*
 * Runs a pose-matching duel as a per-frame state machine. Each Update advances GameLoop, applies
 * button presses to ShamanPose, picks the background track, and refreshes the HP bars and the
 * shaman's limb Images through shamanSpritesManager. After a four-second warm-up the demon shows a
 * random DemonPose. When the beat timer reaches BeatInterval the two arrays are compared: a match
 * costs the demon 10 HP and shortens the interval, and a miss costs the shaman 10 HP and lengthens
 * it. A win or loss shows its message once, then waits for RealAButton to load the Nivel1 scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceOff : MonoBehaviour {

	public ShamanSpritesTutorial shamanSpritesManager;

	public GameObject FireballPrefab;

	public GameObject SpiritPrefab;

	public Transform FireballEmitter;

	public Transform SpiritSpawner;

	public Animator ShamanAnim;

	public Animator DemonAnim;

    /// <summary>
    /// Entry i names the animator integer for pose slot i on both animators, so it must be at least
    /// as long as DemonPose, and ShamanPose at least as long as it.
    /// </summary>
    public string[] DemonPoseAnimatorNames = { "Pi", "PD", "BD", "BI" };

	/// <summary>
	/// Start sets this to StarterTime and ChangeInterval moves it. The bound is checked before each
	/// step, so it can end one step past MinimumInterval or MaximumInterval.
	/// </summary>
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

    public AudioClip DeathDemon;


    private AudioSource AudioSource;

	public AudioSource BackgroundMusic;

	public AudioSource BackgroundMusicDanger;

	public AudioSource BackgroundMusicGood;

	public Animator CurrentDemon;

	public int[] DemonPose;

	public int[] ShamanPose;

	/// <summary>
	/// The states are 0 warm-up, 1 waiting for the beat, 2 hit feedback, 3 miss feedback, 4 win and
	/// 5 loss, with 4 and 5 lasting one frame each, and 6 idle end. It starts at 0.
	/// </summary>
	private int BeatStates;

	private int FailAudioIndex;

	/// <summary>
	/// These are step directions for the four buttons, +1 or -1, flipped at the ends so that
	/// repeated presses give 0, 1, 2, 1, 0.
	/// </summary>
	private int InputCorrection1 = 1;
	private int InputCorrection2 = 1;
	private int InputCorrection3 = 1;
	private int InputCorrection4 = 1;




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
		// GameLoop judges before PlayerInputs runs, so a press on the frame the beat ends is
		// applied after the comparison.
		GameLoop ();

		PlayerInputs ();

		chooseBackgroundMusic ();

        shamanSpritesManager.ChangeShamanPoses(ShamanPose);


        // The fill is HP times 0.01 whatever MaxHP is, so ShamanHP 70 gives 0.7.
        ShamanHPBar.fillAmount = ShamanHP * .01f;

		DemonHPBar.fillAmount = DemonHP * .01f;

		
	}



	void GameLoop(){
		switch (BeatStates) {

		case 0: //Gets Ready
			

			RecurringTime += Time.deltaTime;

			FeedBackText.text = "Preparate!!";



			if(RecurringTime >= 4f){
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


			FeedBackText.rectTransform.localScale = new Vector3 (Mathf.Lerp (FeedBackText.rectTransform.localScale.x, .5f, 0.2f), Mathf.Lerp(FeedBackText.rectTransform.localScale.y,.5f,0.2f),1 );
			// The target scale is the time left divided by StarterTime: interval 3, elapsed 1 and
			// StarterTime 4 give 0.5, approached 10% per frame. The two-argument Vector3 leaves z
			// at 0.
			timer.rectTransform.localScale = new Vector3 (Mathf.Lerp (timer.rectTransform.localScale.x, (BeatInterval - RecurringTime)/ StarterTime, 0.1f), Mathf.Lerp(timer.rectTransform.localScale.y,(BeatInterval - RecurringTime)/ StarterTime,0.1f) );




			DemonAnim.SetInteger ("C", 1);
			ShamanAnim.SetInteger ("C", 1);
				
			// Poses are compared only once, on the frame the timer runs out.
			if (RecurringTime >= BeatInterval) {
			
				if (checkPoses ()) {
					DemonHP -= 10;
					RecurringTime = 0;
					BeatStates = 2;
					

				} else {
					
					ShamanHP -= 10;
					RecurringTime = 0;
					BeatStates = 3;
					

				}
			}


			break;

		case 2://Correct

			// States 1 and 3 leave RecurringTime at exactly 0 and it grows just below, so this
			// runs on the entry frame only: it spawns a spirit and may shorten the interval.
			if (RecurringTime == 0) {
				
				ChangeInterval (false);

			}

			float hitTimeLastFrame = RecurringTime;
			RecurringTime += Time.deltaTime;

			FeedBackText.text = "GROOVIE";


			FeedBackText.rectTransform.localScale = new Vector3 (Mathf.Lerp (FeedBackText.rectTransform.localScale.x, 1.5f, .1f), Mathf.Lerp(FeedBackText.rectTransform.localScale.y,1.5f,0.1f),1 );

			if (RecurringTime >= 1) {
				
				DemonAnim.SetInteger ("C", 3);



				// Hit sound plays once, on the first frame at or after the 1 s mark.
				if (hitTimeLastFrame < 1) {
					AudioSource.PlayOneShot (HitDemon);
				}


			}

            // At 1.5 s the feedback ends with a fresh demon pose and a cleared shaman pose, and a
            // demon at 0 HP or below goes to the win state.
            if (RecurringTime >= 1.5f) {


				if (DemonHP > 0) {
				
					BeatStates = 1;
				
				} else {
				
					BeatStates = 4;


				}

				RecurringTime = 0;


				ChangeDemonPose (DemonPose);

				for (int i = 0; i < ShamanPose.Length; i++) {
				
					ShamanPose [i] = 0;

				}

				// The directions return to +1 along with the pose, since -1 on a zeroed slot would
				// step it to -1, a value no limb Image handles.
				InputCorrection1 = 1;
				InputCorrection2 = 1;
				InputCorrection3 = 1;
				InputCorrection4 =1;


			}


			break;

		case 3://Incorrect

			if (RecurringTime == 0) {
				
				ChangeInterval (true);

			}


			float failTimeLastFrame = RecurringTime;
			RecurringTime += Time.deltaTime;

			FeedBackText.rectTransform.localScale = new Vector3 (Mathf.Lerp (FeedBackText.rectTransform.localScale.x, 1.5f, .1f), Mathf.Lerp(FeedBackText.rectTransform.localScale.y,1.5f,0.1f),1 );
			FeedBackText.text = "¡Maldad!";

			DemonAnim.SetInteger ("C", 1);

			// This block runs every frame from 2 s until the state ends at 2.5 s, so the demon
			// pose is re-rolled on each of those frames and the last roll is the one to match.
			if (RecurringTime >= 2) {



				ChangeDemonPose (DemonPose);

				// Like the hit sound, the fail sound plays once, on the first frame at or after 2 s.
				if (failTimeLastFrame < 2) {

					playFailAudio ();

				}


             




				for (int i = 0; i < ShamanPose.Length; i++) {

					ShamanPose [i] = 0;

				}

				InputCorrection1 = 1;
				InputCorrection2 = 1;
				InputCorrection3 = 1;
				InputCorrection4 =1;

				ShamanAnim.SetInteger ("C", 3);
			}





			if (RecurringTime >= 2.5f) {
				


				RecurringTime = 0;
				if (ShamanHP > 0) {

					BeatStates = 1;

				} else {

					BeatStates = 5;

				}
                

            }


			break;


		// States 4 and 5 each run for one frame and then move to 6, which no case handles, so
		// GameLoop does nothing from then on.
		case 4:

			FeedBackText.text = "Ganaste!!!\nX para jugar de nuevo";
			AudioSource.PlayOneShot (WinLevel);
			DemonAnim.SetInteger ("C", 2);
			DemonAnim.SetInteger ("Luz", 5);
			BeatStates = 6;
            break;



		case 5:
			FeedBackText.text = "Perdiste!!!\nX para jugar de nuevo";
			AudioSource.PlayOneShot (GameOver);
            AudioSource.PlayOneShot(DeathDemon);
            BeatStates = 6;
			ShamanAnim.SetInteger ("C", 2);
			break;

		}
	}

	/// <summary>
	/// AButton steps slot 2, BButton slot 3, YButton slot 1 and XButton slot 0. Presses count in
	/// every state, including feedback and the end.
	/// </summary>
	void PlayerInputs(){

		if(Input.GetButtonDown("AButton")) {


			ShamanPose [2] += this.InputCorrection1;

            if ( ShamanPose[2]>= 2)
            {
                InputCorrection1 = -1;

            }
            else if (ShamanPose[2] <= 0)
            {
                InputCorrection1 = 1;
            }
            
		}

        if (Input.GetButtonDown("BButton")) {

			ShamanPose [3] += this.InputCorrection2;


            if (ShamanPose[3] >= 2)
            {
                InputCorrection2 = -1;
            }
            else if (ShamanPose[3] <= 0){
                InputCorrection2 = 1;
            }
            

		}

        if (Input.GetButtonDown("YButton")) {

			ShamanPose [1] += this.InputCorrection3 ;

            if (ShamanPose[1] >= 2)
            {
                InputCorrection3 = -1;
            }
            else if (ShamanPose[1] <= 0)
            {
                InputCorrection3 = 1;
            }
           
		}


        if (Input.GetButtonDown("XButton")) {

			ShamanPose [0] += this.InputCorrection4 ;


            if (ShamanPose[0] >= 2)
            {
                InputCorrection4 = -1;
            }
            else if (ShamanPose[0] <= 0)
            {
                InputCorrection4 = 1;
            }
           
		}

        if (Input.GetButtonDown("AButton") || Input.GetButtonDown("BButton") || Input.GetButtonDown("XButton") || Input.GetButtonDown("YButton"))
        {


            AudioSource.PlayOneShot(ChangePose, .3f);
		}

		if(BeatStates == 6 && Input.GetButtonDown("RealAButton")){
			Application.LoadLevel ("Nivel1");
		}

        for(int i = 0; i < DemonPoseAnimatorNames.Length; i++) {

           

            ShamanAnim.SetInteger(DemonPoseAnimatorNames[i], ShamanPose[i]);

            
        }
	}

	/// <summary>
	/// Re-rolls every slot with Random.Range(0, 3), giving 0, 1 or 2, and pushes each value to the
	/// animator, text and sprite. DemonIntText and DemonSprites need DemonPose.Length entries.
	/// </summary>
	void ChangeDemonPose(int[] PreviousPoses){



		for (int i = 0; i < DemonPose.Length; i++) {
			
			DemonPose [i] = Random.Range (0, 3);
			DemonAnim.SetInteger(DemonPoseAnimatorNames[i], DemonPose [i]);
			DemonIntText [i].text = DemonPose [i].ToString ();
            DemonSprites[i].sprite = poses[ DemonPose[i] ];
		}
	}

	/// <summary>
	/// True means a miss: a fireball spawns and the interval grows. False means a hit: a spirit
	/// spawns, and only while the interval is above MinimumInterval it shrinks and Luz follows the
	/// demon's HP share.
	/// </summary>
	void ChangeInterval(bool IncrementOrDecrement){

		if (IncrementOrDecrement) {

            Instantiate(FireballPrefab, FireballEmitter.transform.position, FireballEmitter.transform.rotation);

            if (BeatInterval < MaximumInterval) { 
			

				BeatInterval += IntervalIncrease;

			}
		} else {
            

            Instantiate(SpiritPrefab, SpiritSpawner.transform.position, SpiritSpawner.transform.rotation);


            if (BeatInterval > MinimumInterval) {

				BeatInterval -= IntervalReduction;


				// The demon's remaining share of its HP, from 1 down to 0.
				float hp = DemonHP / MaxHP;

				// At 0 HP the game goes straight to state 4. Otherwise DemonHP 40 of MaxHP 100
				// gives 0.4 and Luz 3, and a share above 0.75 leaves Luz unchanged.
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
	/// Returns true only if every DemonPose slot equals the matching ShamanPose slot. The &amp;=
	/// keeps comparing all slots, and an empty DemonPose gives true.
	/// </summary>
	bool checkPoses(){
		
		bool valid = true;
		for (int i = 0; i < DemonPose.Length; i++) {
			
			valid &= DemonPose [i] == ShamanPose [i];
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

		FailAudioIndex = (FailAudioIndex + 1) % 2;
	}

	/// <summary>
	/// A demon at 30 HP or less takes priority and gets the good track, and otherwise a shaman at
	/// 30 or less gets the danger track. The isPlaying guards stop Play from restarting the track
	/// every frame.
	/// </summary>
	void chooseBackgroundMusic(){
		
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
    /// Returns true once while the AButton axis is positive, then latches and returns false until
    /// leftLegPressed is cleared.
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
