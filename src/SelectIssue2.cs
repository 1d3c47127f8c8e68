/*
 * Drives a vertically scrolling carousel of issue covers. issueNumber (0 to 49) is the large cover
 * in the middle, and eight slots, IssueActive 0 to 7, show up to three earlier issues above it and
 * up to three later issues below it. Each frame Update moves Cover5Obj by ySpeed, and
 * setMovingObjects moves Cover5Obj and Cover4Obj between the start and finish values that
 * setStartPosUpSwipe or setStartPosDownSwipe stored. When Cover5Obj reaches its finish y,
 * issueNumber steps by one and setIssueCovers snaps every slot back with new art; the motion then
 * either chains into the next step or stops. Code that sets moveStatus to 2 or 3 has to call the
 * matching setStartPos method first, because the drag, glide and stop checks compare Cover5Obj's y
 * with startY[0] and finishY[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectIssue2 : MonoBehaviour {
	static public int 	COVER4_X;
	static public int 	COVER5_X;
	static public int 	SELECT_ISSUE_START_X_POS;
	/// <summary>
	/// Added to Cover5Obj's local y each frame. It is negative while moveStatus is 2, where covers
	/// come down from the top, and positive while moveStatus is 3, where covers come up from the
	/// bottom.
	/// </summary>
	public float ySpeed;
	public float yCurrent;
	/// <summary>
	/// Zero-based index of the middle issue. The swipe code keeps it between 0 and 49, and the
	/// circle labels show it one-based.
	/// </summary>
	public int issueNumber;
	/// <summary>
	/// 0 means idle. 2 means a downward step that lowers issueNumber, and 3 means an upward step
	/// that raises it. Update and seeIfMovementShouldStop switch between 2 and 3 when the drag
	/// reverses past startY[0].
	/// </summary>
	public int moveStatus;
	public bool beingTouched;
	public GameObject Cover4Obj;
	public GameObject Cover5Obj;
	public Sprite IssueLocked;
	public Sprite PartLocked;
	public Sprite[] IssueCovers;
	public GameObject[] IssueActive;
	public Image[] issueGlossImage;
	public Image[] issueWrapperImage;
	public GameObject[] Circles;
	public Text[] topTextCircles;
	public Text[] middleTextCircles;
	public Text bottomTextMiddleCircle;
	public GameObject[] BonusSticker;
    public GameObject middleCircleStar;
	
	/// <summary>
	/// In every start and finish array, index 0 belongs to Cover5Obj (the cover moving into the
	/// middle) and index 1 belongs to Cover4Obj (the cover leaving the middle).
	/// </summary>
	public float[] finishX = new float[2];//final x for for covers 4 and 5
	public float[] finishY = new float[2];//final y for for covers 4 and 5
	public float[] finishRot = new float[2];//final rotation for for covers 4 and 5
	public float[] finishScale = new float[2];//final scale for for covers 4 and 5
	
	/// <summary>
	/// startY holds the slot's own y, without the ymove offset passed to setStartVals, so progress
	/// is measured from the slot and not from where the cover was placed.
	/// </summary>
	public float[] startX = new float[2];//starting x for for covers 4 and 5
	public float[] startY = new float[2];//starting y for for covers 4 and 5
	public float[] startRot = new float[2];//starting rotation for for covers 4 and 5
	public float[] startScale = new float[2];//starting scale for for covers 4 and 5

	static public	int	SELECT_ISSUE_TOP_END_Y_POS		= 620;
	static public int 	SELECT_ISSUE_START_Y_POS 		= -32;
	static public int 	SELECT_ISSUE_BOTTOM_END_Y_POS	= -684;

	static public int 	SELECT_ISSUE_TOP_END_X_POS 		= 26;
	static public int 	SELECT_ISSUE_BOTTOM_END_X_POS 	= -72;

	static public int 	SELECT_ISSUE_TOP_END_ROT_Z 		= 8;
	static public int 	SELECT_ISSUE_START_ROT_Z 		= 2;
	static public int 	SELECT_ISSUE_BOTTOM_END_ROT_Z 	= -3;

	/// <summary>
	/// Resting slots in screen order: COVER1 to COVER3 above the middle, COVER4 and COVER5 in the
	/// middle, COVER6 to COVER8 below. Rotations are signed degrees.
	/// </summary>
	static public int 	COVER1_X = -115;
	static public int 	COVER1_Y = 763;
	static public int 	COVER1_ROT = 20;

	static public int 	COVER2_X = -43;
	static public int 	COVER2_Y = 665;
	static public int 	COVER2_ROT = 10;

	static public int 	COVER3_X = 26;
	static public int 	COVER3_Y = 620;
	static public int 	COVER3_ROT = 8;

	static public int 	COVER4_Y = -32;
	static public int 	COVER4_ROT = 2;

	static public int 	COVER5_Y = -32;
	static public int 	COVER5_ROT = 2;

	static public int 	COVER6_X = -72;
	static public int 	COVER6_Y = -684;
	static public int 	COVER6_ROT = -3;

	static public int 	COVER7_X = -1;
	static public int 	COVER7_Y = -826;
	static public int 	COVER7_ROT = -10;

	static public int 	COVER8_X = 54;
	static public int 	COVER8_Y = -910;
	static public int 	COVER8_ROT = -15;

	/// <summary>
	/// Threshold for chaining steps. Half of it (50) is the slowest glide speed and the
	/// glide-to-rest speed, and a quarter (25) is the speed forced while Main's HoldActivityStatus
	/// is 3.
	/// </summary>
	static public int 	Y_SCROLL_SPEED_STOP_VAL = 100;
	
	static SelectIssue2 m_component;
	/// <summary>
	/// Returns the instance that last ran Awake. Update reads moveStatus through it.
	/// </summary>
	static public SelectIssue2 comp { get { return m_component; } }
	void Awake() {
		m_component = this;
	}
	// Use this for initialization
	void Start () {
		issueNumber = 0;
		moveStatus = 0;
		beingTouched = false;
	}
	
	/// <summary>
	/// Called by Update after each free-moving frame. A true result means stop here, and Update
	/// then moves issueNumber one step in the moveStatus direction. A false result means keep
	/// moving, possibly after this method has already stepped issueNumber and set up the next
	/// swipe.
	/// </summary>
	public bool seeIfMovementShouldStop(float y) {
		if (moveStatus == 2) {
			Vector3 temppos;
			temppos = Cover5Obj.transform.localPosition;
			// If the cover passes back over its start y, the swipe has reversed. The covers are
			// reloaded and setup is redone for the other direction (moveStatus 3).
			if (temppos.y > startY[0]) {
				setIssueCovers();
				setStartPosUpSwipe(0.0f);
				moveStatus = 3;
				return false;
			}
			// At issue 0 there is nothing above to bring down. Setting issueNumber to 1 makes
			// Update's decrement land back on 0.
			if (issueNumber == 0) {
				if (temppos.y < COVER5_Y) {//at the top already
					issueNumber = 1;
					return true;
				}
			}
			if (temppos.y <= finishY[0]) {
				// Still faster than the threshold on reaching the middle, so the step chains into
				// the next issue instead of stopping.
				if (ySpeed < -Y_SCROLL_SPEED_STOP_VAL) {
					// Chaining from issue 1 would need issue -1. Stopping here lets Update's
					// decrement settle on 0.
					if (issueNumber == 1) {
						ySpeed = 0.0f;
						return true;
					}
					// The overshoot is carried into the next swipe. For example, at y -50 with
					// finishY[0] -32, sjump is -18, so the next incoming cover starts 18 below its
					// top slot.
					float sjump = temppos.y - finishY[0];
					issueNumber--;
					setIssueCovers();
					setStartPosDownSwipe(sjump);
					Sfx.instance.Play("questprogress");
					return false;
				}
				return true;
			}
			return false;
		}
		if (moveStatus == 3) {
			Vector3 temppos;
			temppos = Cover5Obj.transform.localPosition;
			if (temppos.y < startY[0]) {
				setIssueCovers();
				setStartPosDownSwipe(0.0f);
				moveStatus = 2;
				return false;
			}
			// Mirror of the issue 0 case: setting 48 makes Update's increment land on 49.
			if (issueNumber == 49) {
				if (temppos.y > COVER5_Y) {//at the bottom already
					issueNumber = 48;
					return true;
				}
			}
			if (temppos.y >= finishY[0]) {
				if (ySpeed > Y_SCROLL_SPEED_STOP_VAL) {
					// Chaining from 48 would need issue 50, so the motion stops and Update raises
					// issueNumber to 49.
					if (issueNumber == 48) {
						ySpeed = 0.0f;
						return true;
					}
					float sjump = temppos.y - finishY[0];
					issueNumber++;
					setIssueCovers();
					setStartPosUpSwipe(sjump);
					Sfx.instance.Play("questprogress");
					return false;
				}
				return true;
			}
			return false;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		// Wobbles the middle circle between -20 and 20 degrees, mapped into 340 to 360 for
		// negatives. Sin(time*3) repeats about every 2.1 seconds.
		float tAngle = Mathf.Sin(Time.time * 3);
		tAngle *= 20;
		if (tAngle < 0) {
			tAngle = 360 + tAngle;
		}
		
		// A locked middle issue (status -1) holds the circle still at 357 degrees instead of
		// wobbling.
		int tStatus = PlayerProgress.GetIssueStatus(issueNumber);
		if (tStatus == -1) {
			Circles[1].transform.eulerAngles = new Vector3(0,0,357);
		}
		else {
			Circles[1].transform.eulerAngles = new Vector3(0,0,tAngle);
		}
		Vector3 temppos;
		// While touched, the cover follows ySpeed directly, with no decay and no overshoot carry.
		// A touch with zero speed freezes everything, including the glide below.
		if (beingTouched) {
			if (ySpeed != 0) {
				temppos = Cover5Obj.transform.localPosition;
				temppos.y += ySpeed;
				if (moveStatus == 2) {
					// Dragging back above the slot the cover started from reverses direction. The
					// covers are reset and the upward setup takes over.
					if (temppos.y > startY[0]) {
						setIssueCovers();
						setStartPosUpSwipe(0.0f);
						moveStatus = 3;
						return;
					}
					// At the first issue the middle cover is held at COVER5_Y, so it cannot be
					// dragged further down.
					if (issueNumber == 0) {
						if (temppos.y < COVER5_Y) {//at the top already
							temppos.y = COVER5_Y;
							Cover5Obj.transform.localPosition = temppos;
							setMovingObjects();
							return;
						}
					}
					// Crossing the middle while dragging completes one step. The next downward
					// step starts from its slot with ymove 0.
					if (temppos.y <= finishY[0]) {
						issueNumber--;
						setIssueCovers();
						setStartPosDownSwipe(0.0f);
						return;
					}
					Cover5Obj.transform.localPosition = temppos;
					setMovingObjects();
					return;
				}
				else if (moveStatus == 3) {
					if (temppos.y < startY[0]) {
						setIssueCovers();
						setStartPosDownSwipe(0.0f);
						moveStatus = 2;
						return;
					}
					// At the last issue the middle cover is held at COVER5_Y, so it cannot be
					// dragged further up.
					if (issueNumber == 49) {
						if (temppos.y > COVER5_Y) {//at the bottom already
							temppos.y = COVER5_Y;
							Cover5Obj.transform.localPosition = temppos;
							setMovingObjects();
							return;
						}
					}
					// Crossing the middle upward completes one step. The next upward step starts
					// with ymove 0.
					if (temppos.y >= finishY[0]) {
						issueNumber++;
						setIssueCovers();
						setStartPosUpSwipe(0.0f);
						return;
					}
					Cover5Obj.transform.localPosition = temppos;
					setMovingObjects();
					return;
				}
			}
			else {
				return;
			}
		}
		
		// Forced every frame, so decay and the floor below never take hold. The covers move up 25
		// per frame for as long as the status stays 3.
		if (Main.comp.HoldActivityStatus == 3) {
			ySpeed = Y_SCROLL_SPEED_STOP_VAL / 4;
		}
		if (ySpeed != 0) {
			if (ySpeed > 0.01f || ySpeed < -0.01f) {
				temppos = Cover5Obj.transform.localPosition;
				temppos.y += ySpeed;
				Cover5Obj.transform.localPosition = temppos;
				// The position is written first, so the stop check sees the new y.
				if (seeIfMovementShouldStop(temppos.y)) {//stop the yspeed
					Sfx.instance.Play("questprogress");
					ySpeed = 0;
					// seeIfMovementShouldStop returns true before it steps issueNumber itself, so
					// the step for the finished swipe is done here. Setting moveStatus to 0
					// afterwards ends swipe handling.
					if (moveStatus == 2) {
						issueNumber--;
					}
					if (moveStatus == 3) {
						issueNumber++;
					}
					setIssueCovers();
					moveStatus = 0;
					Main.comp.HoldActivityStatus = 0;
					return;
				}
				// Decays by about 13% per frame. For example, 300 falls to 260.9, 226.8, 197.2 and
				// 171.5, and goes below 100 after eight frames, after which the next arrival at
				// the middle stops instead of chaining.
				ySpeed /= 1.15f;
				// The speed never decays below 50 in size. This keeps a released cover moving
				// until it reaches a finish y.
				if (ySpeed < 0) {
					if (ySpeed > -(Y_SCROLL_SPEED_STOP_VAL / 2)) {
						ySpeed = -(Y_SCROLL_SPEED_STOP_VAL / 2);
					}
				}
				else if (ySpeed < Y_SCROLL_SPEED_STOP_VAL / 2) {
					ySpeed = Y_SCROLL_SPEED_STOP_VAL / 2;
				}
			}
			else {
				ySpeed = 0;
			}
			// Brings Cover4Obj and Cover5Obj's x, scale and rotation in line with the new y.
			if (comp.moveStatus == 2) {
				setMovingObjects();
			}
			if (comp.moveStatus == 3) {
				setMovingObjects();
			}
		}
		temppos = Cover5Obj.transform.localPosition;
		// A cover left off-centre with no speed gets a glide speed of 50 toward the middle in its
		// current direction. With moveStatus 0 the speed stays 0.
		if (ySpeed == 0 && temppos.y != COVER5_Y) {
			if (moveStatus == 2) {
				ySpeed = -(Y_SCROLL_SPEED_STOP_VAL / 2);
			}
			if (moveStatus == 3) {
				ySpeed = (Y_SCROLL_SPEED_STOP_VAL / 2);
			}
		}
	}
	
	//whichObj is the bonus sticker wrapper 0 to 7
	public void setStickerAlpha(int issue, int whichObj) {
		// Bonus sticker is half transparent (150 of 255) below status 21 and fully opaque from 21
		// up. The same 21 line picks the PartLocked wrapper in the cover code.
		bool turnOn = true;
		
		int tStatus = PlayerProgress.GetIssueStatus(issue);
		if (tStatus >= 21) {
			turnOn = false;
		}
		
		Color color = BonusSticker[whichObj].GetComponent<Image>().color;
		if (turnOn) {
			color.a = 0.5882353f;//150 * 1 / 255;
		}
		else {
			color.a = 1.0f;//255 * 1 / 255;
		}
		
		BonusSticker[whichObj].GetComponent<Image>().color = color;
	}
	
	/// <summary>
	/// Snaps every slot to rest around issueNumber. It hides slots that would fall outside 0 to 49,
	/// gives each shown slot its issue's art and bonus sticker, orders overlapping slots, and fills
	/// the three circles and the middle label.
	/// </summary>
	public void setIssueCovers() {//issuenumber points to the large cover in the middle of the screen
		bool middleActive = true;
		int tMiddleStatus = 0;

		for (int i=0; i < 8; i++) {
			IssueActive[i].SetActive(true);
			// Slots 0 to 2 need issueNumber of at least 1, 2 and 3, and slots 5 to 7 need
			// issueNumber of at most 48, 46 and 47. Each slot is therefore shown only when the
			// issue it would hold exists.
			if (i == 0 && issueNumber < 1) {
				IssueActive[i].SetActive(false);
			}	
			if (i == 1 && issueNumber < 2) {
				IssueActive[i].SetActive(false);
			}	
			if (i == 2 && issueNumber < 3) {
				IssueActive[i].SetActive(false);
			}	
			if (i == 5 && issueNumber > 48) {
				IssueActive[i].SetActive(false);
			}		
			if (i == 6 && issueNumber > 46) {
				IssueActive[i].SetActive(false);
			}	
			if (i == 7 && issueNumber > 47) {
				IssueActive[i].SetActive(false);
			}		
			if (IssueActive[i].activeSelf) {
				// Draw order of the upper three slots and of the lower three slots rotates with
				// issueNumber mod 3, so that the slot nearest the middle is drawn on top.
				int divMod = issueNumber % 3;
				if (divMod == 0) {
					if (i == 0 || i == 1 || i == 2) {
						IssueActive[i].transform.SetSiblingIndex(i);
					}
					if (i == 5) {
						IssueActive[i].transform.SetSiblingIndex(5);
					}
					else if (i == 6) {
						IssueActive[i].transform.SetSiblingIndex(4);
					}
					else if (i == 7) {
						IssueActive[i].transform.SetSiblingIndex(3);
					}
				}
				else if (divMod == 1) {
					if (i == 0) {
						IssueActive[i].transform.SetSiblingIndex(2);
					}
					if (i == 1) {
						IssueActive[i].transform.SetSiblingIndex(0);
					}
					if (i == 2) {
						IssueActive[i].transform.SetSiblingIndex(1);
					}
					if (i == 5) {
						IssueActive[i].transform.SetSiblingIndex(3);
					}
					else if (i == 6) {
						IssueActive[i].transform.SetSiblingIndex(5);
					}
					else if (i == 7) {
						IssueActive[i].transform.SetSiblingIndex(4);
					}
				}
				else if (divMod == 2) {
					if (i == 0) {
						IssueActive[i].transform.SetSiblingIndex(1);
					}
					if (i == 1) {
						IssueActive[i].transform.SetSiblingIndex(2);
					}
					if (i == 2) {
						IssueActive[i].transform.SetSiblingIndex(0);
					}
					if (i == 5) {
						IssueActive[i].transform.SetSiblingIndex(4);
					}
					else if (i == 6) {
						IssueActive[i].transform.SetSiblingIndex(3);
					}
					else if (i == 7) {
						IssueActive[i].transform.SetSiblingIndex(5);
					}
				}
				
				int tIssueNumber = 0;
				// Each side slot always holds issues with one fixed remainder mod 3, so covers
				// cycle through the slots. For issueNumber 5, slots 0, 1, 2 hold issues 3, 4, 2
				// and slots 5, 6, 7 hold 7, 8, 6.
				if (i == 0) {
					tIssueNumber = ((issueNumber - 1) / 3) * 3;
				}
				else if (i == 1) {
					tIssueNumber = ((issueNumber - 2) / 3) * 3 + 1;
				}
				else if (i == 2) {
					tIssueNumber = ((issueNumber - 3) / 3) * 3 + 2;
				}
				else if (i == 3) {
					// Slots 3 and 4 both show the middle issue. Cover4Obj and Cover5Obj are reset
					// to the middle place at double scale, which undoes any swipe in progress.
					tIssueNumber = issueNumber;
					Vector3 temppos;//the middle one
					temppos = Cover4Obj.transform.localPosition;
					temppos.x = COVER4_X;
					temppos.y = COVER4_Y;
					Cover4Obj.transform.localPosition = temppos;
					Cover4Obj.transform.eulerAngles = new Vector3(0,0,COVER4_ROT);
					Cover4Obj.transform.localScale = new Vector3(2,2,2);
				}
				else if (i == 4) {
					tIssueNumber = issueNumber;
					Vector3 temppos;//the middle one
					temppos = Cover5Obj.transform.localPosition;
					temppos.x = COVER5_X;
					temppos.y = COVER5_Y;
					Cover5Obj.transform.localPosition = temppos;
					Cover5Obj.transform.eulerAngles = new Vector3(0,0,COVER5_ROT);
					Cover5Obj.transform.localScale = new Vector3(2,2,2);
				}
				else if (i == 5) {
					tIssueNumber = ((issueNumber + 2) / 3) * 3 + 1;
				}
				else if (i == 6) {
					tIssueNumber = ((issueNumber + 1) / 3) * 3 + 2;
				}
				else if (i == 7) {
					tIssueNumber = ((issueNumber + 3) / 3) * 3;
				}
				
				int tStatus = PlayerProgress.GetIssueStatus(tIssueNumber);
				if (i == 3) {
					tMiddleStatus = tStatus;
				}
				
				// Locked issues get only the lock wrapper. Unlocked issues below status 21 get the
				// PartLocked wrapper over their cover gloss, and from 21 up the wrapper shows the
				// full cover.
				if (tStatus == -1) {//locked
					issueWrapperImage[i].sprite = IssueLocked;
					if (i == 3) {
						middleActive = false;
					}
				}
				else {//unlocked
				 	int randOrder = PlayerProgress.getIssueRandOrder(tIssueNumber);
					if (tStatus < 21) {
						issueWrapperImage[i].sprite = PartLocked;
						issueGlossImage[i].sprite = IssueCovers[randOrder];
					}
					else {
						issueWrapperImage[i].sprite = IssueCovers[randOrder];
						issueGlossImage[i].sprite = IssueCovers[randOrder];
					}
				}							
				
				// Every fifth issue (4, 9, 14, and so on) carries a bonus sticker.
				if (tIssueNumber % 5 == 4) {//it is a bonus
					BonusSticker[i].SetActive(true);
					setStickerAlpha(tIssueNumber, i);
				}
				else {
					BonusSticker[i].SetActive(false);
				}
			}
		}//end of for
		
//hide the star
		middleCircleStar.SetActive(false);
		
//show hide circles	
		if (IssueActive[0].activeSelf) {
			// Top circle gives the one-based range of issues above the middle: "1" alone when only
			// issue 0 is above, otherwise 1 to issueNumber.
			Circles[0].SetActive(true);
			string tStr;
			if (IssueActive[1].activeSelf) {
				tStr = Supersonic.TextHandler.GetString("issuesMess");//"Issues";
			}
			else {
				tStr = Supersonic.TextHandler.GetString("issueMess");//"Issue";
			}
			topTextCircles[0].text = tStr;
			tStr = "1";
			if (IssueActive[1].activeSelf) {
				tStr += " - "+issueNumber;
			}
			middleTextCircles[0].text = tStr;
		}
		else {
			Circles[0].SetActive(false);
		}
		//done with upper circle
		Circles[1].SetActive(true);
		topTextCircles[1].text = Supersonic.TextHandler.GetString("issueMess");//"Issue";
		// One-based number of the middle issue.
		middleTextCircles[1].text = ""+(issueNumber+1);
		//done with middle circle
		if (IssueActive[5].activeSelf) {
			// Bottom circle gives the one-based range below the middle: from issueNumber+2,
			// running to 50 when slot 7 is also shown.
			Circles[2].SetActive(true);
			string tStr;
			if (IssueActive[7].activeSelf) {
				tStr = Supersonic.TextHandler.GetString("issuesMess");//"Issues";
			}
			else {
				tStr = Supersonic.TextHandler.GetString("issueMess");//"Issue";
			}
			topTextCircles[2].text = tStr;
			tStr = ""+(issueNumber + 2);
			if (IssueActive[7].activeSelf) {
				tStr += " - 50";
			}
			middleTextCircles[2].text = tStr;
		}
		else {
			Circles[2].SetActive(false);
		}
	
//set bottom text	
		if (middleActive == false) {
			// A locked middle issue has no action text, and its circle is dimmed to half alpha.
			bottomTextMiddleCircle.text = "";
			CanvasGroup tempCircle = Circles[1].GetComponent<CanvasGroup>();
			tempCircle.alpha = 0.5f;
		}
		else {
			// A positive status offers play. Status 0 shows a price read from config under
			// "CostToOpen" plus the zero-based issue number, and a price of 0 shows as free
			// without the star.
			if (tMiddleStatus > 0) {
				bottomTextMiddleCircle.text = Supersonic.TextHandler.GetString("playMess"); //"PLAY!";
				bottomTextMiddleCircle.fontSize = 70;
			} else {//user must pay to play
				int tCost = Supersonic.ConfigHandler.GetInt("CostToOpen" + issueNumber);
				if (tCost == 0) {
                    bottomTextMiddleCircle.text = "COST FREE!";
                } else {
                    bottomTextMiddleCircle.text = "COST " + tCost + "     ";
                    middleCircleStar.SetActive(true);
                }
                bottomTextMiddleCircle.fontSize = 55;
			}
			CanvasGroup tempCircle = Circles[1].GetComponent<CanvasGroup>();
			tempCircle.alpha = 1.0f;
		}
	}
	
	/// <summary>
	/// Places obj at slot cover (0 to 7), shifted by ymove in y, with the slot's rotation and the
	/// given scale. It then records the slot's values in the start arrays at index. Slot numbers
	/// outside 0 to 7 move nothing but still record a rotation of 0.
	/// </summary>
	public void setStartVals(GameObject obj, int cover, float scale, float ymove, int index) {
		Vector3 temppos;
		temppos = obj.transform.localPosition;
		int tRot=0;
		if (cover == 0) {
			temppos.x = COVER1_X;
			temppos.y = COVER1_Y + ymove;
			tRot = COVER1_ROT;
			// Negative slot rotations are written as 360 plus the angle; for example, -3 becomes
			// 357. tRot keeps the signed value so that later interpolation runs through 0.
			if (COVER1_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER1_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER1_ROT);
			}
		}
		else if (cover == 1) {
			temppos.x = COVER2_X;
			temppos.y = COVER2_Y + ymove;
			tRot = COVER2_ROT;
			if (COVER2_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER2_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER2_ROT);
			}
		}
		else if (cover == 2) {
			temppos.x = COVER3_X;
			temppos.y = COVER3_Y + ymove;
			tRot = COVER3_ROT;
			if (COVER3_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER3_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER3_ROT);
			}
		}
		else if (cover == 3) {
			temppos.x = COVER4_X;
			temppos.y = COVER4_Y + ymove;
			tRot = COVER4_ROT;
			if (COVER4_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER4_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER4_ROT);
			}
		}
		else if (cover == 4) {
			temppos.x = COVER5_X;
			temppos.y = COVER5_Y + ymove;
			tRot = COVER5_ROT;
			if (COVER5_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER5_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER5_ROT);
			}
		}
		else if (cover == 5) {
			temppos.x = COVER6_X;
			temppos.y = COVER6_Y + ymove;
			tRot = COVER6_ROT;
			if (COVER6_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER6_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER6_ROT);
			}
		}
		else if (cover == 6) {
			temppos.x = COVER7_X;
			temppos.y = COVER7_Y + ymove;
			tRot = COVER7_ROT;
			if (COVER7_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER7_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER7_ROT);
			}
		}
		else if (cover == 7) {
			temppos.x = COVER8_X;
			temppos.y = COVER8_Y + ymove;
			tRot = COVER8_ROT;
			if (COVER8_ROT < 0) {
				obj.transform.eulerAngles = new Vector3(0,0,360+COVER8_ROT);
			} else {
				obj.transform.eulerAngles = new Vector3(0,0,COVER8_ROT);
			}
		}
		obj.transform.localPosition = temppos;
		
		obj.transform.localScale = new Vector3(scale, scale, scale);
		
		startX[index] = temppos.x;
		// Subtracting ymove again stores the slot's own y. The carried overshoot therefore counts
		// as progress already made in setMovingObjects.
		startY[index] = temppos.y - ymove;
		startRot[index] = tRot;
		startScale[index] = scale;
	}
	
	/// <summary>
	/// Records only the target slot's x, y, rotation and the given scale for index. Nothing is
	/// moved here.
	/// </summary>
	public void setFinishVals(int toCover, int index, float scale) {
		if (toCover == 0) {
			finishX[index] = COVER1_X;
			finishY[index] = COVER1_Y;
			finishRot[index] = COVER1_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 1) {
			finishX[index] = COVER2_X;
			finishY[index] = COVER2_Y;
			finishRot[index] = COVER2_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 2) {
			finishX[index] = COVER3_X;
			finishY[index] = COVER3_Y;
			finishRot[index] = COVER3_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 3) {
			finishX[index] = COVER4_X;
			finishY[index] = COVER4_Y;
			finishRot[index] = COVER4_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 4) {
			finishX[index] = COVER5_X;
			finishY[index] = COVER5_Y;
			finishRot[index] = COVER5_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 5) {
			finishX[index] = COVER6_X;
			finishY[index] = COVER6_Y;
			finishRot[index] = COVER6_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 6) {
			finishX[index] = COVER7_X;
			finishY[index] = COVER7_Y;
			finishRot[index] = COVER7_ROT;
			finishScale[index] = scale;
		}
		else if (toCover == 7) {
			finishX[index] = COVER8_X;
			finishY[index] = COVER8_Y;
			finishRot[index] = COVER8_ROT;
			finishScale[index] = scale;
		}
	}
	
	/// <summary>
	/// Prepares one upward step. The middle issue, on Cover4Obj, shrinks from the middle into top
	/// slot issueNumber mod 3, and issue issueNumber+1, on Cover5Obj, grows from a bottom slot into
	/// the middle.
	/// </summary>
	public void setStartPosUpSwipe(float ymove) {
		setStartVals(Cover4Obj, 3, 2.0f, ymove, 1);
		// Issue N goes to top slot N mod 3, the same slot setIssueCovers gives it once N is no
		// longer the middle.
		setFinishVals(issueNumber % 3, 1, 1.0f);

		if (issueNumber % 5 == 4) {//it is a bonus
			BonusSticker[3].SetActive(true);
			setStickerAlpha(issueNumber, 3);
		}
		else {
			BonusSticker[3].SetActive(false);
		}
		// Issue N+1 starts in the bottom slot that holds its remainder: slot 5 for remainder 1,
		// slot 6 for remainder 2, slot 7 for remainder 0.
		int divMod = issueNumber % 3;
		int whichCover = 0;
		if (divMod == 0) {
			whichCover = 5;
		}
		else if (divMod == 1) {
			whichCover = 6;
		}
		else if (divMod == 2) {
			whichCover = 7;
		}
		// At issue 49, start and finish are both the middle. setMovingObjects then sees a distance
		// of 0 and moves nothing.
		if (issueNumber == 49) {
			setStartVals(Cover5Obj, 4, 2.0f, 0.0f, 0);//keep in middle
		}
		else {
			setStartVals(Cover5Obj, whichCover, 1.0f, ymove, 0);
		}
		setFinishVals(4, 0, 2.0f);
		
//set the two back ground images
		int tIssueNumber=0;
		int tIssueCoverNum;
		
		// Pass 0 gives slot 4 the art of the incoming issue N+1. Pass 1 refills the bottom slot
		// that Cover5Obj leaves with issue N+4, which has the same remainder mod 3.
		for (int i=0; i < 2; i++) {
			if (i == 0) {
				tIssueNumber = issueNumber + 1;
				whichCover = 4;
			}
			else {
				tIssueNumber = issueNumber + 4;
				divMod = issueNumber % 3;
				if (divMod == 0) {
					whichCover = 5;
				}
				else if (divMod == 1) {
					whichCover = 6;
				}
				else if (divMod == 2) {
					whichCover = 7;
				}
			}
			// Past issue 49 the refilled bottom slot is hidden. Slot 4 instead falls back to issue
			// 49.
			if (tIssueNumber > 49 && i > 0) {
				IssueActive[whichCover].SetActive(false);
			}
			else {
				if (tIssueNumber > 49) {
					tIssueNumber = 49;
				}			
				if (tIssueNumber % 5 == 4) {//it is a bonus
					BonusSticker[whichCover].SetActive(true);
					setStickerAlpha(tIssueNumber, whichCover);
				}
				else {
					BonusSticker[whichCover].SetActive(false);
				}
				int tStatus = PlayerProgress.GetIssueStatus(tIssueNumber);
				if (tStatus == -1) {//locked
					issueWrapperImage[whichCover].sprite = IssueLocked;
				}
				else {//unlocked
				 	tIssueCoverNum = PlayerProgress.getIssueRandOrder(tIssueNumber);
					if (tStatus < 21) {
						issueWrapperImage[whichCover].sprite = PartLocked;
						issueGlossImage[whichCover].sprite = IssueCovers[tIssueCoverNum];
					}
					else {
						issueWrapperImage[whichCover].sprite = IssueCovers[tIssueCoverNum];
						issueGlossImage[whichCover].sprite = IssueCovers[tIssueCoverNum];
					}
				}							
			}
		}//end of for
		
		// Reorders the lower slots with the table setIssueCovers uses for issue N+1, the issue
		// that will be in the middle.
		int tMod = (issueNumber + 1) % 3;
		if (issueNumber < 49) {
			if (tMod == 0) {
				if (IssueActive[5].activeSelf) {
					IssueActive[5].transform.SetSiblingIndex(5);
				}
				if (IssueActive[6].activeSelf) {
					IssueActive[6].transform.SetSiblingIndex(4);
				}
				if (IssueActive[7].activeSelf) {
					IssueActive[7].transform.SetSiblingIndex(3);
				}
			}
			else if (tMod == 1) {
				if (IssueActive[5].activeSelf) {
					IssueActive[5].transform.SetSiblingIndex(3);
				}
				if (IssueActive[6].activeSelf) {
					IssueActive[6].transform.SetSiblingIndex(5);
				}
				if (IssueActive[7].activeSelf) {
					IssueActive[7].transform.SetSiblingIndex(4);
				}
			}
			else if (tMod == 2) {
				if (IssueActive[5].activeSelf) {
					IssueActive[5].transform.SetSiblingIndex(4);
				}
				if (IssueActive[6].activeSelf) {
					IssueActive[6].transform.SetSiblingIndex(3);
				}
				if (IssueActive[7].activeSelf) {
					IssueActive[7].transform.SetSiblingIndex(5);
				}
			}
		}
	//do the circles
		if (IssueActive[5].activeSelf) {
			// The bottom circle already shows the range that applies after the step, starting at
			// N+3 one-based.
			Circles[2].SetActive(true);
			string tStr;
			if (IssueActive[7].activeSelf) {
				tStr = "Issues";
			}
			else {
				tStr = "Issue";
			}
			topTextCircles[2].text = tStr;
			tStr = ""+(issueNumber + 3);
			if (IssueActive[7].activeSelf) {
				tStr += " - 50";
			}
			middleTextCircles[2].text = tStr;
		}
		else {
			Circles[2].SetActive(false);
		}
	}
	
	/// <summary>
	/// Prepares one downward step. Issue N-1, on Cover5Obj, grows from its top slot into the
	/// middle, and the middle issue, on Cover4Obj, shrinks into a bottom slot.
	/// </summary>
	public void setStartPosDownSwipe(float ymove) {
		// For N of 0, the C# remainder of -1 is -1, which is not a slot. That is why issue 0 keeps
		// Cover5Obj in the middle, which makes the distance 0.
		int divMod = (issueNumber - 1) % 3;
		if (issueNumber == 0) {
			setStartVals(Cover5Obj, 4, 2.0f, 0.0f, 0);//keep in middle
		}
		else {
			setStartVals(Cover5Obj, divMod, 1.0f, ymove, 0);
		}
		
		setFinishVals(4, 0, 2.0f);

		int whichCover;
		if (issueNumber == 0) {
			setStartVals(Cover4Obj, 3, 2.0f, 0.0f, 1);//bring down and scale up
			whichCover = 5;
		}
		else {
			setStartVals(Cover4Obj, 3, 2.0f, ymove, 1);//bring down and scale up
			// Issue N goes to bottom slot 5 + (N-1) mod 3. For example, N = 4 gives slot 5, whose
			// issues have remainder 1.
			whichCover = 5 + (issueNumber -1) % 3;
		}
		setFinishVals(whichCover, 1, 1.0f);//final resting place
		

		if (issueNumber % 5 == 4) {//it is a bonus
			BonusSticker[3].SetActive(true);
			setStickerAlpha(issueNumber, 3);
		}
		else {
			BonusSticker[3].SetActive(false);
		}
		
		
		int tIssueNumber=0;
		int whichCoverIndex=0;
		// Pass 0 gives slot 4 the art of the incoming issue N-1. Pass 1 refills the top slot that
		// Cover5Obj leaves with issue N-4, which has the same remainder mod 3.
		for (int i=0; i < 2; i++) {
			if (i == 0) {
				tIssueNumber = issueNumber - 1;
				whichCoverIndex = 4;
			}
			else {
				tIssueNumber = issueNumber - 4;
				divMod = issueNumber % 3;
				if (divMod == 0) {
					whichCoverIndex = 2;
				}
				else if (divMod == 1) {
					whichCoverIndex = 0;
				}
				else if (divMod == 2) {
					whichCoverIndex = 1;
				}
			}
			// Below issue 0 the refilled top slot is hidden. Slot 4 falls back to issue 0.
			if (tIssueNumber < 0 && i > 0) {
				IssueActive[whichCoverIndex].SetActive(false);
			}
			else {
				if (tIssueNumber < 0) {
					tIssueNumber = 0;
				}
				if (tIssueNumber % 5 == 4) {//it is a bonus
					BonusSticker[whichCoverIndex].SetActive(true);
					setStickerAlpha(tIssueNumber, whichCoverIndex);
				}
				else {
					BonusSticker[whichCoverIndex].SetActive(false);
				}
				int tStatus = PlayerProgress.GetIssueStatus(tIssueNumber);
				if (tStatus == -1) {//locked
					issueWrapperImage[whichCoverIndex].sprite = IssueLocked;
				}
				else {//unlocked
				 	int tIssueCoverNum = PlayerProgress.getIssueRandOrder(tIssueNumber);
					if (tStatus < 21) {
						issueWrapperImage[whichCoverIndex].sprite = PartLocked;
						issueGlossImage[whichCoverIndex].sprite = IssueCovers[tIssueCoverNum];
					}
					else {
						issueWrapperImage[whichCoverIndex].sprite = IssueCovers[tIssueCoverNum];
						issueGlossImage[whichCoverIndex].sprite = IssueCovers[tIssueCoverNum];
					}
				}							
			}
		}//end of for
		
		// Reorders the upper slots with the table setIssueCovers uses for issue N-1, the issue
		// that will be in the middle.
		int tMod = (issueNumber - 1) % 3;
		if (issueNumber > 0) {
			if (tMod == 0) {
				if (IssueActive[0].activeSelf) {
					IssueActive[0].transform.SetSiblingIndex(0);
				}				
				if (IssueActive[1].activeSelf) {
					IssueActive[1].transform.SetSiblingIndex(1);
				}				
				if (IssueActive[2].activeSelf) {
					IssueActive[2].transform.SetSiblingIndex(2);
				}				
			}
			else if (tMod == 1) {
				if (IssueActive[0].activeSelf) {
					IssueActive[0].transform.SetSiblingIndex(2);
				}
				if (IssueActive[1].activeSelf) {
					IssueActive[1].transform.SetSiblingIndex(0);
				}
				if (IssueActive[2].activeSelf) {
					IssueActive[2].transform.SetSiblingIndex(1);
				}
			}
			else if (tMod == 2) {
				if (IssueActive[0].activeSelf) {
					IssueActive[0].transform.SetSiblingIndex(1);
				}
				if (IssueActive[1].activeSelf) {
					IssueActive[1].transform.SetSiblingIndex(2);
				}
				if (IssueActive[2].activeSelf) {
					IssueActive[2].transform.SetSiblingIndex(0);
				}		
			}
		}
		
	//do the circles
		if (IssueActive[0].activeSelf) {
			Circles[0].SetActive(true);
			string tStr;
			if (IssueActive[1].activeSelf) {
				tStr = "Issues";
			}
			else {
				tStr = "Issue";
			}
			topTextCircles[0].text = tStr;
			tStr = "1";
			if (IssueActive[1].activeSelf) {
				// The top circle already shows the range that applies after the step, from 1 to
				// N-1.
				tStr += " - "+(issueNumber-1);
			}
			middleTextCircles[0].text = tStr;
		}
		else {
			Circles[0].SetActive(false);
		}
	}
	
	/// <summary>
	/// Uses Cover5Obj's y as the progress of the whole step. It moves Cover5Obj's x, scale and
	/// rotation, and all of Cover4Obj's place, scale and rotation, that same share of the way from
	/// start to finish.
	/// </summary>
	public void setMovingObjects() {
		float dtl;
		if (startY[0] > finishY[0]) {
			dtl = startY[0] - finishY[0];
		}
		else {
			dtl = finishY[0] - startY[0];
		}
		// Start equal to finish (the edge cases at issue 0 and 49) would divide by zero, so
		// nothing moves.
		if (dtl == 0) {//no movement
			return;
		}
//figure out percent for first version
		Vector3 temppos;
		temppos = Cover5Obj.transform.localPosition;
		float tCurrLen;
		if (temppos.y > startY[0]) {
			tCurrLen = temppos.y - startY[0];
		}
		else {
			tCurrLen = startY[0] - temppos.y;
		}
		// Percent travelled. For example, on a downward step from COVER3_Y 620 to -32 the distance
		// is 652, and at y 294 the percent is 50: scale 1 to 2 gives 1.5, and rotation 8 to 2
		// gives 5.
		float tper = tCurrLen * 100 / dtl;
//set up move
		dtl = startX[0] - finishX[0];
		tCurrLen = startX[0] - dtl * tper/100;
		temppos.x = tCurrLen;
		Cover5Obj.transform.localPosition = temppos;
//scale x and y
		dtl = startScale[0] - finishScale[0];
		tCurrLen = startScale[0] - dtl * tper/100;
		Cover5Obj.transform.localScale = new Vector3(tCurrLen,tCurrLen,tCurrLen);
//set the rotation
		dtl = startRot[0] - finishRot[0];
		tCurrLen = startRot[0] - dtl * tper/100;
		// Negative interpolated angles are mapped into 0 to 360 in the same way as in
		// setStartVals.
		if (tCurrLen < 0) {
			Cover5Obj.transform.eulerAngles = new Vector3(0,0,360+tCurrLen);
		}
		else {
			Cover5Obj.transform.eulerAngles = new Vector3(0,0,tCurrLen);
		}
//do cover 4
		temppos = Cover4Obj.transform.localPosition;
		// Cover4Obj's y is driven by the same percent rather than by ySpeed, so both covers arrive
		// together.
		dtl = startY[1] - finishY[1];
		tCurrLen = startY[1] - dtl * tper/100;
		temppos.y = tCurrLen;
//set up move
		dtl = startX[1] - finishX[1];
		tCurrLen = startX[1] - dtl * tper/100;
		temppos.x = tCurrLen;
		Cover4Obj.transform.localPosition = temppos;
//scale x and y
		dtl = startScale[1] - finishScale[1];
		tCurrLen = startScale[1] - dtl * tper/100;
		Cover4Obj.transform.localScale = new Vector3(tCurrLen,tCurrLen,tCurrLen);
//set the rotation
		dtl = startRot[1] - finishRot[1];
		tCurrLen = startRot[1] - dtl * tper/100;
		if (tCurrLen < 0) {
			Cover4Obj.transform.eulerAngles = new Vector3(0,0,360+tCurrLen);
		}
		else {
			Cover4Obj.transform.eulerAngles = new Vector3(0,0,tCurrLen);
		}
	}
	
	public int getIssueSelected() {
		return issueNumber;
	}
	
	/// <summary>
	/// Counts unlocked issues from 0 up to the first locked one, then steps back one. For example,
	/// issues 0 to 3 unlocked and issue 4 locked gives 3. If issue 0 is locked the result is -1.
	/// </summary>
	public void setIssueNumberToLastOpenIssue() {
		issueNumber = 0;
		for (int i=0; i < PlayerProgress.MAXISSUES; i++) {
			int tStatus = PlayerProgress.GetIssueStatus(i);
			if (tStatus == -1) {
				break;
			}
			issueNumber++;
		}
		issueNumber--;//this way this screen shows a unlocked issue in the middle
	}
}
