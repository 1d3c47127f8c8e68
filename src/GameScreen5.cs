/*
 * Runs a six-choice picture question. setUpQuestionImages sets the question text, the fact and two
 * prompt images. setUpCelebButtons puts six pictures on the answer buttons, moves the correct one
 * (celeb1) to a random slot and saves that slot so a resumed question keeps its layout. A press
 * plays the button's "SelectButton" animation, and Update judges the pick only after the animation
 * ends. A correct pick leaves the rest to correctAnswerGiven, which runs when Main raises
 * subGameCorrectAnswerGivenFlag. Shared state lives in Main, PlayerProgress and Questions.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen5 : MonoBehaviour
{
	public Button 	Button1;
	public Button 	Button2;
	public Button 	Button3;
	public Button 	Button4;
	public Button 	Button5;
	public Button 	Button6;

	public Image	QuestionBlock;

	public Button		CelebImage1;
	public Button		CelebImage2;

	public Text		TextWhite;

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
	public GameObject		OverlayWhite5;
	public GameObject		Correct5;
	public GameObject		Incorrect5;
	public GameObject		OverlayWhite6;
	public GameObject		Correct6;
	public GameObject		Incorrect6;
	/// <summary>
	/// Slot 0 to 5 of the last press.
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
	/// gotFact is false when the question's fact is null. incorrectAnswerGiven withholds the reward
	/// after any wrong pick. Only setUpCelebButtons resets it.
	/// </summary>
	public bool				gotFact;
	public bool				incorrectAnswerGiven;

	private static GameScreen5 m_component = null;
	public static GameScreen5 comp { get { return m_component; } }

	
	void Awake()
	{
		m_component = this;
	}
	
	
	void Start() 
	{

	
		
	}

	void Update ()
	{
			// Clearing the flag before the call makes correctAnswerGiven run once each time the
			// flag is set.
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

			// The trigger may not change the animator state on the same frame. So judging waits
			// until the state has been entered and then left, rather than acting on the old state.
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
							if(buttonNumPressed == 4)Correct5.SetActive(true);
							if(buttonNumPressed == 5)Correct6.SetActive(true);					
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
							if(buttonNumPressed == 4){OverlayWhite5.SetActive(true); Incorrect5.SetActive(true);}
							if(buttonNumPressed == 5){OverlayWhite6.SetActive(true); Incorrect6.SetActive(true);}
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
	/// With a fact, this opens the fact box. If the issue is not completed, it grants configured
	/// coins and stars when no wrong pick was made, writes issue status num + 2 and resets the
	/// saved slot to 0. On the last question it also writes status 0 to the next issue (issue
	/// numbers below 49), writes 21 to this issue and logs completion. Without a fact, the question
	/// is taken off.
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
	/// Records the animator and state for Update to watch. The caller then sets buttonNumPressed
	/// before Update next runs.
	/// </summary>
	void processAnswer(Button button)
	{
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
	}

	public void gameButton1Pressed(){
		// An overlaid button was already judged wrong, so the press is ignored.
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
	public void gameButton5Pressed(){
		if (OverlayWhite5.activeSelf)
			return;
		
		processAnswer (Button5);		
		buttonNumPressed = 4;
	}
	public void gameButton6Pressed(){
		if (OverlayWhite6.activeSelf)
			return;
		
		processAnswer (Button6);		
		buttonNumPressed = 5;
	}
	
	public void turnOffGameScreen5 ()
	{

						
	}


	

	
	/// <summary>
	/// Sets up only the prompt side, with image1 and image2 on the two image buttons. The answer
	/// buttons, the saved slot and the wrong-pick state are handled by setUpCelebButtons.
	/// </summary>
	public void setUpQuestionImages ()
	{		
		Button currentButton = null;
		int num = Main.comp.GameData.numInTypeList;
		string currentPhotoName = null;

		TextWhite.text = Questions.comp.QuestionType5[num].question;
		
		gotFact = true;
		
		Main.comp.FactBoxText.text = Questions.comp.QuestionType5[num].fact;
		if (Questions.comp.QuestionType5[num].fact == null) 
		{			
			gotFact = false;		
		}
			
		for (int ii = 0; ii < 2; ii++)
		{
		
			if (ii == 0)
			{
				currentButton = CelebImage1;
				currentPhotoName = Questions.comp.QuestionType5[num].image1;
			}
			if (ii == 1)
			{
				currentButton = CelebImage2;
				currentPhotoName = Questions.comp.QuestionType5[num].image2;
			}
			
			Celeb.comp.TrySetSprite(currentPhotoName, currentButton);
		}	
	}
	
	
	public void setUpCelebButtons ()
	{
		bool foundSavedIssue = false;
		// Resumed when the saved question number equals GameData.num and the issue is not
		// completed.
		if (Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus () && !PlayerProgress.HasCurrentIssueBeenCompleted ()) {
			foundSavedIssue = true;
		}
		
		incorrectAnswerGiven = false;
		
		Button currentButton = null;
		string[] images = new string[6];
		string swap;
		int num = Main.comp.GameData.numInTypeList;
	
		images[0] = Questions.comp.QuestionType5[num].celeb1;
		images[1] = Questions.comp.QuestionType5[num].celeb2;
		images[2] = Questions.comp.QuestionType5[num].celeb3;
		images[3] = Questions.comp.QuestionType5[num].celeb4;
		images[4] = Questions.comp.QuestionType5[num].celeb5;
		images[5] = Questions.comp.QuestionType5[num].celeb6;
		
		// The int overload excludes 6, so the slot is 0 to 5.
		int correctIndex = Random.Range (0, 6);
		//If game saved we need to restore the randomness
		if (foundSavedIssue)
			correctIndex = PlayerProgress.GetQuestionHintUsed ();
		Main.comp.GameData.correctAnswerButton1 =  correctIndex;
		
		// The correct picture starts at images[0]. With slot 4, celeb5 moves to Button1 and celeb1
		// to Button5.
		swap = images[Main.comp.GameData.correctAnswerButton1];
		
		images[Main.comp.GameData.correctAnswerButton1] = images[0];
		images[0] = swap;

		Main.comp.RewardStars.SetActive(false);

		// A new question clears all six wrong-pick flags and saves the slot and the question
		// number. A resumed one re-applies overlays to slots flagged 1.
		if (!foundSavedIssue)
		{
			for (int ii = 0; ii < 6; ii++)
			{
				PlayerProgress.SetLetter (ii, 0);
			}
			PlayerProgress.SetQuestionHintUsed (correctIndex);
			PlayerProgress.SetQuestionSaveStatus (Main.comp.GameData.num, false);
		} 
		
		else 
		{
			for (int ii = 0; ii < 6; ii++)
			{
				int status = PlayerProgress.GetLetter(ii);
				if(status == 1)
				{
					if(ii == 0){OverlayWhite1.SetActive(true); Incorrect1.SetActive(true);}
					if(ii == 1){OverlayWhite2.SetActive(true); Incorrect2.SetActive(true);}
					if(ii == 2){OverlayWhite3.SetActive(true); Incorrect3.SetActive(true);}		
					if(ii == 3){OverlayWhite4.SetActive(true); Incorrect4.SetActive(true);}
					if(ii == 4){OverlayWhite5.SetActive(true); Incorrect5.SetActive(true);}
					if(ii == 5){OverlayWhite6.SetActive(true); Incorrect6.SetActive(true);}	
					incorrectAnswerGiven = true;
				}
			}
		}
		
		// Index ii maps to Button ii + 1, so images[correctIndex] lands on the button whose press
		// sets buttonNumPressed to correctIndex.
		for (int ii = 0; ii < 6; ii++)
		{
			if (ii == 0)
			{
				currentButton = Button1;
			}
			if (ii == 1)
			{
				currentButton = Button2;
			}
			if (ii == 2)
			{
				currentButton = Button3;
			}
			if (ii == 3)
			{
				currentButton = Button4;
			}
			if (ii == 4)
			{
				currentButton = Button5;
			}
			if (ii == 5)
			{
				currentButton = Button6;
			}
			
			Celeb.comp.TrySetSprite(images[ii], currentButton);
		}
	}
}
