/*
 * Runs a four-choice question screen. setUpQuestionImages fills the question, the fact, two
 * pictures and four answer labels, moves the correct answer to a random slot and saves that slot
 * so a resumed question looks the same. A press plays the button's "SelectButton" animation, and
 * Update judges the pick only after that animation has finished. A wrong pick is marked and saved
 * per slot. When Main raises subGameCorrectAnswerGivenFlag, correctAnswerGiven shows the fact and
 * hands out rewards.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen4 : MonoBehaviour
{
	public Button 	Button1;
	public Button 	Button2;
	public Button 	Button3;
	public Button 	Button4;
	
	public Image	QuestionBlock;

	public Button		CelebImage1;
	public Button		CelebImage2;

	public Text		TextWhite;
	public Text		TextYellow;

	public Text		Answer1;
	public Text		Answer2;
	public Text		Answer3;
	public Text		Answer4;

	public GameObject		OverlayWhite1;
	public GameObject		Correct1;
	public GameObject		Incorrect1;
	public GameObject		OverlayWhite2;
	public GameObject		Correct2;
	public GameObject		Incorrect2;
	public GameObject		OverlayWhite3;
	public GameObject		Correct3;
	public GameObject		Incorrect3;
	public GameObject		OverlayWhite4;
	public GameObject		Correct4;
	public GameObject		Incorrect4;
	/// <summary>
	/// Slot 0 to 3 of the last press, compared with GameData.correctAnswerButton1 once the
	/// animation ends.
	/// </summary>
	public int          	buttonNumPressed;

	public Animator		animator;
	/// <summary>
	/// doingAnim turns true once the animator is in the animName state. The first later frame
	/// outside that state counts as the end of the animation.
	/// </summary>
	public bool				triggeredAnim;
	public bool				doingAnim;
	public string			animName;

	/// <summary>
	/// gotFact is false when the question's fact is null. incorrectAnswerGiven withholds the coin
	/// and star reward after any wrong pick, including wrong picks restored from a save.
	/// </summary>
	public bool				gotFact;
	public bool				incorrectAnswerGiven;
	 

	private static GameScreen4 m_component = null;
	public static GameScreen4 comp { get { return m_component; } }

	
	void Awake()
	{
		m_component = this;
	}
	
	
	void Start() 
	{

	
	
    }

	void Update ()
	{
		// Clearing the flag before the call makes correctAnswerGiven run once each time the flag
		// is set.
		if (Main.comp.subGameCorrectAnswerGivenFlag) {
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven();
		}

        // Both flags are cleared together, so one touch fires FactOff only once.
        if (Main.comp.allowTakeOffFact && Main.comp.screenTouched)
        {
            Main.comp.allowTakeOffFact = false;
            Main.comp.screenTouched = false;
            Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
            Main.comp.TouchBox.SetActive(false);
            Sfx.instance.Play("backbutton_2");
        }

        // The trigger may not change the animator state on the same frame. So judging waits until
        // the state has been entered and then left. Without doingAnim, the first frame would still
        // show the old state and judge too early.
        if (triggeredAnim)
		{
			AnimatorStateInfo animInfo = animator.GetCurrentAnimatorStateInfo(0);

			if (animInfo.IsName(animName))
			{
				doingAnim = true;
			}
			else
			{
				if (doingAnim)
				{
					if(animName ==  "SelectButton")
					{
						triggeredAnim = false;
						doingAnim = false;

						//Here we check if correct button was pressed
						if(Main.comp.GameData.correctAnswerButton1 == buttonNumPressed)
						{
							if(buttonNumPressed == 0)Correct1.SetActive(true);
							if(buttonNumPressed == 1)Correct2.SetActive(true);
							if(buttonNumPressed == 2)Correct3.SetActive(true);		
							if(buttonNumPressed == 3)Correct4.SetActive(true);					
							Main.comp.screenTouched = false;
							Main.comp.allowTakeOffFact = false;
							Sfx.instance.Play("correct_2");
						}
						else
						{
							if(buttonNumPressed == 0){OverlayWhite1.SetActive(true); Incorrect1.SetActive(true);}
							if(buttonNumPressed == 1){OverlayWhite2.SetActive(true); Incorrect2.SetActive(true);}
							if(buttonNumPressed == 2){OverlayWhite3.SetActive(true); Incorrect3.SetActive(true);}		
							if(buttonNumPressed == 3){OverlayWhite4.SetActive(true); Incorrect4.SetActive(true);}
							incorrectAnswerGiven = true;
							PlayerProgress.SetLetter (buttonNumPressed, 1);
							Sfx.instance.Play("InCorrect1_2");
						}
					}													
				}
			}
		}
	}

	/// <summary>
	/// With a fact, this opens the fact box. If the issue is not completed, it grants the
	/// configured coins and stars when no wrong pick was made, writes issue status num + 2 and
	/// resets the saved slot to 0. On the last question it also writes status 0 to the next issue
	/// (issue numbers below 49 only), writes 21 to this issue and logs the completion. Without a
	/// fact, the question is simply taken off.
	/// </summary>
	public void correctAnswerGiven()
	{		
		if (gotFact) {
			Main.comp.FactBox.SetActive(true);
			Sfx.instance.Play ("backbutton_2");
		
			if (!PlayerProgress.HasCurrentIssueBeenCompleted ()) {
				if (!incorrectAnswerGiven) {
					Main.comp.RewardStars.SetActive (true);
					int num_coins = Supersonic.ConfigHandler.GetInt ("RewardNumOfCoins");
					PlayerProgress.UpdateCoins (num_coins);
					Main.comp.RewardNumCoins.text = "+" + num_coins;
				
					int num_stars = Supersonic.ConfigHandler.GetInt ("RewardNumOfStars");
					PlayerProgress.UpdateStars (num_stars);
					Main.comp.RewardNumStars.text = "+" + num_stars;
					Sfx.instance.Play ("fanfare1_1");
				}
				PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected (), Main.comp.GameData.num + 2);
				PlayerProgress.SetQuestionHintUsed (0);
			
				if (Main.comp.GameData.num == (Main.comp.GameData.numQuestionsThisGame - 1)) {
					if (SelectIssue2.comp.getIssueSelected () < 49) {
						PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected () + 1, 0);
					}
					PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected (), 21);
					Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_ISSUE_COMPLETED);
				}
			}
		} else {
			IssueQuestion.comp.takeOffQuestion();
		}
	}


	/// <summary>
	/// Records which animator and state Update must watch. The caller sets buttonNumPressed right
	/// after this returns, before Update next runs.
	/// </summary>
	void processAnswer(Button button)
	{
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
	}

	public void gameButton1Pressed(){
		// A button under its overlay was already judged wrong, so it ignores further presses.
		if (OverlayWhite1.activeSelf)
			return;

		processAnswer (Button1);
		buttonNumPressed = 0;
	}
	public void gameButton2Pressed(){
		if (OverlayWhite2.activeSelf)
			return;

		processAnswer (Button2);	
		buttonNumPressed = 1;
	}
	public void gameButton3Pressed(){
		if (OverlayWhite3.activeSelf)
			return;

		processAnswer (Button3);		
		buttonNumPressed = 2;
	}	
	public void gameButton4Pressed(){
		if (OverlayWhite4.activeSelf)
			return;

		processAnswer (Button4);		
		buttonNumPressed = 3;
	}
	
	public void turnOffGameScreen4 ()
	{

						
	}

	public void setUpQuestionImages ()
	{
		// The question counts as resumed when the saved question number equals GameData.num and
		// the issue is not completed. In that case the slot and the wrong picks are read back
		// rather than drawn and cleared.
		bool foundSavedIssue = false;
		if (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus () && !PlayerProgress.HasCurrentIssueBeenCompleted ()) {
			foundSavedIssue = true;
		}
		incorrectAnswerGiven = false;

		Button currentButton = null;
		string[] answers = new string[4];
		string swap;
		int num = Main.comp.GameData.numInTypeList;
		string currentPhotoName = null;

		TextWhite.text = Questions.comp.QuestionType4[num].question;

		gotFact = true;
		
		Main.comp.FactBoxText.text = Questions.comp.QuestionType4[num].fact;
		if (Questions.comp.QuestionType4 [num].fact == null) 
		{			
			gotFact = false;		
		}
	
		answers[0] = Questions.comp.QuestionType4[num].answer1;
		answers[1] = Questions.comp.QuestionType4[num].answer2;
		answers[2] = Questions.comp.QuestionType4[num].answer3;
		answers[3] = Questions.comp.QuestionType4[num].answer4;

		// With int arguments, Random.Range excludes the upper bound, so the slot is 0 to 3.
		Main.comp.GameData.correctAnswerButton1 = Random.Range (0, 4);

		//If game saved we need to restore the randomness
		if (foundSavedIssue)
			Main.comp.GameData.correctAnswerButton1 = PlayerProgress.GetQuestionHintUsed();

		// Swap the correct answer (answer1, held in answers[0]) with whatever sits at the chosen
		// slot. For example, with slot 2, answer3 moves to button 1 and answer1 moves to button 3.
		swap = answers[Main.comp.GameData.correctAnswerButton1];
		
		answers[Main.comp.GameData.correctAnswerButton1] = answers[0];
		answers[0] = swap;
		
		Answer1.text = answers[0];
		Answer2.text = answers[1];
		Answer3.text = answers[2];
		Answer4.text = answers[3];

		// Size 98 is restored before each label is measured, so a shrink left from the previous
		// question does not carry over. Past the slot's width limit, the label drops to size 64,
		// spacing 0.75 and moves up 10. For example, a width of 1020 shrinks label 1 (limit 1000)
		// but not label 2 (limit 1040).
		Answer1.fontSize = 98;
		Answer1.lineSpacing = 1f;
		Answer1.rectTransform.anchoredPosition = new Vector2(0, 0);
		float width = Answer1.preferredWidth;
		if( width > 1000f)
		{
			Answer1.fontSize = 64;
			Answer1.lineSpacing = 0.75f;
			Answer1.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer2.fontSize = 98;
		Answer2.lineSpacing = 1f;
		Answer2.rectTransform.anchoredPosition = new Vector2(0, 0);
		width = Answer2.preferredWidth;
		if( width > 1040f)
		{
			Answer2.fontSize = 64;
			Answer2.lineSpacing = 0.75f;				
			Answer2.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer3.fontSize = 98;
		Answer3.lineSpacing = 1f;
		Answer3.rectTransform.anchoredPosition = new Vector2(0, 0);
		width = Answer3.preferredWidth;
		if( width > 1050f)
		{
			Answer3.fontSize = 64;
			Answer3.lineSpacing = 0.75f;				
			Answer3.rectTransform.anchoredPosition = new Vector2(0, 10);
		}

		Answer4.fontSize = 98;
		Answer4.lineSpacing = 1f;
		Answer4.rectTransform.anchoredPosition = new Vector2(0, 0);
		width = Answer4.preferredWidth;
		if( width > 1090f)
		{
			Answer4.fontSize = 64;
			Answer4.lineSpacing = 0.75f;				
			Answer4.rectTransform.anchoredPosition = new Vector2(0, 10);
		}


		Main.comp.RewardStars.SetActive(false);
		
		// A resumed question re-applies overlays to slots flagged 1. A new question clears all
		// four flags and saves the slot and the question number.
		if (!foundSavedIssue)
		{
			for (int ii = 0; ii < 4; ii++)
			{
				PlayerProgress.SetLetter (ii, 0);
			}
			PlayerProgress.SetQuestionHintUsed (Main.comp.GameData.correctAnswerButton1);
			PlayerProgress.SetQuestionSaveStatus (Main.comp.GameData.num, false);
		} 
		else 
		{
			for (int ii = 0; ii < 4; ii++)
			{
				int status = PlayerProgress.GetLetter(ii);
				if(status == 1)
				{
					if(ii == 0){OverlayWhite1.SetActive(true); Incorrect1.SetActive(true);}
					if(ii == 1){OverlayWhite2.SetActive(true); Incorrect2.SetActive(true);}
					if(ii == 2){OverlayWhite3.SetActive(true); Incorrect3.SetActive(true);}		
					if(ii == 3){OverlayWhite4.SetActive(true); Incorrect4.SetActive(true);}
					incorrectAnswerGiven = true;
				}
			}
		}

		// Puts celeb1 and celeb2 on the two image buttons.
		for (int ii = 0; ii < 2; ii++)
		{
			if (ii == 0)
			{
				currentButton = CelebImage1;
				currentPhotoName = Questions.comp.QuestionType4 [num].celeb1;
			}
			if (ii == 1)
			{
				currentButton = CelebImage2;
				currentPhotoName = Questions.comp.QuestionType4 [num].celeb2;
			}

			Celeb.comp.TrySetSprite(currentPhotoName, currentButton);
		}	
	}
}
