/*
 * Shows one type 6 question and runs it to its end: setUpQuestionImage fills the question, fact
 * and celebrity picture, puts the four answers on the buttons with the right one in a chosen slot,
 * and restores saved wrong marks when the player comes back to a saved question. A button press
 * only starts its animation. Update polls that animator and judges the answer once the animation
 * has played. Main's shared flags carry the rest: a raised correct-answer flag makes Update run
 * correctAnswerGiven, which pays rewards and records progress, and a touch while the fact may
 * close takes the fact box off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game type 6: a picture with a question and four text answers. IssueQuestion resets none of its
/// marks and Celeb.endOfTakeOffAnim does not switch it off, so both are done here.
/// </summary>
public class GameScreen6 : MonoBehaviour {
	public Button	Button1;
	public Button	Button2;
	public Button	Button3;
	public Button	Button4;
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
	/// Index 0 to 3 of the last answer pressed, set by processAnswer and compared with
	/// GameData.correctAnswerButton1 once its animation ends.
	/// </summary>
	public int		buttonNumPressed;
	public Animator animator;
	/// <summary>
	/// Raised when an animation starts and then watched by Update: doingAnim becomes true once the
	/// animator reaches the named state, and the result is applied on the first frame after it has
	/// left that state, so a press is judged only after its animation has played.
	/// </summary>
	public bool triggeredAnim;
	public bool doingAnim;
	public string animName;
	/// <summary>
	/// False when the question's fact is null; a right answer then takes the question off at once
	/// instead of showing the fact box.
	/// </summary>
	public bool gotFact;
	/// <summary>
	/// Set by any wrong press on this question, or restored from a saved wrong mark; it withholds
	/// the coin and star reward.
	/// </summary>
	public bool incorrectAnswerGiven;

    /// <summary>
    /// Set by Awake, so comp returns the most recently awakened instance and is null before any
    /// instance has awoken.
    /// </summary>
    private static GameScreen6 m_component = null;
    public static GameScreen6 comp {
        get { return m_component; }
    }
    void Awake() {
        m_component = this;
    }

	// Update is called once per frame
	void Update () {
		// The flag is cleared before the call, so correctAnswerGiven runs once each time the flag
		// is raised.
		if (Main.comp.subGameCorrectAnswerGivenFlag) {
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven ();
		}

		// Both flags are cleared together so that one touch takes the fact box off only once; a
		// correct answer also clears them, so a touch made during its animation does not count.
		if ( (Main.comp.allowTakeOffFact) && (Main.comp.screenTouched) ) {
			Main.comp.allowTakeOffFact = false;
			Main.comp.screenTouched = false;
			Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
			Main.comp.TouchBox.SetActive(false);
			Sfx.instance.Play("backbutton_2");
		}

		if (triggeredAnim == true) {
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			if (currentBaseState.IsName(animName)) {
				doingAnim = true;
			} else if ( (doingAnim == true) && (animName == "TakeOffGameScreen6") ) {
				// The screen is off: do what Celeb.endOfTakeOffAnim does for the other screens
				triggeredAnim = doingAnim = false;
				Main.comp.GameScreen6.SetActive(false);
				Main.comp.nextQuestionFlag = true;
				if (Main.comp.backToIssueSelectFlag == 3) {
					Main.comp.BackToSelectIssue();
				}
			} else if ( (doingAnim == true) && (animName == "SelectButton") ) {
				triggeredAnim = doingAnim = false;
				// correctAnswerButton1 is the slot the right answer was moved to. For example,
				// with slot 2 only the third button matches, and that press shows Correct3.
				if (Main.comp.GameData.correctAnswerButton1 == buttonNumPressed) {
					getCorrect(buttonNumPressed).SetActive(true);
					PlayerProgress.UpdateMoviesIdentified();

					Main.comp.screenTouched = false;
					Main.comp.allowTakeOffFact = false;
					Sfx.instance.Play("correct_2");
				} else {
					getOverlay(buttonNumPressed).SetActive(true);
					getIncorrect(buttonNumPressed).SetActive(true);

					incorrectAnswerGiven = true;
					// Saving a mark for each button lets setUpQuestionImage show the same wrong
					// marks when the question is resumed.
					PlayerProgress.SetLetter (buttonNumPressed, 1); // 0 = not pressed, 1 = incorrect answer
					Sfx.instance.Play ("InCorrect1_2");
				}
			}
		}
	}

	public void correctAnswerGiven(){
		if (gotFact == true) {
			Main.comp.FactBox.SetActive(true);
			Sfx.instance.Play("backbutton_2");

			// In an issue that is already completed, a replayed question gives no reward and
			// writes no progress.
			if (PlayerProgress.HasCurrentIssueBeenCompleted () == false) {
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

				// Records progress as num + 2, so answering question 0 stores 2. The saved answer
				// slot is then cleared so that it is not reused.
				PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected(), Main.comp.GameData.num + 2);
				PlayerProgress.SetQuestionHintUsed (0);

				// Advance to the next issue if this one is finished
				if (Main.comp.GameData.num == (Main.comp.GameData.numQuestionsThisGame - 1)) {
					// For issue 49 and above, no next issue is written.
					if (SelectIssue2.comp.getIssueSelected () < 49) {
						PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected () + 1, 0);		// advance to next issue
					}
					// The finished issue's status then becomes 21. In a ten-question game this
					// happens when num is 9.
					PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected(), 21);
					Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_ISSUE_COMPLETED);
				}
			}

		} else {
			// User has given the correct answer, but there are no facts at this time
			IssueQuestion.comp.takeOffQuestion();
		}
	}

	private GameObject getOverlay(int num){
		// num must be 0 to 3; any other value throws IndexOutOfRangeException, and the same holds
		// for getCorrect and getIncorrect.
		GameObject[] objs = { OverlayWhite1, OverlayWhite2, OverlayWhite3, OverlayWhite4 };
		return objs[num];
	}

	private GameObject getCorrect(int num){
		GameObject[] objs = { Correct1, Correct2, Correct3, Correct4 };
		return objs[num];
	}

	private GameObject getIncorrect(int num){
		GameObject[] objs = { Incorrect1, Incorrect2, Incorrect3, Incorrect4 };
		return objs[num];
	}

	private void processAnswer(Button button, int num){
		// A button already marked wrong shows its overlay, so pressing it again does nothing.
		if (getOverlay(num).activeSelf == true) {
			return;
		}
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
		buttonNumPressed = num;
	}

	public void gameButton1Pressed(){
		processAnswer (Button1, 0);
	}

	public void gameButton2Pressed(){
		processAnswer (Button2, 1);
	}

	public void gameButton3Pressed(){
		processAnswer (Button3, 2);
	}

	public void gameButton4Pressed(){
		processAnswer (Button4, 3);
	}

	public void setUpQuestionImage(){
		bool isPlayerEntering = false;
		// The question resumes when the saved question number is this one and the issue is not yet
		// complete; otherwise it starts fresh.
		if ( (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus ()) && (PlayerProgress.HasCurrentIssueBeenCompleted() == false) ) {
			isPlayerEntering = true;
		}

		incorrectAnswerGiven = false;
		// The poll state and all twelve marks must be reset, because the screen keeps them from
		// the previous question.
		triggeredAnim = doingAnim = false;
		for (int x = 0; x < 4; ++x) {
			getOverlay(x).SetActive(false);
			getCorrect(x).SetActive(false);
			getIncorrect(x).SetActive(false);
		}

		int index = Main.comp.GameData.numInTypeList;
		string celebStr = Questions.comp.QuestionType6[index].celeb;
		TextWhite.text = Questions.comp.QuestionType6[index].question;

		string[] answerStrings = new string[4];
		answerStrings[0] = Questions.comp.QuestionType6[index].answer1;
		answerStrings[1] = Questions.comp.QuestionType6[index].answer2;
		answerStrings[2] = Questions.comp.QuestionType6[index].answer3;
		answerStrings[3] = Questions.comp.QuestionType6[index].answer4;

		// answer1 is the right one: it is swapped into a random slot, or the saved slot on resume
		Main.comp.GameData.correctAnswerButton1 = Random.Range (0, 4);
		if (isPlayerEntering == true) {
			Main.comp.GameData.correctAnswerButton1 = PlayerProgress.GetQuestionHintUsed ();
		}

		// With answers A, B, C, D and slot 2, the swap gives C, B, A, D, so the right answer A
		// sits on the third button. Because only slot 0 and the chosen slot trade places, the
		// saved slot alone rebuilds the whole layout.
		string tempStr = answerStrings [Main.comp.GameData.correctAnswerButton1];
		answerStrings [Main.comp.GameData.correctAnswerButton1] = answerStrings [0];
		answerStrings [0] = tempStr;

		Text[] answerTexts = { Answer1, Answer2, Answer3, Answer4 };
		for (int x = 0; x < 4; ++x) {
			answerTexts[x].text = answerStrings[x];
			answerTexts[x].fontSize = 98;
			answerTexts[x].lineSpacing = 1.0f;
			answerTexts[x].rectTransform.anchoredPosition = new Vector2(0, 0);
			// Each answer is first measured at size 98. One wider than 800 is redrawn at size 64
			// with tighter lines and moved up 10.
			if (answerTexts[x].preferredWidth > 800) {
				answerTexts[x].fontSize = 64;
				answerTexts[x].lineSpacing = 0.75f;
				answerTexts[x].rectTransform.anchoredPosition = new Vector2(0, 10);
			}
		}

		Main.comp.RewardStars.SetActive (false);

		if (isPlayerEntering == false) {
			for (int x = 0; x < 4; ++x) {
				PlayerProgress.SetLetter (x, 0);
			}
			// A fresh question clears the four wrong marks and saves the right answer's slot,
			// which the resume branch reads back through GetQuestionHintUsed.
			PlayerProgress.SetQuestionHintUsed (Main.comp.GameData.correctAnswerButton1);
			PlayerProgress.SetQuestionSaveStatus (Main.comp.GameData.num, false);
		} else {
			for (int x = 0; x < 4; ++x) {
				if (PlayerProgress.GetLetter (x) == 1) {
					getOverlay(x).SetActive (true);
					getIncorrect(x).SetActive (true);
					incorrectAnswerGiven = true;
				}
			}
		}

		gotFact = true;
		Main.comp.FactBoxText.text = Questions.comp.QuestionType6[index].fact;
		// With a null fact, gotFact is false, so correctAnswerGiven skips the fact box, the reward
		// and the progress writes.
		if (Questions.comp.QuestionType6[index].fact == null) {
			gotFact = false;
		}

		// The celebrity picture is set last, after all text and marks are in place.
		Celeb.comp.TrySetSprite (celebStr, CelebImage);
	}
}
