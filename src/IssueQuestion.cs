/*
 * Prepares and dismisses the on-screen question for the current round. setUpQuestion reads the
 * question index from Main's game data, looks up its game type in the question bank, resets Main's
 * shared flags, activates the matching game screen with its answer overlays and markers hidden,
 * then lets that screen fill itself in. takeOffQuestion later plays the exit animation for
 * whichever type setUpQuestion last stored, so the two must be called in that order.
 */
using UnityEngine;

public class IssueQuestion : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recent instance; comp returns null before any Awake has run.
	/// </summary>
	private static IssueQuestion m_component = null;
	public static IssueQuestion comp {
		get { return m_component; }
	}
	void Awake () {
		m_component = this;
	}
	
	void Start () {

	}
	
	void Update () {

	}

	/// <summary>
	/// Must run after Main.comp.GameData.num points at the round to show; most cases hide the
	/// overlay, correct and incorrect markers for every answer slot before the screen's own setup,
	/// so markers from an earlier round don't show.
	/// </summary>
	public void setUpQuestion(){

		// Two-step lookup: num picks a slot in questionList, whose value indexes AllQuestionList;
		// e.g. num 2 with questionList[2] = 17 takes gameType and numInTypeList from entry 17.
		// Either index out of range throws.
		int currentQuestion = Main.comp.GameData.questionList[Main.comp.GameData.num];
		Main.comp.currentGameType = Questions.comp.AllQuestionList[currentQuestion].gameType;
		Main.comp.GameData.numInTypeList = Questions.comp.AllQuestionList[currentQuestion].numInTypeList;

		// Clear the fact and touch boxes and the answer flags so the new round starts with no
		// answer recorded and the fact cannot be taken off yet.
		Main.comp.FactBox.SetActive(false);
		Main.comp.TouchBox.SetActive(false);
		Main.comp.allowTakeOffFact = false;
		Main.comp.subGameCorrectAnswerGivenFlag = false;

		// No default case: an unlisted type activates no screen, though the sound below still
		// plays.
		switch (Main.comp.currentGameType){
			
		case Main.GameType.Game_Type_1:
			Main.comp.GameScreen1.SetActive(true);
			GameScreen1.comp.OverlayWhite1.SetActive(false);
			GameScreen1.comp.Correct1.SetActive(false);
			GameScreen1.comp.Incorrect1.SetActive(false);
			GameScreen1.comp.OverlayWhite2.SetActive(false);
			GameScreen1.comp.Correct2.SetActive(false);
			GameScreen1.comp.Incorrect2.SetActive(false);
			GameScreen1.comp.OverlayWhite3.SetActive(false);
			GameScreen1.comp.Correct3.SetActive(false);
			GameScreen1.comp.Incorrect3.SetActive(false);
			GameScreen1.comp.OverlayWhite4.SetActive(false);
			GameScreen1.comp.Correct4.SetActive(false);
			GameScreen1.comp.Incorrect4.SetActive(false);
			// Type 1 has four answer slots; after resetting them the screen builds its answer
			// buttons.
			GameScreen1.comp.setUpCelebButtons();
			print("BringOnGameScreen1");
			break;
			
		case Main.GameType.Game_Type_2:
			Main.comp.GameScreen2.SetActive(true);
			GameScreen2.comp.OverlayWhite1.SetActive(false);
			GameScreen2.comp.Correct1.SetActive(false);
			GameScreen2.comp.Incorrect1.SetActive(false);
			GameScreen2.comp.OverlayWhite2.SetActive(false);
			GameScreen2.comp.Correct2.SetActive(false);
			GameScreen2.comp.Incorrect2.SetActive(false);
			GameScreen2.comp.OverlayWhite3.SetActive(false);
			GameScreen2.comp.Correct3.SetActive(false);
			GameScreen2.comp.Incorrect3.SetActive(false);
			GameScreen2.comp.OverlayWhite4.SetActive(false);
			GameScreen2.comp.Correct4.SetActive(false);
			GameScreen2.comp.Incorrect4.SetActive(false);

			GameScreen2.comp.setUpQuestionImage();
			print("BringOnGameScreen2");
			break;
			
		case Main.GameType.Game_Type_3:
			Main.comp.GameScreen3.SetActive(true);
			GameScreen3.comp.OverlayWhite1.SetActive(false);
			GameScreen3.comp.Correct1.SetActive(false);
			GameScreen3.comp.Incorrect1.SetActive(false);
			GameScreen3.comp.OverlayWhite2.SetActive(false);
			GameScreen3.comp.Correct2.SetActive(false);
			GameScreen3.comp.Incorrect2.SetActive(false);
			GameScreen3.comp.OverlayWhite3.SetActive(false);
			GameScreen3.comp.Correct3.SetActive(false);
			GameScreen3.comp.Incorrect3.SetActive(false);
			GameScreen3.comp.OverlayWhite4.SetActive(false);
			GameScreen3.comp.Correct4.SetActive(false);
			GameScreen3.comp.Incorrect4.SetActive(false);
			GameScreen3.comp.OverlayWhite5.SetActive(false);
			GameScreen3.comp.Correct5.SetActive(false);
			GameScreen3.comp.Incorrect5.SetActive(false);
			GameScreen3.comp.OverlayWhite6.SetActive(false);
			GameScreen3.comp.Correct6.SetActive(false);
			GameScreen3.comp.Incorrect6.SetActive(false);
			GameScreen3.comp.OverlayWhite7.SetActive(false);
			GameScreen3.comp.Correct7.SetActive(false);
			GameScreen3.comp.Incorrect7.SetActive(false);
			GameScreen3.comp.OverlayWhite8.SetActive(false);
			GameScreen3.comp.Correct8.SetActive(false);
			GameScreen3.comp.Incorrect8.SetActive(false);
			GameScreen3.comp.OverlayWhite9.SetActive(false);
			GameScreen3.comp.Correct9.SetActive(false);
			GameScreen3.comp.Incorrect9.SetActive(false);
			
			// Type 3 has nine slots and counts found answers, so the counter is zeroed each round
			// before its images are set up.
			GameScreen3.comp.numCorrectAnswersFound = 0;
			GameScreen3.comp.setUpQuestionImages();
			print("BringOnGameScreen3");
			break;
			
		case Main.GameType.Game_Type_4:
			Main.comp.GameScreen4.SetActive(true);
			GameScreen4.comp.OverlayWhite1.SetActive(false);
			GameScreen4.comp.Correct1.SetActive(false);
			GameScreen4.comp.Incorrect1.SetActive(false);
			GameScreen4.comp.OverlayWhite2.SetActive(false);
			GameScreen4.comp.Correct2.SetActive(false);
			GameScreen4.comp.Incorrect2.SetActive(false);
			GameScreen4.comp.OverlayWhite3.SetActive(false);
			GameScreen4.comp.Correct3.SetActive(false);
			GameScreen4.comp.Incorrect3.SetActive(false);
			GameScreen4.comp.OverlayWhite4.SetActive(false);
			GameScreen4.comp.Correct4.SetActive(false);
			GameScreen4.comp.Incorrect4.SetActive(false);
			GameScreen4.comp.setUpQuestionImages();
			print("BringOnGameScreen4");
			break;
			
		case Main.GameType.Game_Type_5:
			Main.comp.GameScreen5.SetActive(true);
			GameScreen5.comp.OverlayWhite1.SetActive(false);
			GameScreen5.comp.Correct1.SetActive(false);
			GameScreen5.comp.Incorrect1.SetActive(false);
			GameScreen5.comp.OverlayWhite2.SetActive(false);
			GameScreen5.comp.Correct2.SetActive(false);
			GameScreen5.comp.Incorrect2.SetActive(false);
			GameScreen5.comp.OverlayWhite3.SetActive(false);
			GameScreen5.comp.Correct3.SetActive(false);
			GameScreen5.comp.Incorrect3.SetActive(false);
			GameScreen5.comp.OverlayWhite4.SetActive(false);
			GameScreen5.comp.Correct4.SetActive(false);
			GameScreen5.comp.Incorrect4.SetActive(false);
			GameScreen5.comp.OverlayWhite5.SetActive(false);
			GameScreen5.comp.Correct5.SetActive(false);
			GameScreen5.comp.Incorrect5.SetActive(false);
			GameScreen5.comp.OverlayWhite6.SetActive(false);
			GameScreen5.comp.Correct6.SetActive(false);
			GameScreen5.comp.Incorrect6.SetActive(false);
			// Type 5 has six slots and needs both its images and its answer buttons set up, images
			// first.
			GameScreen5.comp.setUpQuestionImages();
			GameScreen5.comp.setUpCelebButtons();
			print("BringOnGameScreen5");
			break;
			
		case Main.GameType.Game_Type_6:

			// Type 6 is moved back to the origin before activation and brought on by its own
			// animator trigger instead of the overlay resets used by types 1 to 5.
			Main.comp.GameScreen6.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
			Main.comp.GameScreen6.SetActive(true);

			GameScreen6.comp.setUpQuestionImage();

			Main.comp.GameScreen6.GetComponent<Animator>().SetTrigger("BringOnGameScreen6");

			print("BringOnGameScreen6");
			
			break;
			
		case Main.GameType.Game_Type_7:
			Main.comp.GameScreen7.SetActive(true);

			// Type 7 resets its solved status to 0 before loading the image.
			GameScreen7.comp.AnagramSolvedStatus = 0;
			GameScreen7.comp.setUpQuestionImage();
			print("BringOnGameScreen7");
			break;
		}
		Sfx.instance.Play("backbutton_2");
	}

	/// <summary>
	/// Uses currentGameType as stored by the latest setUpQuestion; nothing here checks that the
	/// matching screen is actually active.
	/// </summary>
	public void takeOffQuestion(){

		switch (Main.comp.currentGameType){
			
		case Main.GameType.Game_Type_1:
			Main.comp.GameScreen1.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen1");
			break;
			
		case Main.GameType.Game_Type_2:
			Main.comp.GameScreen2.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen2");
			break;
			
		case Main.GameType.Game_Type_3:
			Main.comp.GameScreen3.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen3");
			break;
			
		case Main.GameType.Game_Type_4:
			Main.comp.GameScreen4.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen4");
			break;
			
		case Main.GameType.Game_Type_5:
			Main.comp.GameScreen5.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen5");
			break;
			
		case Main.GameType.Game_Type_6:
			// Type 6 uses its own trigger name, and its Animator, a triggered flag and that
			// trigger name are also written to GameScreen6's fields for that component to read.
			Main.comp.GameScreen6.GetComponent<Animator>().SetTrigger("TakeOffGameScreen6");
			print("TakeOffGameScreen6");

			GameScreen6.comp.animator = Main.comp.GameScreen6.GetComponent<Animator>();
			GameScreen6.comp.triggeredAnim = true;
			GameScreen6.comp.animName = "TakeOffGameScreen6";

			break;
			
		case Main.GameType.Game_Type_7:
			Main.comp.GameScreen7.GetComponent<Animator>().SetTrigger("moveOff");
			print("TakeOffGameScreen7");
			break;
		}
		Sfx.instance.Play("backbutton_2");
	}

}
