/*
 * Runs a nine-slot question screen in which three of the nine celebrity images are correct.
 * setUpQuestionImages shuffles the three correct entries into random slots and records their
 * positions in GameData.correctAnswerButton1 to 3. On re-entry it rebuilds the layout and earlier
 * picks from PlayerProgress. A press starts the button's "SelectButton" animation; Update waits
 * for it to finish, then marks the slot, counts correct finds and saves the pick.
 * correctAnswerGiven runs when Main raises subGameCorrectAnswerGivenFlag and acts only once three
 * correct slots are found; it then shows the fact box, pays rewards and updates issue progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen3 : MonoBehaviour {
	public Button	Button1;
	public Button	Button2;
	public Button	Button3;
	public Button	Button4;
	public Button	Button5;
	public Button	Button6;
	public Button	Button7;
	public Button	Button8;
	public Button	Button9;
	public Image	QuestionBlock;
	public Text		TextWhite;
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
	public GameObject OverlayWhite5;
	public GameObject Correct5;
	public GameObject Incorrect5;
	public GameObject OverlayWhite6;
	public GameObject Correct6;
	public GameObject Incorrect6;
	public GameObject OverlayWhite7;
	public GameObject Correct7;
	public GameObject Incorrect7;
	public GameObject OverlayWhite8;
	public GameObject Correct8;
	public GameObject Incorrect8;
	public GameObject OverlayWhite9;
	public GameObject Correct9;
	public GameObject Incorrect9;
	/// <summary>
	/// Index 0 to 8 of the last accepted slot. Update reads it after the press animation ends.
	/// </summary>
	public int buttonNumPressed;
	/// <summary>
	/// Number of correct slots found; reaching 3 completes the question. Correct picks in Update
	/// raise it, and so do restored correct picks in setUpQuestionImages.
	/// </summary>
	public int numCorrectAnswersFound;
	/// <summary>
	/// False when the question has no fact text, in which case correctAnswerGiven takes the
	/// question off instead.
	/// </summary>
	public bool gotFact;
	/// <summary>
	/// Set by any wrong pick, whether made live or restored, and blocks the reward.
	/// </summary>
	public bool incorrectAnswerGiven;
	public Animator animator;
	/// <summary>
	/// triggeredAnim is raised by processAnswer. doingAnim turns true once the animator is inside
	/// animName, so a pick resolves only after that state is entered and left.
	/// </summary>
	public bool triggeredAnim;
	public bool doingAnim;
	public string animName;

    /// <summary>
    /// Holds the most recently awakened instance, which other scripts reach through comp.
    /// </summary>
    private static GameScreen3 m_component = null;
    public static GameScreen3 comp {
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
		// The flag is cleared first, so each raise is handled once.
		if (Main.comp.subGameCorrectAnswerGivenFlag) {
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven ();
		}

		// Closes the fact box on a screen touch while closing is allowed. Both flags are cleared
		// so a single touch acts once.
		if ( (Main.comp.allowTakeOffFact) && (Main.comp.screenTouched) ) {
			Main.comp.allowTakeOffFact = false;
			Main.comp.screenTouched = false;
			Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
			Main.comp.TouchBox.SetActive(false);
			Sfx.instance.Play("backbutton_2");
		}

		// doingAnim becomes true once layer 0 is in the SelectButton state. The pick is resolved
		// on the first later frame in which the animator has left that state.
		if (triggeredAnim == true) {
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			if (currentBaseState.IsName(animName)) {
				doingAnim = true;
			} else if ( (doingAnim == true) && (animName == "SelectButton") ) {
				triggeredAnim = doingAnim = false;
				// A pick is correct when it matches any of the three saved correct slots.
				if ( (Main.comp.GameData.correctAnswerButton1 == buttonNumPressed) ||
					 (Main.comp.GameData.correctAnswerButton2 == buttonNumPressed) ||
					 (Main.comp.GameData.correctAnswerButton3 == buttonNumPressed) ) {
					bool allAnswersFound = false;
					numCorrectAnswersFound++;
					// Example: with two correct slots already found, this pick makes the count 3
					// and sets allAnswersFound.
					if (numCorrectAnswersFound >= 3) {
						allAnswersFound = true;
					}

					// Each correct slot shows its Correct marker. The overlay that blocks further
					// presses is added only while more correct slots remain, so the final correct
					// slot keeps its marker without an overlay.
					if (buttonNumPressed == 0) {
						Correct1.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite1.SetActive (true);
						}
					}
					if (buttonNumPressed == 1) {
						Correct2.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite2.SetActive (true);
						}
					}
					if (buttonNumPressed == 2) {
						Correct3.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite3.SetActive (true);
						}
					}
					if (buttonNumPressed == 3) {
						Correct4.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite4.SetActive (true);
						}
					}
					if (buttonNumPressed == 4) {
						Correct5.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite5.SetActive (true);
						}
					}
					if (buttonNumPressed == 5) {
						Correct6.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite6.SetActive (true);
						}
					}
					if (buttonNumPressed == 6) {
						Correct7.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite7.SetActive (true);
						}
					}
					if (buttonNumPressed == 7) {
						Correct8.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite8.SetActive (true);
						}
					}
					if (buttonNumPressed == 8) {
						Correct9.SetActive (true);
						if (allAnswersFound == false) {
							OverlayWhite9.SetActive (true);
						}
					}

					// The final correct pick clears the touch and fact-close flags and is not
					// saved as a letter. Earlier correct picks are saved as 2 so a re-entry can
					// restore them.
					if (allAnswersFound == true) {
						Main.comp.screenTouched = false;
						Main.comp.allowTakeOffFact = false;
					} else {
						PlayerProgress.SetLetter(buttonNumPressed, 2);		// 0 = letter not taken off, 1 = incorrect answer, 2 = correct answer
					}

					Sfx.instance.Play("correct_2");

				} else {
					// A wrong slot gets the overlay, which blocks further presses, and the
					// Incorrect marker.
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
					if (buttonNumPressed == 4) {
						OverlayWhite5.SetActive (true);
						Incorrect5.SetActive (true);
					}
					if (buttonNumPressed == 5) {
						OverlayWhite6.SetActive (true);
						Incorrect6.SetActive (true);
					}
					if (buttonNumPressed == 6) {
						OverlayWhite7.SetActive (true);
						Incorrect7.SetActive (true);
					}
					if (buttonNumPressed == 7) {
						OverlayWhite8.SetActive (true);
						Incorrect8.SetActive (true);
					}
					if (buttonNumPressed == 8) {
						OverlayWhite9.SetActive (true);
						Incorrect9.SetActive (true);
					}
					// The wrong pick is flagged for the reward check and saved as 1 so it can be
					// redrawn on re-entry.
					incorrectAnswerGiven = true;
					PlayerProgress.SetLetter(buttonNumPressed, 1);		// 0 = letter not taken off, 1 = incorrect answer, 2 = correct answer
					Sfx.instance.Play("InCorrect1_2");					// wrong answer
				}
			}
		}
	}

	/// <summary>
	/// Does nothing until three correct slots are found. After that it takes the same fact, reward
	/// and issue-status path as the four-choice screen.
	/// </summary>
	public void correctAnswerGiven(){
		if (numCorrectAnswersFound >= 3) {
			if (gotFact == true) {
				// open fact information
				// User has given the correct answer
				Main.comp.FactBox.SetActive (true);
				Sfx.instance.Play ("backbutton_2");

				if (PlayerProgress.HasCurrentIssueBeenCompleted () == false) {
					// Coins and stars come from the remote config keys and are paid only if no
					// wrong pick was made on this question.
					if (incorrectAnswerGiven == false) {
						Main.comp.RewardStars.SetActive (true);

						int coinValue = Supersonic.ConfigHandler.GetInt ("RewardNumOfCoins");
						PlayerProgress.UpdateCoins (coinValue);
						Main.comp.RewardNumCoins.text = "+" + coinValue;

						int starValue = Supersonic.ConfigHandler.GetInt ("RewardNumOfStars");
						PlayerProgress.UpdateStars (starValue);
						Main.comp.RewardNumStars.text = "+" + starValue;

						Sfx.instance.Play ("fanfare1_1");
					}

					// Stores num + 2 as the issue status, then resets the value kept through
					// SetQuestionHintUsed.
					PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected (), Main.comp.GameData.num + 2);
					PlayerProgress.SetQuestionHintUsed (0);

					// Advance to the next issue if this one is finished
					if (Main.comp.GameData.num == (Main.comp.GameData.numQuestionsThisGame - 1)) {
						// On the last question, the next issue is set to 0 if the selected issue
						// is below 49. The current issue is set to 21 and the completion analytics
						// event is sent.
						if (SelectIssue2.comp.getIssueSelected () < 49) {
							PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected () + 1, 0);		// advance to next issue
						}
						PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected (), 21);
						Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_ISSUE_COMPLETED);			
					}
				}
			} else {
				// User has given the correct three answers, but there are no facts at this time
				IssueQuestion.comp.takeOffQuestion ();		
			}
		} else {
			// do nothing
		}
	}

	/// <summary>
	/// Triggers the button's press animation and points Update's polling at that button's Animator.
	/// </summary>
	private void processAnswer(Button button){
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
	}

	/// <summary>
	/// An active overlay marks a slot already judged, or a correct slot found before the last one,
	/// so the press is ignored. buttonNumPressed is read only in a later Update.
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

	public void gameButton5Pressed(){
		if (OverlayWhite5.activeSelf == true) {
			return;
		}
		processAnswer (Button5);

		buttonNumPressed = 4;
	}

	public void gameButton6Pressed(){
		if (OverlayWhite6.activeSelf == true) {
			return;
		}
		processAnswer (Button6);

		buttonNumPressed = 5;
	}

	public void gameButton7Pressed(){
		if (OverlayWhite7.activeSelf == true) {
			return;
		}
		processAnswer (Button7);

		buttonNumPressed = 6;
	}

	public void gameButton8Pressed(){
		if (OverlayWhite8.activeSelf == true) {
			return;
		}
		processAnswer (Button8);

		buttonNumPressed = 7;
	}

	public void gameButton9Pressed(){
		if (OverlayWhite9.activeSelf == true) {
			return;
		}
		processAnswer (Button9);

		buttonNumPressed = 8;
	}

	public void turnOffGameScreen3(){
	}

	/// <summary>
	/// Expects GameData.num and numInTypeList to already identify the question to show.
	/// </summary>
	public void setUpQuestionImages(){
		bool isPlayerEntering = false;
		// Re-entry means the saved question number equals this one and the issue is not completed.
		// The saved layout and picks are then restored.
		if ( (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus ()) && (PlayerProgress.HasCurrentIssueBeenCompleted() == false) ) {
			isPlayerEntering = true;
		}

		incorrectAnswerGiven = false;
		Button button = null;
		string[] celebs = new string[9];
		string[] rightCelebs = new string[3];
		string tempStr;

		int index = Main.comp.GameData.numInTypeList;
		TextWhite.text = Questions.comp.QuestionType3[index].question;

		celebs[0] = Questions.comp.QuestionType3[index].celeb1;
		celebs[1] = Questions.comp.QuestionType3[index].celeb2;
		celebs[2] = Questions.comp.QuestionType3[index].celeb3;
		celebs[3] = Questions.comp.QuestionType3[index].celeb4;
		celebs[4] = Questions.comp.QuestionType3[index].celeb5;
		celebs[5] = Questions.comp.QuestionType3[index].celeb6;
		celebs[6] = Questions.comp.QuestionType3[index].celeb7;
		celebs[7] = Questions.comp.QuestionType3[index].celeb8;
		celebs[8] = Questions.comp.QuestionType3[index].celeb9;

		// celeb1 to celeb3 are the correct entries. Their names are kept before shuffling so their
		// new slots can be found by name.
		for (int x = 0; x < 3; ++x) {
			rightCelebs[x] = celebs[x];
		}

		// Each of slots 0 to 2 swaps with a random slot 0 to 8. Each draw is saved with
		// SetSlotSave, or on re-entry read back with GetSlotSave so the same layout is rebuilt.
		// Example: draws 5, 0, 7 turn c1..c9 into c2,c6,c8,c4,c5,c1,c7,c3,c9.
		for (int x = 0; x < 3; ++x) {
			int num = Random.Range (0, 9);
			if (isPlayerEntering == true) {
				num = PlayerProgress.GetSlotSave (x);
			} else {
				PlayerProgress.SetSlotSave (x, num);
			}

			tempStr = celebs [num];
			celebs [num] = celebs [x];
			celebs [x] = tempStr;
		}


		// Finds each correct name in the shuffled array. With the example above,
		// correctAnswerButton1 to 3 become 5, 0 and 7. If a name appears in more than one slot,
		// the last match is kept.
		for (int x = 0; x < 9; ++x) {
			if (rightCelebs [0] == celebs [x]) {
				Main.comp.GameData.correctAnswerButton1 = x;
			}
			if (rightCelebs [1] == celebs [x]) {
				Main.comp.GameData.correctAnswerButton2 = x;
			}
			if (rightCelebs [2] == celebs [x]) {
				Main.comp.GameData.correctAnswerButton3 = x;
			}
		}


		// A null fact switches correctAnswerGiven to taking the question off.
		gotFact = true;
		Main.comp.FactBoxText.text = Questions.comp.QuestionType3[index].fact;
		if (Questions.comp.QuestionType3[index].fact == null) {
			gotFact = false;
		}

		// The reward display from a previous question is hidden before play starts.
		Main.comp.RewardStars.SetActive (false);

		// A fresh question clears all nine saved picks and marks this question number as saved for
		// later re-entry.
		if (isPlayerEntering == false) {
			for (int x = 0; x < 9; ++x) {
				PlayerProgress.SetLetter (x, 0);
			}
			PlayerProgress.SetQuestionSaveStatus (Main.comp.GameData.num, false);
		}
		// On re-entry, saved wrong picks (1) get the overlay and Incorrect marker and set
		// incorrectAnswerGiven. Saved correct picks (2) get the overlay and Correct marker and are
		// added to numCorrectAnswersFound.
		for (int x = 0; x < 9; ++x) {
			if (isPlayerEntering == true) {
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
					if (x == 4) {
						OverlayWhite5.SetActive (true);
						Incorrect5.SetActive (true);
					}
					if (x == 5) {
						OverlayWhite6.SetActive (true);
						Incorrect6.SetActive (true);
					}
					if (x == 6) {
						OverlayWhite7.SetActive (true);
						Incorrect7.SetActive (true);
					}
					if (x == 7) {
						OverlayWhite8.SetActive (true);
						Incorrect8.SetActive (true);
					}
					if (x == 8) {
						OverlayWhite9.SetActive (true);
						Incorrect9.SetActive (true);
					}
					incorrectAnswerGiven = true;
				} else if (letterRes == 2) {
					if (x == 0) {
						OverlayWhite1.SetActive (true);
						Correct1.SetActive (true);
					}
					if (x == 1) {
						OverlayWhite2.SetActive (true);
						Correct2.SetActive (true);
					}
					if (x == 2) {
						OverlayWhite3.SetActive (true);
						Correct3.SetActive (true);
					}
					if (x == 3) {
						OverlayWhite4.SetActive (true);
						Correct4.SetActive (true);
					}
					if (x == 4) {
						OverlayWhite5.SetActive (true);
						Correct5.SetActive (true);
					}
					if (x == 5) {
						OverlayWhite6.SetActive (true);
						Correct6.SetActive (true);
					}
					if (x == 6) {
						OverlayWhite7.SetActive (true);
						Correct7.SetActive (true);
					}
					if (x == 7) {
						OverlayWhite8.SetActive (true);
						Correct8.SetActive (true);
					}
					if (x == 8) {
						OverlayWhite9.SetActive (true);
						Correct9.SetActive (true);
					}
					numCorrectAnswersFound++;
				}
			}
			// Every slot, fresh or restored, gets its celebrity sprite on the matching button, in
			// the shuffled order.
			if (x == 0) { button = Button1; }
			if (x == 1) { button = Button2; }
			if (x == 2) { button = Button3; }
			if (x == 3) { button = Button4; }
			if (x == 4) { button = Button5; }
			if (x == 5) { button = Button6; }
			if (x == 6) { button = Button7; }
			if (x == 7) { button = Button8; }
			if (x == 8) { button = Button9; }
			Celeb.comp.TrySetSprite (celebs [x], button);
		}
    }
}
