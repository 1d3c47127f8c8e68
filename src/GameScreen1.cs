/*
 * Runs one four-choice question screen. setUpCelebButtons shows the question, places the correct
 * celebrity on a random button or the saved one, and restores saved wrong-answer markers. A press
 * starts that button's "SelectButton" animation, and Update polls the animator until the state has
 * been entered and left, then shows the correct or incorrect overlay. Update also reacts to
 * Main.comp flags: subGameCorrectAnswerGivenFlag runs correctAnswerGiven, and allowTakeOffFact
 * together with screenTouched hides the fact box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Supersonic;

public class GameScreen1 : MonoBehaviour 
{

	public Button Button1;
	public Button Button2;
	public Button Button3;
	public Button Button4;
	public Image QuestionBlock;
	public Text TextWhite;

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
	/// Index 0 to 3 of the last pressed button, matching Button1 to Button4.
	/// </summary>
	public int buttonNumPressed;

	public Animator animator;
	/// <summary>
	/// triggeredAnim is set by a press, doingAnim once the animator reports the named state, and
	/// both are cleared when it leaves that state.
	/// </summary>
	public bool triggeredAnim = false;
	public bool doingAnim = false;
	public string animName; 

	public bool gotFact = false;
	public bool incorrectAnswerGiven = false;

	//Access
	static GameScreen1 m_component = null;
	public static GameScreen1 comp
	{
		get
		{
			return m_component;
		}
	}

	void Awake () 
	{
		m_component = this;


	}
	
	void Start () 
	{
	
	}


	void Update () 
	{
		// The shared flag is cleared before handling, so correctAnswerGiven runs once per raise.
		if (Main.comp.subGameCorrectAnswerGivenFlag)
		{
			Main.comp.subGameCorrectAnswerGivenFlag = false;
			correctAnswerGiven();
		}

		if(Main.comp.allowTakeOffFact && Main.comp.screenTouched)
		{
			Main.comp.allowTakeOffFact = false;
			Main.comp.screenTouched = false;
			Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
			Main.comp.TouchBox.SetActive(false);

			Sfx.instance.Play("backbutton_2");
		}



		if(triggeredAnim)
		{
			AnimatorStateInfo State = animator.GetCurrentAnimatorStateInfo(0);
			// The answer is judged only after the state was seen and then left, so the result
			// appears after the whole clip. If the state is never entered, nothing happens.
			if (State.IsName(animName))
				doingAnim = true;
			else if(doingAnim && animName == "SelectButton")
			{
				triggeredAnim = false;
				doingAnim = false;				

				if(Main.comp.GameData.correctAnswerButton1 == buttonNumPressed)
				{
					if(buttonNumPressed == 0)
					{
						Correct1.SetActive(true);
					}
					
					if(buttonNumPressed == 1)
					{
						Correct2.SetActive(true);
					}
					
					if(buttonNumPressed == 2)
					{
						Correct3.SetActive(true);
					}
					
					if(buttonNumPressed == 3)
					{
						Correct4.SetActive(true);
					}

					// Clears touch flags so that a touch made during the answer does not hide the
					// fact box at once.
					Main.comp.screenTouched = false;
					Main.comp.allowTakeOffFact = false;
				
					Sfx.instance.Play("correct_2");
				}
				else
				{
					if(buttonNumPressed == 0)
					{
						OverlayWhite1.SetActive(true);
						Incorrect1.SetActive(true);
					}
					
					if(buttonNumPressed == 1)
					{	
						OverlayWhite2.SetActive(true);						
						Incorrect2.SetActive(true);
					}
					
					if(buttonNumPressed == 2)
					{
						OverlayWhite3.SetActive(true);
						Incorrect3.SetActive(true);
					}
					
					if(buttonNumPressed == 3)
					{
						OverlayWhite4.SetActive(true);
						Incorrect4.SetActive(true);
					}

					incorrectAnswerGiven = true;
					// Saving 1 for this slot lets setUpCelebButtons redraw the wrong mark when the
					// player resumes the question.
					PlayerProgress.SetLetter(buttonNumPressed,1);

					Sfx.instance.Play("InCorrect1_2");
				}
			}
		}
	}

	public void correctAnswerGiven()
	{
		// Without a fact, the question is removed through IssueQuestion instead of showing the
		// fact box.
		if(gotFact == true)
		{
			Main.comp.FactBox.SetActive(true);

			Sfx.instance.Play("backbutton_2");

			// Status changes apply only to an unfinished issue. Coins and stars come from config
			// and are granted only if no wrong answer was given on this question.
			if(PlayerProgress.HasCurrentIssueBeenCompleted() == false)
			{
				if(incorrectAnswerGiven == false)
				{
					Main.comp.RewardStars.SetActive(true);
					int numCoins = ConfigHandler.GetInt("RewardNumOfCoins");
					PlayerProgress.UpdateCoins(numCoins);
					Main.comp.RewardNumCoins.text = "+"+numCoins;
					
					int numStars = ConfigHandler.GetInt("RewardNumOfStars");
					PlayerProgress.UpdateStars(numStars);
					Main.comp.RewardNumStars.text = "+"+numStars;
				
					Sfx.instance.Play("fanfare1_1");
				}			

				// Status is the question number plus 2; for example, finishing question 3 stores
				// 5.
				PlayerProgress.UpdateIssueStatus(SelectIssue2.comp.getIssueSelected(), Main.comp.GameData.num+2);
				PlayerProgress.SetQuestionHintUsed(0);

				// True on the last question; with 10 questions that is num 9. It sets status 0 on
				// the next issue while the selected issue is below 49, then stores 21 for the
				// current one.
				if(Main.comp.GameData.num == Main.comp.GameData.numQuestionsThisGame-1)
				{
					//handles issues completed on a later date than was started
					if(SelectIssue2.comp.getIssueSelected() < 49) //49 is highest issuenum ever made
					{
						PlayerProgress.UpdateIssueStatus(SelectIssue2.comp.getIssueSelected()+1, 0);					
					}

					PlayerProgress.UpdateIssueStatus(SelectIssue2.comp.getIssueSelected(), 21);
					Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_ISSUE_COMPLETED);
				}
			}


		}
		else
		{
			IssueQuestion.comp.takeOffQuestion();
		}
	}

	private void processAnswer(Button button)
	{
		// The button's animator is kept so that Update can poll it for the SelectButton state.
		button.GetComponent<Animator>().SetTrigger("SelectButton");
		triggeredAnim = true;
		animator = button.GetComponent<Animator>();
		animName = "SelectButton";
	}


	public void gameButton1Pressed()
	{
		// An active overlay marks a button already answered wrongly, so pressing it again is
		// ignored.
		if(OverlayWhite1.activeSelf)
			return;
		processAnswer(Button1);
		buttonNumPressed = 0;
	}
	public void gameButton2Pressed()
	{
		if(OverlayWhite2.activeSelf)
			return;
		processAnswer(Button2);
		buttonNumPressed = 1;
	}
	public void gameButton3Pressed()
	{
		if(OverlayWhite3.activeSelf)
			return;
		processAnswer(Button3);
		buttonNumPressed = 2;
	}
	public void gameButton4Pressed()
	{
		if(OverlayWhite4.activeSelf)
			return;
		processAnswer(Button4);
		buttonNumPressed = 3;
	}

	public void turnOffGameScreen1()
	{


	}


	public void setUpCelebButtons()
	{
		bool isPlayerEntering = false;
		// True when resuming the saved question of an unfinished issue. Saved markers and the
		// saved correct slot are then reused instead of reset.
		if(Main.comp.GameData.num == PlayerProgress.GetQuestionSaveStatus())
		{			
			if(PlayerProgress.HasCurrentIssueBeenCompleted() == false)
				isPlayerEntering = true;
		}
		incorrectAnswerGiven = false;

		Button button = null;
		string[] celebs = new string[4];
		string tmp;

		int num = Main.comp.GameData.numInTypeList;
	
	
		TextWhite.text = Questions.comp.QuestionType1[num].question;	
		
		celebs[0] = Questions.comp.QuestionType1[num].celeb1;		
		celebs[1] = Questions.comp.QuestionType1[num].celeb2;
		celebs[2] = Questions.comp.QuestionType1[num].celeb3;		
		celebs[3] = Questions.comp.QuestionType1[num].celeb4;


		// Random.Range with int bounds gives 0 to 3. On resume, the index stored through
		// SetQuestionHintUsed keeps the correct button unchanged.
		int correctIndex = Random.Range(0,4);
		if(isPlayerEntering)
			correctIndex = PlayerProgress.GetQuestionHintUsed();
		

		Main.comp.GameData.correctAnswerButton1 = correctIndex;
		
		// celeb1 is treated as the answer and swapped into the chosen slot. With correctIndex 2,
		// celeb1 moves to Button3 and celeb3 moves to Button1.
		tmp = celebs[Main.comp.GameData.correctAnswerButton1];		
		celebs[Main.comp.GameData.correctAnswerButton1] = celebs[0];		
		celebs[0] = tmp;
		
		gotFact = true;
		
		//fill fact box with fact text for this issue
		Main.comp.FactBoxText.text = Questions.comp.QuestionType1[num].fact;	
		// Only a null fact disables the fact box; an empty string still counts as a fact.
		if(Questions.comp.QuestionType1[num].fact == null)
			gotFact = false;
		
		Main.comp.RewardStars.SetActive(false);

		//if newbie clear buttons and make attempt - because someone not on lantern who failed last time would carry on this settings - misleading
		if(isPlayerEntering == false)
		{
			// A fresh attempt clears all four saved wrong markers, then saves the correct slot and
			// question number for a later resume.
			for (int i = 0; i < 4; i++) 
			{
				PlayerProgress.SetLetter(i,0);			
			}
			
			PlayerProgress.SetQuestionHintUsed(correctIndex);
			PlayerProgress.SetQuestionSaveStatus(Main.comp.GameData.num,false);
		}

		//make the buttons and display the incorrect image and eggclock/blocker on buttons where appropriate (new attempt)
		for(int i=0; i<4; i++)
		{
			if(isPlayerEntering)
			{
				int status = PlayerProgress.GetLetter(i);
				if(status == 1)
				{
					//display incorrect image and eggclock/blocker:
					
					if(i==0)
					{		
						OverlayWhite1.SetActive(true);
						Incorrect1.SetActive(true);
					}
					if(i==1)
					{
						OverlayWhite2.SetActive(true);						
						Incorrect2.SetActive(true);
					}
					if(i==2)
					{
						OverlayWhite3.SetActive(true);
						Incorrect3.SetActive(true);
					}
					if(i==3)
					{
						OverlayWhite4.SetActive(true);
						Incorrect4.SetActive(true);
					}
					incorrectAnswerGiven = true;
				}		
			}
			
			if(i==0)
				button = Button1;
			if(i==1)
				button = Button2;
			if(i==2)
				button = Button3;
			if(i==3)
				button = Button4;
			
			// Every button gets its celebrity sprite, whether or not it carries a wrong marker.
			Celeb.comp.TrySetSprite(celebs[i],button);
		}
	}


}
