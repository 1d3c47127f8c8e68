using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game type 7, the anagram: the player spells the pictured celebrity's name with the letter
/// buttons under Main.LetterButtons (up to 24, the name's letters and fillers, shuffled). A letter
/// hint costs coins and places right letters, a clue hint costs stars and shows the next nugget.
/// </summary>
public class GameScreen7 : MonoBehaviour {
	public Button	CelebImage;
	public Button[]	AnswerSlots;
	public GameObject LetterHint;
	public GameObject NuggetHint;
	public GameObject Correct;
	public GameObject Incorrect;
	public int		AnagramSolvedStatus;		// 0 = not solved, 1 = solved
	public int		doingHint;
	public int		performLetterHintCount;
	public int		doingNuggetHint;
	public int		numNuggetsShowing;
	public Animator animator;
	public bool triggeredAnim;
	public bool doingAnim;
	public string animName;
	public bool gotFact;
	public bool incorrectAnswerGiven;

	private string		answer;
	private string[]	clues = new string[3];
	private Button[]	letterButtons;
	private char[]		letters;
	private int[]		buttonSlot;		// 0 = in the tray, slot+1 = put there by the player, -(slot+1) = put there by a hint
	private int[]		slotButton;		// the letter button in each slot, -1 = empty

    private static GameScreen7 m_component = null;
    public static GameScreen7 comp {
        get { return m_component; }
    }
    void Awake() {
        m_component = this;
    }

	// Update is called once per frame
	void Update () {
		if (Main.comp.subGameCorrectAnswerGivenFlag) {
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven ();
		}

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
			} else if ( (doingAnim == true) && ( (animName == "QuickSelect") || (animName == "QuickSelectReverseY") ) ) {
				triggeredAnim = doingAnim = false;
				// Both hint buttons share this one poll, so a hint started while the other ran is settled here too
				if (doingHint == 1) {
					performLetterHint();
				}
				if (doingNuggetHint == 1) {
					performNuggetHint();
				}
			}
		}
	}

	public void correctAnswerGiven(){
		if (gotFact == true) {
			Main.comp.FactBox.SetActive(true);
			Sfx.instance.Play("backbutton_2");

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

				PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected(), Main.comp.GameData.num + 2);
				PlayerProgress.SetQuestionHintUsed (0);

				// Advance to the next issue if this one is finished
				if (Main.comp.GameData.num == (Main.comp.GameData.numQuestionsThisGame - 1)) {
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
	/// The number of letters one letter hint places: two for a long name.
	/// </summary>
	public int GetNumberOfHints(){
		if (answer.Replace(" ", "").Length > 12) {
			return 2;
		}
		return 1;
	}

	public void letterButtonPressed(int num){
		if ( (AnagramSolvedStatus != 0) || (buttonSlot[num] != 0) ) {
			return;
		}
		for (int k = 0; k < answer.Length; ++k) {
			if ( (answer[k] != ' ') && (slotButton[k] < 0) ) {
				putLetter(num, k, false);
				Sfx.instance.Play("select");
				checkAnswer();
				saveLetters();
				return;
			}
		}
	}

	public void answerSlotPressed(int slot){
		// Letters placed by a hint stay where they are
		if ( (AnagramSolvedStatus != 0) || (slotButton[slot] < 0) || (buttonSlot[slotButton[slot]] < 0) ) {
			return;
		}
		takeLetterBack(slotButton[slot]);
		Sfx.instance.Play("backbutton_2");
		saveLetters();
	}

	private void putLetter(int num, int slot, bool byHint){
		buttonSlot[num] = byHint ? -(slot + 1) : (slot + 1);
		slotButton[slot] = num;
		AnswerSlots[slot].GetComponentInChildren<Text>().text = "" + letters[num];
		AnswerSlots[slot].interactable = !byHint;
		letterButtons[num].gameObject.SetActive(false);
	}

	private int slotOf(int num){
		return (buttonSlot[num] < 0) ? (-buttonSlot[num] - 1) : (buttonSlot[num] - 1);
	}

	private void takeLetterBack(int num){
		int slot = slotOf(num);
		buttonSlot[num] = 0;
		slotButton[slot] = -1;
		AnswerSlots[slot].GetComponentInChildren<Text>().text = "";
		AnswerSlots[slot].interactable = true;
		letterButtons[num].gameObject.SetActive(true);
		Incorrect.SetActive(false);
	}

	/// <summary>
	/// When every slot is filled, a right name solves the question (the Correct mark's animation
	/// then raises subGameCorrectAnswerGivenFlag) and a wrong one marks the try as wrong.
	/// </summary>
	private void checkAnswer(){
		string spelled = "";
		for (int k = 0; k < answer.Length; ++k) {
			if (answer[k] == ' ') {
				spelled += " ";
			} else if (slotButton[k] < 0) {
				return;
			} else {
				spelled += letters[slotButton[k]];
			}
		}

		if (spelled == answer) {
			AnagramSolvedStatus = 1;
			Correct.SetActive(true);
			PlayerProgress.UpdateCelebsIdentified();
			Main.comp.screenTouched = false;
			Main.comp.allowTakeOffFact = false;
			Sfx.instance.Play("correct_2");
		} else {
			Incorrect.SetActive(true);
			incorrectAnswerGiven = true;
			Sfx.instance.Play("InCorrect1_2");
		}
	}

	/// <summary>
	/// Places the right letter in the first slot that does not hold one, taking it from the tray or
	/// from a slot where it is wrong. Returns false when there is nothing to place.
	/// </summary>
	private bool placeHintLetter(){
		for (int k = 0; k < answer.Length; ++k) {
			if ( (answer[k] == ' ') || ( (slotButton[k] >= 0) && (letters[slotButton[k]] == answer[k]) ) ) {
				continue;
			}
			int found = -1;
			for (int i = 0; (i < letters.Length) && (found < 0); ++i) {
				if ( (letters[i] == answer[k]) && (buttonSlot[i] == 0) ) {
					found = i;
				}
			}
			for (int i = 0; (i < letters.Length) && (found < 0); ++i) {
				if ( (letters[i] == answer[k]) && (buttonSlot[i] > 0) && (answer[buttonSlot[i] - 1] != answer[k]) ) {
					found = i;
				}
			}
			if (found < 0) {
				return false;
			}
			if (slotButton[k] >= 0) {
				takeLetterBack(slotButton[k]);
			}
			if (buttonSlot[found] != 0) {
				takeLetterBack(found);
			}
			putLetter(found, k, true);
			return true;
		}
		return false;
	}

	private void performLetterHint(){
		int numCoinsNeeded = Supersonic.ConfigHandler.GetInt("NumCoinsNeededForAHintLetter");
		if (AnagramSolvedStatus != 0) {
		} else if (PlayerProgress.GetNumCoins() >= numCoinsNeeded) {
			PlayerProgress.UpdateCoins(-numCoinsNeeded);
			PlayerProgress.UpdateNumCoinsUsed(numCoinsNeeded);
			while ( (performLetterHintCount > 0) && (placeHintLetter() == true) ) {
				performLetterHintCount--;
			}
			Sfx.instance.Play("questprogress");
			checkAnswer();
			saveLetters();
		} else {
			Popup.comp.bringonPopup(Popup.popuplist.POPUP_MORE_COINS);
		}
		performLetterHintCount = 0;
		doingHint = 0;
	}

	private void performNuggetHint(){
		int numStarsNeeded = Supersonic.ConfigHandler.GetInt("NumStarsNeededForAHintClue");
		if ( (AnagramSolvedStatus != 0) || (numNuggetsShowing >= 3) ) {
		} else if (PlayerProgress.GetNumStars() >= numStarsNeeded) {
			PlayerProgress.UpdateStars(-numStarsNeeded);
			PlayerProgress.UpdateNumStarsUsed(numStarsNeeded);
			numNuggetsShowing++;
			showNuggets();
			Sfx.instance.Play("questprogress");
			saveLetters();
		} else {
			Popup.comp.bringonPopup(Popup.popuplist.POPUP_MORE_STARS);
		}
		doingNuggetHint = 0;
	}

	private void showNuggets(){
		GameObject[] nuggets = { Main.comp.Nugget1, Main.comp.Nugget2, Main.comp.Nugget3 };
		for (int k = 0; k < 3; ++k) {
			nuggets[k].SetActive(k < numNuggetsShowing);
			if (k < numNuggetsShowing) {
				nuggets[k].GetComponentInChildren<Text>().text = clues[k];
			}
		}
		Main.comp.NuggetHintObject.SetActive(numNuggetsShowing < 3);
	}

	/// <summary>
	/// Saves the slot of every letter button, the clues shown (plus 4 once a wrong name was given)
	/// and, through AllLetters, makes the next save write all letters and slots.
	/// </summary>
	private void saveLetters(){
		for (int i = 0; i < letters.Length; ++i) {
			PlayerProgress.SetSlotSave(i, buttonSlot[i]);
		}
		PlayerProgress.SetQuestionHintUsed(numNuggetsShowing + (incorrectAnswerGiven ? 4 : 0));
		PlayerProgress.SetQuestionSaveStatus(Main.comp.GameData.num, true);
	}

	public void setUpQuestionImage(){
		bool isPlayerEntering = false;
		if ( (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus ()) && (PlayerProgress.HasCurrentIssueBeenCompleted() == false) ) {
			isPlayerEntering = true;
		}

		incorrectAnswerGiven = false;
		doingHint = doingNuggetHint = performLetterHintCount = numNuggetsShowing = 0;
		triggeredAnim = doingAnim = false;
		Correct.SetActive(false);
		Incorrect.SetActive(false);

		int index = Main.comp.GameData.numInTypeList;
		string celebStr = Questions.comp.QuestionType7[index].celeb;
		answer = Questions.comp.QuestionType7[index].answer.ToUpper();
		clues[0] = Questions.comp.QuestionType7[index].clue1;
		clues[1] = Questions.comp.QuestionType7[index].clue2;
		clues[2] = Questions.comp.QuestionType7[index].clue3;

		int numButtons = Main.comp.LetterButtons.transform.childCount;
		if (numButtons > 24) {
			numButtons = 24;
		}
		letterButtons = new Button[numButtons];
		letters = new char[numButtons];
		buttonSlot = new int[numButtons];
		slotButton = new int[answer.Length];

		if (isPlayerEntering == false) {
			// The name's letters, then random fillers, shuffled
			string nameLetters = answer.Replace(" ", "");
			for (int i = 0; i < numButtons; ++i) {
				letters[i] = (i < nameLetters.Length) ? nameLetters[i] : (char)('A' + Random.Range(0, 26));
			}
			for (int i = numButtons - 1; i > 0; --i) {
				int j = Random.Range(0, i + 1);
				char c = letters[i];
				letters[i] = letters[j];
				letters[j] = c;
			}
			for (int i = 0; i < numButtons; ++i) {
				PlayerProgress.SetLetter(i, letters[i]);
			}
		} else {
			for (int i = 0; i < numButtons; ++i) {
				letters[i] = (char)PlayerProgress.GetLetter(i);
				buttonSlot[i] = PlayerProgress.GetSlotSave(i);
			}
			numNuggetsShowing = PlayerProgress.GetQuestionHintUsed() % 4;
			incorrectAnswerGiven = (PlayerProgress.GetQuestionHintUsed() >= 4);
		}

		// One slot for each letter of the name; spaces and unused slots are hidden
		for (int k = 0; k < AnswerSlots.Length; ++k) {
			AnswerSlots[k].gameObject.SetActive( (k < answer.Length) && (answer[k] != ' ') );
			if (AnswerSlots[k].gameObject.activeSelf == true) {
				AnswerSlots[k].GetComponentInChildren<Text>().text = "";
				AnswerSlots[k].interactable = true;
			}
		}
		for (int k = 0; k < answer.Length; ++k) {
			slotButton[k] = -1;
		}
		for (int i = 0; i < numButtons; ++i) {
			letterButtons[i] = Main.comp.LetterButtons.transform.GetChild(i).GetComponent<Button>();
			letterButtons[i].gameObject.SetActive(true);
			letterButtons[i].GetComponentInChildren<Text>().text = "" + letters[i];
			if (buttonSlot[i] != 0) {
				putLetter(i, slotOf(i), buttonSlot[i] < 0);
			}
		}

		Main.comp.RewardStars.SetActive (false);
		showNuggets();
		// A resumed row that was full shows its mark again (and a right one is solved)
		if (isPlayerEntering == true) {
			checkAnswer();
		}
		saveLetters();

		gotFact = true;
		Main.comp.FactBoxText.text = Questions.comp.QuestionType7[index].fact;
		if (Questions.comp.QuestionType7[index].fact == null) {
			gotFact = false;
		}

		Celeb.comp.TrySetSprite (celebStr, CelebImage);
	}
}
