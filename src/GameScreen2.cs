/*
 * Runs a four-choice question screen. setUpQuestionImage fills in the question, moves the correct
 * answer onto a random button, and restores saved progress when the player comes back to the same
 * unfinished question. A button press starts that button's "SelectButton" animation. Update waits
 * for the animation to finish, then marks the pick correct or incorrect and saves wrong picks
 * through PlayerProgress. When Main raises subGameCorrectAnswerGivenFlag, Update calls
 * correctAnswerGiven, which opens the fact box, pays the reward and updates issue progress. Shared
 * state lives on Main.comp, mainly GameData.correctAnswerButton1 and the fact and touch flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen2 : MonoBehaviour {
	public Button	Button1;
	public Button	Button2;
	public Button	Button3;
	public Button	Button4;
	public Image	QuestionBlock;
	public Button	CelebImage;
	public Text		TextWhite;
	public Text		Answer1;
	public Text		Answer2;
	public Text		Answer3;
	public Text		Answer4;
	public GameObject OverlayWhite1;
	public GameObject Correct1;
	public GameObject Incorrect1;
	public GameObject OverlayWhite2;
	public GameObject Correct2;
	public GameObject Incorrect2;
	public GameObject OverlayWhite3;
	public GameObject Correct3;
	public GameObject Incorrect3;
	public GameObject OverlayWhite4;
	public GameObject Correct4;
	public GameObject Incorrect4;
	/// <summary>
	/// Index 0 to 3 of the last accepted button. Update reads it once the press animation has
	/// ended.
	/// </summary>
	public int		buttonNumPressed;
	public Animator animator;
	/// <summary>
	/// processAnswer raises triggeredAnim. doingAnim turns true once the animator is seen inside
	/// animName, so a pick is resolved only after that state has been entered and then left.
	/// </summary>
	public bool triggeredAnim;
	public bool doingAnim;
	public string animName;
	/// <summary>
	/// False when the current question has no fact text. correctAnswerGiven then takes the question
	/// off instead of opening the fact box.
	/// </summary>
	public bool gotFact;
	/// <summary>
	/// Set by any wrong pick on this question, including wrong picks restored from a save. It
	/// suppresses the coin and star reward.
	/// </summary>
	public bool incorrectAnswerGiven;

    /// <summary>
    /// Holds the most recently awakened instance, which other scripts reach through comp.
    /// </summary>
    private static GameScreen2 m_component = null;
    public static GameScreen2 comp {
        get { return m_component; }
    }
    void Awake() {
        m_component = this;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared before handling, so each raise runs the correct-answer handling
		// once.
		if (Main.comp.subGameCorrectAnswerGivenFlag) {
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven ();
		}

		// Closes the fact box on a screen touch while closing is allowed. Both flags are cleared,
		// so a single touch closes it only once.
		if ( (Main.comp.allowTakeOffFact) && (Main.comp.screenTouched) ) {
			Main.comp.allowTakeOffFact = false;
			Main.comp.screenTouched = false;
			Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
			Main.comp.TouchBox.SetActive(false);
			Sfx.instance.Play("backbutton_2");
		}

		// Example: a press triggers SelectButton. In the following frames IsName matches and
		// doingAnim becomes true. On the first frame the animator has moved to another state, the
		// branch below resolves the pick.
		if (triggeredAnim == true) {
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			if (currentBaseState.IsName(animName)) {
				doingAnim = true;
			} else if ( (doingAnim == true) && (animName == "SelectButton") ) {
				triggeredAnim = doingAnim = false;
				// A correct pick shows only its Correct marker, with no overlay. The touch and
				// fact-close flags are cleared.
				if (Main.comp.GameData.correctAnswerButton1 == buttonNumPressed) {
					if (buttonNumPressed == 0) {
						Correct1.SetActive(true);
					}
					if (buttonNumPressed == 1) {
						Correct2.SetActive(true);
					}
					if (buttonNumPressed == 2) {
						Correct3.SetActive(true);
					}
					if (buttonNumPressed == 3) {
						Correct4.SetActive(true);
					}

					Main.comp.screenTouched = false;
					Main.comp.allowTakeOffFact = false;
					Sfx.instance.Play("correct_2");
				} else {
						// A wrong pick gets the white overlay, which makes later presses of that
						// button return early, plus the Incorrect marker.
						if (buttonNumPressed == 0) {
							OverlayWhite1.SetActive (true);
							Incorrect1.SetActive (true);
						}
						if (buttonNumPressed == 1) {
							OverlayWhite2.SetActive (true);
							Incorrect2.SetActive (true);
						}
						if (buttonNumPressed == 2) {
							OverlayWhite3.SetActive (true);
							Incorrect3.SetActive (true);
						}
						if (buttonNumPressed == 3) {
							OverlayWhite4.SetActive (true);
							Incorrect4.SetActive (true);
						}

					incorrectAnswerGiven = true;
					// The wrong pick is saved so setUpQuestionImage can redraw it if the player
					// re-enters this question.
					PlayerProgress.SetLetter (buttonNumPressed, 1); // 0 = letter not taken off, 1 = incorrect answer, 2 = correct answer
					Sfx.instance.Play ("InCorrect1_2");					// wrong answer
				}
			}
		}
	}

	/// <summary>
	/// Called from Update when Main raises subGameCorrectAnswerGivenFlag. Progress changes only
	/// when a fact is present and the current issue is not already completed.
	/// </summary>
	public void correctAnswerGiven(){
		if (gotFact == true) {
			// open fact information
			// User has given the correct answer
			Main.comp.FactBox.SetActive(true);
			Sfx.instance.Play("backbutton_2");

			if (PlayerProgress.HasCurrentIssueBeenCompleted () == false) {
				// Coins and stars come from the remote config keys. They are added only if no
				// wrong pick was made on this question.
				if(incorrectAnswerGiven == false){
					Main.comp.RewardStars.SetActive(true);

					int coinValue = Supersonic.ConfigHandler.GetInt ("RewardNumOfCoins");
					PlayerProgress.UpdateCoins (coinValue);
					Main.comp.RewardNumCoins.text = "+" + coinValue;

					int starValue = Supersonic.ConfigHandler.GetInt ("RewardNumOfStars");
					PlayerProgress.UpdateStars (starValue);
					Main.comp.RewardNumStars.text = "+" + starValue;

					Sfx.instance.Play("fanfare1_1");
				}

				// Records the question as passed by storing num + 2 as the issue status. It then
				// resets the value kept through SetQuestionHintUsed for the next question.
				PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected(), Main.comp.GameData.num + 2);
				PlayerProgress.SetQuestionHintUsed (0);

				// Advance to the next issue if this one is finished
				if (Main.comp.GameData.num == (Main.comp.GameData.numQuestionsThisGame - 1)) {
					// On the last question of the game, the following issue is set to status 0 if
					// the selected issue is below 49. The current issue is then set to 21 and the
					// completion analytics event is sent.
					if (SelectIssue2.comp.getIssueSelected () < 49) {
						PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected () + 1, 0);		// advance to next issue
					}
					PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected(), 21);
					Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_ISSUE_COMPLETED);			
				}
			}

		} else {
			// User has given the correct answer, but there are no facts at this time
			IssueQuestion.comp.takeOffQuestion();		
		}
	}

	/// <summary>
	/// Triggers the button's press animation and points Update's state polling at that button's
	/// Animator.
	/// </summary>
	private void processAnswer(Button button){
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
	}

	/// <summary>
	/// An active overlay means this button was already judged, so the press is ignored. Setting
	/// buttonNumPressed after processAnswer still works because the result is read in a later
	/// Update.
	/// </summary>
	public void gameButton1Pressed(){
		if (OverlayWhite1.activeSelf == true) {
			return;
		}

		processAnswer (Button1);

		buttonNumPressed = 0;
	}

	public void gameButton2Pressed(){
		if (OverlayWhite2.activeSelf == true) {
			return;
		}
		processAnswer (Button2);

		buttonNumPressed = 1;
	}

	public void gameButton3Pressed(){
		if (OverlayWhite3.activeSelf == true) {
			return;
		}
		processAnswer (Button3);

		buttonNumPressed = 2;
	}

	public void gameButton4Pressed(){
		if (OverlayWhite4.activeSelf == true) {
			return;
		}
		processAnswer (Button4);

		buttonNumPressed = 3;
	}

	public void turnOffGameScreen2(){
	}

	/// <summary>
	/// Expects GameData.num and numInTypeList to already identify the question to show.
	/// </summary>
	public void setUpQuestionImage(){
		bool isPlayerEntering = false;
		// The player is re-entering when the saved question number equals this one and the issue
		// is not completed. In that case the earlier layout and wrong picks are restored rather
		// than rolled fresh.
		if ( (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus ()) && (PlayerProgress.HasCurrentIssueBeenCompleted() == false) ) {
			isPlayerEntering = true;
		}

		incorrectAnswerGiven = false;
		string[] answerStrings = new string[4];
		string tempStr;

		int index = Main.comp.GameData.numInTypeList;
		string celebStr = Questions.comp.QuestionType2[index].celeb;
		TextWhite.text = Questions.comp.QuestionType2[index].question;

		answerStrings[0] = Questions.comp.QuestionType2[index].answer1;
		answerStrings[1] = Questions.comp.QuestionType2[index].answer2;
		answerStrings[2] = Questions.comp.QuestionType2[index].answer3;
		answerStrings[3] = Questions.comp.QuestionType2[index].answer4;

		// Random.Range with ints excludes the upper bound, so the correct slot is 0 to 3. On
		// re-entry the saved slot overrides it so the layout matches.
		Main.comp.GameData.correctAnswerButton1 = Random.Range (0, 4);
		if (isPlayerEntering == true) {
			Main.comp.GameData.correctAnswerButton1 = PlayerProgress.GetQuestionHintUsed ();
		}

		// Swaps answer1 into the correct slot. Example with slot 2: answers A,B,C,D become
		// C,B,A,D, so A sits on the third button.
		tempStr = answerStrings [Main.comp.GameData.correctAnswerButton1];
		answerStrings [Main.comp.GameData.correctAnswerButton1] = answerStrings [0];
		answerStrings [0] = tempStr;

		Answer1.text = answerStrings [0];
		Answer2.text = answerStrings [1];
		Answer3.text = answerStrings [2];
		Answer4.text = answerStrings [3];

		// Each label is reset to the large style before measuring, because preferredWidth depends
		// on the current font size and a shrunk style from the previous question would otherwise
		// persist. Text wider than 800 drops to size 64, with tighter spacing and a 10 unit lift.
		Answer1.fontSize 	= 98;
		Answer1.lineSpacing = 1.0f;
		Answer1.rectTransform.anchoredPosition = new Vector2(0, 0);
		float stringWidth	= Answer1.preferredWidth;
		if (stringWidth > 800) {
			Answer1.fontSize = 64;
			Answer1.lineSpacing = 0.75f;
			Answer1.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer2.fontSize 	= 98;
		Answer2.lineSpacing = 1.0f;
		Answer2.rectTransform.anchoredPosition = new Vector2(0, 0);
		stringWidth			= Answer2.preferredWidth;
		if (stringWidth > 800) {
			Answer2.fontSize = 64;
			Answer2.lineSpacing = 0.75f;
			Answer2.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer3.fontSize 	= 98;
		Answer3.lineSpacing = 1.0f;
		Answer3.rectTransform.anchoredPosition = new Vector2(0, 0);
		stringWidth			= Answer3.preferredWidth;
		if (stringWidth > 800) {
			Answer3.fontSize = 64;
			Answer3.lineSpacing = 0.75f;
			Answer3.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer4.fontSize 	= 98;
		Answer4.lineSpacing = 1.0f;
		Answer4.rectTransform.anchoredPosition = new Vector2(0, 0);
		stringWidth			= Answer4.preferredWidth;
		if (stringWidth > 800) {
			Answer4.fontSize = 64;
			Answer4.lineSpacing = 0.75f;
			Answer4.rectTransform.anchoredPosition = new Vector2(0, 10);
		}


		Main.comp.RewardStars.SetActive (false);

		// A fresh question clears all four saved picks, saves the correct slot, and marks this
		// question number as saved for later re-entry.
		if (isPlayerEntering == false) {
			for (int x = 0; x < 4; ++x) {
				PlayerProgress.SetLetter (x, 0);
			}
			PlayerProgress.SetQuestionHintUsed (Main.comp.GameData.correctAnswerButton1);
			PlayerProgress.SetQuestionSaveStatus (Main.comp.GameData.num, false);
		} else {
			// On re-entry only saved wrong picks (value 1) are redrawn. They also count as a wrong
			// answer for the reward check.
			for (int x = 0; x < 4; ++x) {
				int letterRes = PlayerProgress.GetLetter (x);
				if (letterRes == 1) {
					if (x == 0) {
						OverlayWhite1.SetActive (true);
						Incorrect1.SetActive (true);
					}
					if (x == 1) {
						OverlayWhite2.SetActive (true);
						Incorrect2.SetActive (true);
					}
					if (x == 2) {
						OverlayWhite3.SetActive (true);
						Incorrect3.SetActive (true);
					}
					if (x == 3) {
						OverlayWhite4.SetActive (true);
						Incorrect4.SetActive (true);
					}
					incorrectAnswerGiven = true;
				}
			}
		}

		// A null fact switches correctAnswerGiven to taking the question off.
		gotFact = true;
		Main.comp.FactBoxText.text = Questions.comp.QuestionType2[index].fact;
		if (Questions.comp.QuestionType2[index].fact == null) {
			gotFact = false;
		}

		Celeb.comp.TrySetSprite (celebStr, CelebImage);
    }
}
