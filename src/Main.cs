using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using System;
using Supersonic;
using IAP;


using Common.Support;

public class Main : MonoBehaviour
	, IControlPanelDrawer
	, IControlPanelEventHandler
{
	public static int NUM_QUESTIONS_PER_ISSUE = 10;
	public static int NUM_EXTRA_QUESTIONS_PER_SPECIAL = 5;

	// == IControlPanelEventHandler Start ======================================
	void IControlPanelEventHandler.OnEvent(ControlPanelEvent e)
	{
	}

	// == IControlPanelEventHandler End ========================================

	// == IControlPanelDrawer Start ========================================
	void IControlPanelDrawer.Draw(Rect rect)
	{
		float	usedFrac		= 0.1f;

		if(GUILayout.Button("Do Something", CP.LO(1.0f, usedFrac)))
		{
		}

		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("Do Something", CP.LO(0.5f, usedFrac)))
		{
		}

		if(GUILayout.Button("Do Something", CP.LO(0.5f, usedFrac)))
		{
		}

		GUILayout.EndHorizontal();
	}
	// == IControlPanelDrawer End ========================================

	public enum PRODUCTSStatus
	{
		PRODUCTS_KICK_FAIL = 0,
		PRODUCTS_GETTING_PRODUCTS,
		PRODUCTS_FAIL,
		PRODUCTS_SUCCESS,
	}

	public Camera referenceCamera;
	public float realAspectRatio;
	public float realorthographicSize;
	public float orthosizescalefactor;

	public float musicVolume;
	public float sfxVolume;
	public string userID;

	public PRODUCTSStatus requestProductsStatus;
	public string[] productIds;

	public bool requestPurchaseOK;
	public PurchaseResult requestPurchaseResult;

	public ProductList allProducts = new ProductList();


	public enum GameType
	{
		Game_Type_1 = 0,
		Game_Type_2 = 1,
		Game_Type_3 = 2,
		Game_Type_4 = 3,
		Game_Type_5 = 4,
		Game_Type_6 = 5,
		Game_Type_7 = 6,
	}

	public struct gamedata
	{
		public int[] questionList;
		public GameType[] type;

		public int	numInTypeList;
		public int num;

		public int correctAnswerButton1;
		public int correctAnswerButton2;
		public int correctAnswerButton3;

		public int numQuestionsThisGame;
	}

	public GameObject IssueSelect2;
	public GameObject GameScreen1;
	public GameObject GameScreen2;
	public GameObject GameScreen3;
	public GameObject GameScreen4;
	public GameObject GameScreen5;
	public GameObject GameScreen6;
	public GameObject GameScreen7;
	public GameObject GameScreenComponents;
	public GameObject LeftBlock;
	public GameObject RightBlock;
	public GameObject MenuBar;
	public GameObject MenuBarBackButton;
	public GameObject FactBox;
	public GameObject TouchBox;
	public GameObject Nugget1;
	public GameObject Nugget2;
	public GameObject Nugget3;
	public GameObject NuggetHintObject;
	public GameObject LetterButtons;
	public GameObject MenuStarButton;
	public GameObject SaleSunburstTopMenu;
	public bool	showChartboost;
	public bool	showingChartboost;
	public GameObject StarCost;
	public GameObject CoinCost;
	public Text FactBoxText;
	public Text numCoinsText;
	public Text numNuggetsText;
	public GameObject numCoinsTextObject;
	public GameObject numStarsTextObject;
	public float coinStarTimeDelta;
	public GameObject plus1CoinObject;
	public GameObject plus1CoinTimeObject;
	public GameObject plus1StarObject;
	public GameObject plus1StarTimeObject;
	public GameType	currentGameType;
	public bool pausePressed;

	public bool nextQuestionFlag;
	public bool screenTouched;
	public gamedata GameData;
	public float waitNextQuestion;

	public int backToIssueSelectFlag;

	public bool AllowTopMenuReturn = true;

	public bool allowRateApp;
	public bool AchievementPerCentChange;
	public GameObject RewardStars;




	public GameObject WatchedVideoAdRewardStars;
	public GameObject WatchedVideoAdRewardCoins;
	public Text RewardNumCoins;
	public Text RewardNumStars;

	public int HoldActivityStatus = 0;
	public bool allowTakeOffFact = false;
	public bool	subGameCorrectAnswerGivenFlag = false;
	public int AllowOfferOrAchievementStatus = 0;
	public bool startedAMA = false;
	public int TouchSelectThisIssueStatus = 0;
	// == Enumeration Definitions ==============================================
	public enum	flurryEvent
	{
		// -- General ---------------------------------------------------------
		FE_CHARTBOOST_INTERSTITIAL_CLICK = 0,		///< The ChartBoost came up and clicked
		FE_FACEBOOK_LIKE,							///< The Facebook like is done
		FE_PURCHASE_MADE,							///< A purchase was made
		FE_COINS_PURCHASED_ITEM1,				
		FE_COINS_PURCHASED_ITEM2,				
		FE_COINS_PURCHASED_ITEM3,

		FE_STARS_PURCHASED_ITEM1,			
		FE_STARS_PURCHASED_ITEM2,
		FE_STARS_PURCHASED_ITEM3,	
		FE_WATCHED_AD_STARS,						///< A player watches an ad for stars
		FE_WATCHED_AD_COINS,						///< A player watches an ad for coins
		FE_RATED,									///< A player Rates the app
		FE_MORE_GAMES_CLICKED,						///< The more games button is pressed on TJ
		FE_STORE_MENU_CLICKED,						///< The store menu button is clicked
		FE_STORE_COINS_CLICKED,						///< The coin button in store is clicked
		FE_STORE_STARS_CLICKED,						///< The star button in the store is clicked
		FE_ISSUE_COMPLETED,							///< The player finishes an Issue
		FE_DAILY_REWARD1,							///< 1st card is picked in the daily reward
		FE_DAILY_REWARD2,							///< 2st card is picked in the daily reward
		FE_DAILY_REWARD3,							///< 3st card is picked in the daily reward
		FE_DAILY_REWARD4,							///< 4st card is picked in the daily reward
		FE_DAILY_REWARD5,							///< 5st card is picked in the daily reward
		FE_ACHIEVEMENT_COMPLETED,					///< The number of Achievements the player has (unlocked)
		FE_SPECIAL_CLICKED,							///< A special offer is clicked
		FE_COINS_CLICKED,							///< Coins are clicked
		FE_STARS_CLICKED,							///< Stars are clicked
	}

	// == Properties Defintions ================================================
	public static Main comp
	{
		get
		{
			return m_component;
		}
	}

	// == Methods ==============================================================

	private void Awake()
	{
		m_component = this;



		GameData.questionList = new int[NUM_QUESTIONS_PER_ISSUE + NUM_EXTRA_QUESTIONS_PER_SPECIAL];
		GameData.type = new GameType[NUM_QUESTIONS_PER_ISSUE + NUM_EXTRA_QUESTIONS_PER_SPECIAL];

		// Keep our ortho size at the one that works best for the iPhone 4 phone
		realAspectRatio = referenceCamera.aspect;
		float screenSizeAt4 = 0.666667f;
		float scalefactor = screenSizeAt4 / referenceCamera.aspect;

		orthosizescalefactor = scalefactor;
		if(orthosizescalefactor > 1f)
		{
			realorthographicSize = referenceCamera.orthographicSize;
			scalefactor = scalefactor * referenceCamera.orthographicSize;
			referenceCamera.orthographicSize = scalefactor;
		}
		else
		{
			if(referenceCamera.aspect < screenSizeAt4)
			{
				referenceCamera.aspect = screenSizeAt4;
			}
			realorthographicSize = referenceCamera.orthographicSize;
		}

		UnityEngine.Application.targetFrameRate = 60;

	}


	void Start()
	{

		// We do this to get our initial balance

		TJSystem.onCurrencyBalanceReceived += (bool success, string s, int amount) => {
			if (success)
			{
				if(amount > 0)
				{
					PlayerProgress.UpdateCoins(amount);
					PlayerProgress.ForcePrefsSave();
					TJManager.system.SpendCurrency(amount);

					if(Popup.comp.isPopupActive())
					{
						Popup.comp.forceUpdateNumber = true;
					}
				}
			}
		};

		FB.Init(null, null, null);

		GameData.num = 0;
		waitNextQuestion = 0;
		coinStarTimeDelta = 0;
		HoldActivityStatus = 0;
		PlayerProgress.DecideAorBConsideringSaveState();

		SetupAllExternalData();

		PlayerProgress.LoadProgress();
		PlayerProgress.SetupSaleIfRequired();

		Questions.comp.makeIssueList();

		setCoinAndStarText();


		StartCoroutine(IAPInit());

		RateThisApp.onRateNowOk += () => {
			PlayerProgress.SetNoMoreRateThisApp();
			PlayerProgress.UpdateStars(Supersonic.ConfigHandler.GetInt("rateusRewardStars"));
			comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_RATED);
		};



		StartCoroutine(FAABootStuff());
		StartCoroutine(SocialGamingInit());


		showingChartboost = false;
		showChartboost = false;



		StartCoroutine(TapJoyInit());

		TJSystem.onPlacementClosed += _ =>
		{
			TJManager.system.RequestCurrencyBalance();
			TJManager.system.RequestPlacement("offerwall");
			StartCoroutine(RequestTJPoints());
		};

		StartCoroutine(VungleInit());

		StartCoroutine(UAdsInit());

		if( Boot.instance != null )
		{
			Boot.instance.PlayButton.SetActive(true);
		}

		else
		{
			ButtonPresses.comp.startPressed();
		}
	}

	private IEnumerator SocialGamingInit()
	{
		while( SocialGamingManager.system == null )
		{
			yield return null;
		}

		Debug.Log( "AW OUT Social Gaming Init" );
		SocialGamingManager.system.Init();
	}

	private IEnumerator TapJoyInit()
	{
		while(TJManager.system == null)
		{
			yield return null;
		}

		TJManager.system.Init();

		// Wait till its ready
		while(TJManager.system.isInitialised == false)
		{
			yield return null;
		}

		yield return null;

		TJManager.system.RequestCurrencyBalance();
		TJManager.system.RequestPlacement("offerwall");
	}

	private IEnumerator RequestTJPoints()
	{
		yield return new WaitForSeconds(3f);
		Debug.Log("REQUEST TJ POINTS 2");
		while(TJManager.system.RequestCurrencyBalance() == false)
		{
			yield return null;
		}

		yield return new WaitForSeconds(10f);

		Debug.Log("REQUEST TJ POINTS 3");
		while(TJManager.system.RequestCurrencyBalance() == false)
		{
			yield return null;
		}

		yield return new WaitForSeconds(20f);

		Debug.Log("REQUEST TJ POINTS 4");
		while(TJManager.system.RequestCurrencyBalance() == false)
		{
			yield return null;
		}
	}

	private IEnumerator UAdsInit()
	{
		while(Common.UAdsManager.system == null)
		{
			yield return null;
		}

		Common.UAdsManager.system.Init(null);
	}
	private IEnumerator VungleInit()
	{
		while(VGLManager.system == null)
		{
			yield return null;
		}

		int vgender = PlayerProgress.GetVungleGender();
		int vage = PlayerProgress.GetVungleAge();

		string userId = SystemInfo.deviceUniqueIdentifier;

		VGL.Gender gender = VGL.Gender.Female;
		if(vgender == 0)
		{
			gender = VGL.Gender.Unknown;
		}
		if(vgender == 1)
		{
			gender = VGL.Gender.Male;
		}

		if(vage != 0)
		{
			VGLManager.system.Init(userId, gender, vage);
		}
		else
		{
			VGLManager.system.Init(userId, gender);
		}
	}


	private IEnumerator FAABootStuff()
	{
		yield return new WaitForSeconds(1f);
		userID = SystemInfo.deviceUniqueIdentifier;
		FAAManager.system.SetUserInfo( userID, null, null );

	}

	private void StartAMA()
	{
		startedAMA = true;

		if(PlayerProgress.GetNoAdverts() == 0)
		{
			AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Bottom, onAMACompletion);
			StartCoroutine(AMAChangeBottomBanner());
		}
	}

	public void onAMACompletion(bool success)
	{
	}

	private IEnumerator AMAChangeBottomBanner()
	{
		while( true )
		{
			yield return new WaitForSeconds( 30f );
			
			if( PlayerProgress.GetNoAdverts() == 1 )
			{
				if( AMAManager.system.isShowingBanner )
				{
					AMAManager.system.RemoveBanner();
					break;
				}
				else if( AMAManager.system.isLoadingBanner == false )
				{
					break;
				}
			}
			else
			{
				if( AMAManager.system.isShowingBanner == false && AMAManager.system.isLoadingBanner == false )
				{
					AMAManager.system.LoadAndShowBanner( AMA.BannerPosition.Bottom, onAMACompletion );
				}
				else if( AMAManager.system.isShowingBanner )
				{
					AMAManager.system.RemoveBanner();
 					AMAManager.system.LoadAndShowBanner( AMA.BannerPosition.Bottom, onAMACompletion );
				}
			}
		}
	}

 	public void onShowingCBMainInterstitialCompleted()
	{
		showChartboost = false;
		showingChartboost = false;
	}

	public void onShowingCBMoreAppsCompleted()
	{
	}

	public void OnCBCacheMoreAppsCompleted( bool success )
	{
	}

	public void SetupAllExternalData()
	{
		string textFileName;
		if(PlayerProgress.GetAorB() == 0)
		{
			textFileName = Data.instance.GetText("CN_Text");
		}
		else
		{
			textFileName = Data.instance.GetText("CN_Text_B");
		}
		TextHandler.SetUpTextFile(textFileName, "ENGLISH");
		TextDataCreator.comp.setupText();

		ReloadConfig();


		Achievements.comp.setupAchievements();
		Exchange.comp.setupExchange();
		Questions.comp.setupQuestions();
	}

	public void ReloadConfig()
	{
		string configFileName;
		if(PlayerProgress.GetAorB() == 0)
		{
			configFileName = "CN_Config";
		}
		else
		{
			configFileName = "CN_Config_B";
		}

		ConfigHandler.Init(Data.instance.GetText(configFileName));

	}

	private IEnumerator IAPInit()
	{
		// We wait a little bit so we actually see the picture on PlayerProgress load
		yield return new WaitForSeconds(1f);

		// MAke our productID strings
		productIds = new string[Exchange.comp.HowManyItems()];
		for(int loop = 0; loop < Exchange.comp.HowManyItems(); ++loop)
		{
			productIds[loop] = Exchange.comp.GetItemID(loop);
		}

#if !UNITY_EDITOR
		doRequestProducts();
#endif

	}

	public void doRequestProducts()
	{
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;
		if(IAPManager.system.Request(productIds, OnRequestCompleted))
		{
			if((requestProductsStatus != PRODUCTSStatus.PRODUCTS_SUCCESS) &&
			   (requestProductsStatus != PRODUCTSStatus.PRODUCTS_FAIL))
			{
				requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;
			}

		}
	}
	public void OnRequestCompleted(bool success, string error, ProductList products)
	{
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;

		if(products.Count == 0)
		{
			success = false;
		}

		if (success)
		{

			if(!AndroidUtils.isAmazonBuild)
			{
				// We check our play case
				foreach(Product p in products)
				{
					if(Exchange.comp.getConsumableFromProductID(p.id))
					{
						p.isConsumable = true;
					}
					else
					{
						p.isConsumable = false;
					}

					if(p.purchaseState != null)
					{
						if(p.purchaseState == PurchaseState.Purchased)
						{
							if(p.id == "drq.iap.special.removeads")
							{
								PlayerProgress.SetNoAdverts();
							}

						}
					}
				}
			}

			allProducts = products;
			requestProductsStatus = PRODUCTSStatus.PRODUCTS_SUCCESS;
		}
	}

	public bool doWeHaveOurProducts()
	{
		if(requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
		{
			return true;
		}
		return false;
	}

	public void OnPurchaseCompleted(PurchaseResult result, string error, Transaction transaction)
	{
		// we use our instance var to signal our main thread to take over
		// and access the Unity framework
		requestPurchaseOK = true;
		requestPurchaseResult = result;
	}

	public void setCoinAndStarText()
	{
		numCoinsText.text = "" + PlayerProgress.GetNumCoins();
		numNuggetsText.text = "" + PlayerProgress.GetNumStars();

		Vector3 lp = numCoinsTextObject.transform.localPosition;
		Vector3 sp = numStarsTextObject.transform.localPosition;

		lp.y = -5f;
		sp.y = -5f;

		if(PlayerProgress.GetNumCoins() >= 25)
		{
			plus1CoinObject.SetActive(false);
			plus1CoinTimeObject.SetActive(false);
		}
		else
		{
			plus1CoinObject.SetActive(true);
			plus1CoinTimeObject.SetActive(true);
			lp.y = 20f;
		}

		if(PlayerProgress.GetNumStars() >= 50)
		{
			plus1StarObject.SetActive(false);
			plus1StarTimeObject.SetActive(false);
		}
		else
		{
			plus1StarObject.SetActive(true);
			plus1StarTimeObject.SetActive(true);
			sp.y = 20f;
		}

		numCoinsTextObject.transform.localPosition = lp;
		numStarsTextObject.transform.localPosition = sp;
	}

	public void setTimeToNextCoinOrStarText(int starorcoin)
	{
		if(starorcoin == 0)
		{
			if(PlayerProgress.GetNumStars() >= 50)
			{
				return;
			}
			Text t = plus1StarTimeObject.GetComponent<Text>();
			t.text = getTimeStringSmall(comp.getMinutesToNextNugget(), comp.getSecondsToNextNugget());
		}
		else
		{
			if(PlayerProgress.GetNumCoins() >= 25)
			{
				return;
			}
			Text t = plus1CoinTimeObject.GetComponent<Text>();
			t.text = getTimeStringSmall(comp.getMinutesToNextCoin(), comp.getSecondsToNextCoin());
		}
	}

	public string getTimeStringSmall(int minutes, int seconds)
	{
		string part1 = "" + minutes;
		string part2;
		if(seconds < 10)
		{
			part2 = "0" + seconds;
		}
		else
		{
			part2 = "" + seconds;
		}
		return part1 + ":" + part2;
	}

	void Update()
	{
		if( Boot.instance != null )
		{
			return;
		}

		PlayerProgress.SaveProgress();

		coinStarTimeDelta += Time.deltaTime;
		while(coinStarTimeDelta >= 1f)
		{
			coinStarTimeDelta -= 1f;
			PlayerProgress.DecCoinAndStarTime();

		}

		if(oldStarTime != getStarTime())
		{
			oldStarTime = getStarTime();
			setTimeToNextCoinOrStarText(0);
		}
		if(oldCoinTime != getCoinTime())
		{
			oldCoinTime = getCoinTime();
			setTimeToNextCoinOrStarText(1);
		}


		if(HoldActivityStatus != 0)
		{
			if(SelectIssue2.comp.issueNumber == 49)
			{
				HoldActivityStatus = 0;
			}

			if(HoldActivityStatus == 1)
			{
				return;
			}
			else if(HoldActivityStatus == 2)
			{
				SelectIssue2.comp.beingTouched = false;
				SelectIssue2.comp.setStartPosUpSwipe(0);
				SelectIssue2.comp.moveStatus = 3;
				SelectIssue2.comp.ySpeed = SelectIssue2.Y_SCROLL_SPEED_STOP_VAL/2;
				HoldActivityStatus = 3;
			}

			if(HoldActivityStatus == 3)
			{
				return;
			}

		}

		// We test to see whether we can enable our offers and things
		if(PlayerProgress.GetIssueStatus(3) == -1)
		{
			showChartboost = false;
			showingChartboost = false;
		}

		if(startedAMA == false && PlayerProgress.GetIssueStatus(3) > -1)
		{
			StartAMA();
		}

		if(PlayerProgress.GetNoAdverts() == 0)
		{
			if(showChartboost == true && !Popup.comp.isPopupActive() && CBManager.system.IsInterstitialCached("LevelComplete") )
			{
				showChartboost = false;
				showingChartboost = true;
				CBManager.system.ShowInterstitial( "LevelComplete", onShowingCBMainInterstitialCompleted );
			}
		}
		else
		{
			showChartboost = false;
			showingChartboost = false;
		}
		// Test to see if an achievment has been won or level up
		if(Achievements.comp.checkAchievementStatus == 1 && showingChartboost == false && 
		   AllowOfferOrAchievementStatus == 0)
		{
			if(Achievements.comp.seeIfAchievement() == false)
			{
				Achievements.comp.checkAchievementStatus = 0;

				GameCenterReportManager();
				AchievementPerCentChange = false;
			}
			else
			{
				Achievements.comp.checkAchievementStatus = 2;	// We have a achievement trigger
			}
		}


		if(IssueSelect2.activeSelf)
		{
			if(AllowOfferOrAchievementStatus == 0)
			{
				if(Achievements.comp.checkAchievementStatus == 0 && !Popup.comp.isPopupActive() && !showingChartboost)
				{
					DealWithGivingDailyRewards();
					if(!Popup.comp.isPopupActive() && allowRateApp )
					{	
						DealWithRateThisApp();
						allowRateApp = false;
					}
				}

				if(Achievements.comp.checkAchievementStatus == 0 && !Popup.comp.isPopupActive() && !showingChartboost)
				{
					SeeIfPromoteASaleOrSpecialOfferPopup();
				}
			}
		}
		else
		{
			showChartboost = false;
		}

		if(nextQuestionFlag == true)
		{
			nextQuestionFlag = false;
			++GameData.num;
			if(GameData.num > GameData.numQuestionsThisGame - 1)
			{
				GameData.num = 0;
				Popup.comp.bringonPopup(Popup.popuplist.POPUP_COMPLETED_ISSUE);
				comp.MenuBarBackButton.SetActive(false);
				StartCoroutine(Music.instance.PauseTuneTimed(4f));
				Sfx.instance.Play("fanfare4");
			}
			else
			{
				IssueQuestion.comp.setUpQuestion();
				comp.AllowTopMenuReturn = true;
				comp.MenuBarBackButton.SetActive(true);
			}
		}

		if(backToIssueSelectFlag == 2)
		{
			backToIssueSelectFlag = 0;
			IssueSelect2.SetActive(true);
			HoldActivityStatus = 1;
			SelectIssue2.comp.setIssueCovers();
			Achievements.comp.checkAchievementStatus = 1;
			SeeIfSaleOfferSunburstShown();
			if((SelectIssue2.comp.getIssueSelected() % 5) == 4)
			{
				allowRateApp = true;
			}
			else
			{
				allowRateApp = false;
			}
			showChartboost = true;

			Music.instance.currentTune = Music.Tunes.SELECT_ISSUE_TUNE;
		}
	}

	public void SeeIfSaleOfferSunburstShown()
	{
		if(PlayerProgress.AreWeDoingSaleOrOffer() && !SaleSunburstTopMenu.activeSelf)
		{
			SaleSunburstTopMenu.SetActive(true);
			Text t = SaleSunburstTopMenu.GetComponentInChildren<Text>();
			if(PlayerProgress.AreWeDoingSale())
			{
				t.text = TextHandler.GetString("sale2Mess");
			}
			else
			{
				t.text = TextHandler.GetString("offerMess");
			}
		}
	}

	public void BackToSelectIssue()
	{
		backToIssueSelectFlag = 0;
		nextQuestionFlag = false;
		IssueSelect2.SetActive(true);
		SelectIssue2.comp.setIssueCovers();
		Achievements.comp.checkAchievementStatus = 1;
		showChartboost = true;
		SeeIfSaleOfferSunburstShown();

		Music.instance.currentTune = Music.Tunes.SELECT_ISSUE_TUNE;
	}


	private void DealWithRateThisApp()
	{
		if(PlayerProgress.GetNoMoreRateThisApp() == false)
		{
			RateThisApp.instance.RateNow();
		}
	}

	public int getDailyRewardFromConfig()
	{
		int response = Supersonic.ConfigHandler.GetInt("day1rewards");
		int k = PlayerProgress.GetTodaysDayNum() + 1;
		if(k == 2)
		{
			response = Supersonic.ConfigHandler.GetInt("day2rewards");
		}
		if(k == 3)
		{
			response = Supersonic.ConfigHandler.GetInt("day3rewards");
		}
		if(k == 4)
		{
			response = Supersonic.ConfigHandler.GetInt("day4rewards");
		}
		if(k == 5)
		{
			response = Supersonic.ConfigHandler.GetInt("day5rewards");
		}

		return response;
	}

	static Main m_component;

	private void	DealWithGivingDailyRewards()
	{
		if(SeeIfDailyRewardToBeGiven() == true)
		{

			// We tell the system that we still need to give the facebook/twitter banner
			PlayerProgress.SetAllowFacebookReward(1);
			PlayerProgress.SetAllowTwitterReward(1);


			Popup.comp.bringonPopup(Popup.popuplist.POPUP_DAILYREWARD);

			LocalNotifications.instance.CancelAll();
			Main.SetupStandardLocalNotifications();

			if(areweDoingStarDailyReward())
			{
				PlayerProgress.UpdateStars(getDailyRewardFromConfig());
			}
			else
			{
				PlayerProgress.UpdateCoins(getDailyRewardFromConfig());
			}


			int k = PlayerProgress.GetTodaysDayNum() + 1;
			if(k == 1)
			{
				setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_DAILY_REWARD1);
			}
			if(k == 2)
			{
				setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_DAILY_REWARD2);
			}
			if(k == 3)
			{
				setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_DAILY_REWARD3);
			}
			if(k == 4)
			{
				setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_DAILY_REWARD4);
			}
			if(k == 5)
			{
				setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_DAILY_REWARD5);
			}

			DateTime dt = DateTime.Now;
			int todayday = (365 * dt.Year) + dt.DayOfYear;

			int todaysrewardnum = PlayerProgress.GetTodaysDayNum() + 1;
			if(todaysrewardnum == 5)
			{
				todaysrewardnum = 0;

				// This sets the number of iterations on the dailyrewards
				int numRewardIterations = PlayerProgress.GetNumRewardIterations() + 1;
				PlayerProgress.SetNumRewardIterations(numRewardIterations);
			}

			PlayerProgress.SetTodaysDayNum(todaysrewardnum);
			PlayerProgress.SetLastPlayDate(todayday);


		}
	}

	private bool SeeIfDailyRewardToBeGiven()
	{
		DateTime dt = DateTime.Now;
		int todayday = (365 * dt.Year) + dt.DayOfYear;

		int lastplaydate = PlayerProgress.GetLastPlayDate();
		// First time playing test
		if(lastplaydate == 0)
		{
			PlayerProgress.SetLastPlayDate(todayday);
			return false;
		}

		if(todayday > lastplaydate)
		{
			return true;
		}

		return false;
	}



	public bool areweDoingStarDailyReward()
	{
		// All daily rewards are star rewards
		return true;
	}
	public void setUpFlurryAnalyticsEvent(flurryEvent fEvent)
	{
		FAA.EventParameters eventParams = new FAA.EventParameters();
		eventParams.Add("playerID", userID);
		eventParams.Add("AorB", "" + PlayerProgress.GetAorB());
		eventParams.Add("ABTestNumber", "" + PlayerProgress.ABTestNumber);

		bool starDailyReward = areweDoingStarDailyReward();
		int numrewarditerations = PlayerProgress.GetNumRewardIterations();

		switch(fEvent)
		{
		case flurryEvent.FE_CHARTBOOST_INTERSTITIAL_CLICK:
			FAAManager.system.LogEvent("FE_CHARTBOOST_INTERSTITIAL_CLICK", eventParams, false);
			break;
		case flurryEvent.FE_MORE_GAMES_CLICKED:
			FAAManager.system.LogEvent("FE_MORE_GAMES_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_ISSUE_COMPLETED:
			eventParams.Add("Issue completed", "" + SelectIssue2.comp.getIssueSelected());
			FAAManager.system.LogEvent("FE_ISSUE_COMPLETED", eventParams, false);
			break;
		case flurryEvent.FE_DAILY_REWARD1:
			if(starDailyReward)
			{
				eventParams.Add("Star reward", "" + Supersonic.ConfigHandler.GetInt("day1rewards"));
				eventParams.Add("Total stars", "" + PlayerProgress.GetNumStars());
			}
			else
			{
				eventParams.Add("Coin reward", "" + Supersonic.ConfigHandler.GetInt("day1rewards"));
				eventParams.Add("Total coins", "" + PlayerProgress.GetNumCoins());
			}
			string eventName = "FE_DAILY_REWARD" + ((numrewarditerations * 5)+1);
			FAAManager.system.LogEvent(eventName, eventParams, false);
			break;
		case flurryEvent.FE_DAILY_REWARD2:
			if(starDailyReward)
			{
				eventParams.Add("Star reward", "" + Supersonic.ConfigHandler.GetInt("day2rewards"));
				eventParams.Add("Total stars", "" + PlayerProgress.GetNumStars());
			}
			else
			{
				eventParams.Add("Coin reward", "" + Supersonic.ConfigHandler.GetInt("day2rewards"));
				eventParams.Add("Total coins", "" + PlayerProgress.GetNumCoins());
			}
			eventName = "FE_DAILY_REWARD" + ((numrewarditerations * 5)+2);
			FAAManager.system.LogEvent(eventName, eventParams, false);
			break;
		case flurryEvent.FE_DAILY_REWARD3:
			if(starDailyReward)
			{
				eventParams.Add("Star reward", "" + Supersonic.ConfigHandler.GetInt("day3rewards"));
				eventParams.Add("Total stars", "" + PlayerProgress.GetNumStars());
			}
			else
			{
				eventParams.Add("Coin reward", "" + Supersonic.ConfigHandler.GetInt("day3rewards"));
				eventParams.Add("Total coins", "" + PlayerProgress.GetNumCoins());
			}
			eventName = "FE_DAILY_REWARD" + ((numrewarditerations * 5)+3);
			FAAManager.system.LogEvent(eventName, eventParams, false);
			break;
		case flurryEvent.FE_DAILY_REWARD4:
			if(starDailyReward)
			{
				eventParams.Add("Star reward", "" + Supersonic.ConfigHandler.GetInt("day4rewards"));
				eventParams.Add("Total stars", "" + PlayerProgress.GetNumStars());
			}
			else
			{
				eventParams.Add("Coin reward", "" + Supersonic.ConfigHandler.GetInt("day4rewards"));
				eventParams.Add("Total coins", "" + PlayerProgress.GetNumCoins());
			}
			eventName = "FE_DAILY_REWARD" + ((numrewarditerations * 5)+4);
			FAAManager.system.LogEvent(eventName, eventParams, false);
			break;
		case flurryEvent.FE_DAILY_REWARD5:
			if(starDailyReward)
			{
				eventParams.Add("Star reward", "" + Supersonic.ConfigHandler.GetInt("day5rewards"));
				eventParams.Add("Total stars", "" + PlayerProgress.GetNumStars());
			}
			else
			{
				eventParams.Add("Coin reward", "" + Supersonic.ConfigHandler.GetInt("day5rewards"));
				eventParams.Add("Total coins", "" + PlayerProgress.GetNumCoins());
			}
			eventName = "FE_DAILY_REWARD" + ((numrewarditerations * 5)+5);
			FAAManager.system.LogEvent(eventName, eventParams, false);
			break;
		case flurryEvent.FE_FACEBOOK_LIKE:
			eventParams.Add("Total Coins", "" + PlayerProgress.GetNumCoins());
			FAAManager.system.LogEvent("FE_FACEBOOK_LIKE", eventParams, false);
			break;
		case flurryEvent.FE_PURCHASE_MADE:
			eventParams.Add("Date first played", "" + PlayerProgress.GetDateFirstPlayed());
			System.DateTime dtm = System.DateTime.Now;
			int todayday = (365 * dtm.Year) + dtm.DayOfYear;
			int dayssincefirstplayed = todayday - PlayerProgress.GetDateFirstPlayed();
			eventParams.Add("Days since first played", "" + dayssincefirstplayed);
			eventParams.Add("PurchaseID", Popup.comp.PurchaseID);
			FAAManager.system.LogEvent("FE_PURCHASE_MADE", eventParams, false);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM1:
			eventParams.Add("Total Coins", "" + PlayerProgress.GetNumCoins());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM1", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_COINS_PURCHASED_ITEM1", eventParams, 3);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM2:
			eventParams.Add("Total Coins", "" + PlayerProgress.GetNumCoins());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM2", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_COINS_PURCHASED_ITEM2", eventParams, 5);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM3:
			eventParams.Add("Total Coins", "" + PlayerProgress.GetNumCoins());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM3", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_COINS_PURCHASED_ITEM3", eventParams, 10);
			break;
		case flurryEvent.FE_STARS_PURCHASED_ITEM1:
			eventParams.Add("Total Stars", "" + PlayerProgress.GetNumStars());
			FAAManager.system.LogEvent("FE_STARS_PURCHASED_ITEM1", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_STARS_PURCHASED_ITEM1", eventParams, 3);
			break;
		case flurryEvent.FE_STARS_PURCHASED_ITEM2:
			eventParams.Add("Total Stars", "" + PlayerProgress.GetNumStars());
			FAAManager.system.LogEvent("FE_STARS_PURCHASED_ITEM2", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_STARS_PURCHASED_ITEM2", eventParams, 5);
			break;
		case flurryEvent.FE_STARS_PURCHASED_ITEM3:
			eventParams.Add("Total Stars", "" + PlayerProgress.GetNumStars());
			FAAManager.system.LogEvent("FE_STARS_PURCHASED_ITEM3", eventParams, false);
			FacebookNugget.comp.LogEvent("FE_STARS_PURCHASED_ITEM3", eventParams, 10);
			break;
		case flurryEvent.FE_WATCHED_AD_STARS:
			eventParams.Add("Total Stars", "" + PlayerProgress.GetNumStars());
			FAAManager.system.LogEvent("FE_WATCHED_AD_STARS", eventParams, false);
			break;
		case flurryEvent.FE_WATCHED_AD_COINS:
			eventParams.Add("Total Coins", "" + PlayerProgress.GetNumCoins());
			FAAManager.system.LogEvent("FE_WATCHED_AD_COINS", eventParams, false);
			break;
		case flurryEvent.FE_RATED:
			eventParams.Add("Total Stars", "" + PlayerProgress.GetNumStars());
			FAAManager.system.LogEvent("FE_RATED", eventParams, false);
			break;
		case flurryEvent.FE_STORE_MENU_CLICKED:
			FAAManager.system.LogEvent("FE_STORE_MENU_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_STORE_STARS_CLICKED:
			FAAManager.system.LogEvent("FE_STORE_STARS_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_STORE_COINS_CLICKED:
			FAAManager.system.LogEvent("FE_STORE_COINS_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_ACHIEVEMENT_COMPLETED:
			eventParams.Add("Achievement just won", "" + PlayerProgress.LastAchievementWon);
			eventParams.Add("Number", "" + PlayerProgress.getNumberOfAchievements());
			FAAManager.system.LogEvent("FE_ACHIEVEMENT_COMPLETED", eventParams, false);
			break;
		case flurryEvent.FE_SPECIAL_CLICKED:
			FAAManager.system.LogEvent("FE_SALE/OFFER_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_COINS_CLICKED:
			FAAManager.system.LogEvent("FE_COINS_CLICKED", eventParams, false);
			break;
		case flurryEvent.FE_STARS_CLICKED:
			FAAManager.system.LogEvent("FE_STARS_CLICKED", eventParams, false);
			break;
		}


	}

	static int oldStarTime;
	static int oldCoinTime;
	public int getStarTime()
	{
		int timeStamp = PlayerProgress.GetTimeStampVar();
		return(PlayerProgress.GetNextStarTime() - timeStamp);
	}

	public int	getCoinTime()
	{
		int timeStamp = PlayerProgress.GetTimeStampVar();
		return(PlayerProgress.GetNextCoinTime() - timeStamp);
	}

	public int getHoursToNextNugget()
	{
		int totseconds = getStarTime();
		return(totseconds / 3600);
	}

	public int	getMinutesToNextNugget()
	{
		int	totseconds = getStarTime();
		int preminutes = totseconds%3600;
		return(preminutes/60);
	}

	public int	getSecondsToNextNugget()
	{
		int	totseconds = getStarTime();
		int preminutes = totseconds%3600;
		return(preminutes%60);
	}

	public int getHoursToNextCoin()
	{
		int totseconds = getCoinTime();
		return(totseconds / 3600);
	}

	public int getMinutesToNextCoin()
	{
		int	totseconds = getCoinTime();
		int preminutes = totseconds%3600;
		return(preminutes/60);
	}

	public int getSecondsToNextCoin()
	{
		int	totseconds = getCoinTime();
		int preminutes = totseconds%3600;
		return(preminutes%60);
	}

	public void	GameCenterReportManager()
	{
		string[] theirAchievementsIDs = new string[]{	"cn_ach_solostar", "cn_ach_earlyachiever",
			"cn_ach_needahint", "cn_ach_bigspender", "cn_ach_halfwaythere",
			"cn_ach_moviestar", "cn_ach_namedropper", "cn_ach_specialone",
			"cn_ach_moneymoneymoney", "cn_hinthoarder"
		};

		for(int loop = 0; loop < PlayerProgress.MAXACHIEVEMENTS; ++loop)
		{
			SocialGamingManager.system.ReportAchievement(theirAchievementsIDs[loop], Achievements.achievementPerCent[loop]);
		}
	}

	public static void	SetupStandardLocalNotifications()
	{
		// Set up the reminders: one day, two days and one week
		LocalNotifications.instance.CreateNew(60 * 60 * 24, TextHandler.GetString("localnotificationnagMess"));
		LocalNotifications.instance.CreateNew(60 * 60 * 24 * 2, TextHandler.GetString("localnotificationnaglongtimeMess"));
		LocalNotifications.instance.CreateNew(60 * 60 * 24 * 7, TextHandler.GetString("localnotificationnaglongtimeMess"));

		// Set up a local notificationfor when the sale is about to run out
		if(PlayerProgress.AreCoinsOnSale() || PlayerProgress.AreStarsOnSale())
		{
			int secondsPerDay = 60 * 60 * 24;
			int EndTime = (PlayerProgress.SaleEndDate + 1) * secondsPerDay;

			DateTime dt = DateTime.Now;
			int timeNow = (int)(dt.Ticks / TimeSpan.TicksPerDay) * secondsPerDay +
				dt.TimeOfDay.Hours * 60 * 60 + 
					dt.TimeOfDay.Minutes * 60 +
					dt.TimeOfDay.Seconds;


			int timeTillEnd = EndTime - timeNow;
			// One hour before the end of the sale
			timeTillEnd -= 60 * 60;

			if(timeTillEnd > 0)
			{
				LocalNotifications.instance.CreateNew(timeTillEnd, TextHandler.GetString("localnotificationrunoutMess"));
			}
		}

		// Set up a local notification for when the special offer is about to run out
		if(PlayerProgress.AreCoinsOnSpecialOffer() || PlayerProgress.AreStarsOnSpecialOffer())
		{
			int timespecialoffertillend = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp();
			timespecialoffertillend -= 60 * 60;	// One hour before offer runs out

			if(timespecialoffertillend > 0)
			{
				LocalNotifications.instance.CreateNew(timespecialoffertillend, TextHandler.GetString("localnotificationrunoutMess"));
			}
		}

	}

	void SeeIfPromoteASaleOrSpecialOfferPopup()
	{
		if(PlayerProgress.AreCoinsOnSpecialOffer() || PlayerProgress.AreStarsOnSpecialOffer())
		{
			int ts = PlayerProgress.SpecialOfferTimeStamp;
			ts -= PlayerProgress.GetTimeStamp();
			if(ts <= 0)
			{
				PlayerProgress.SwitchOffSpecialOffer();
			}
		}

		// Test to see if we promote the sale
		if(PlayerProgress.GetNumIssuesCompleted() >= PlayerProgress.salepromotionthreshold)
		{
			if(PlayerProgress.AreCoinsOnSale() || PlayerProgress.AreStarsOnSale())
			{
				if(PlayerProgress.AreCoinsOnSpecialOffer() == false && PlayerProgress.AreStarsOnSpecialOffer() == false)
				{
					if(Time.time > PlayerProgress.salepromotiontimer)
					{
						int timeBetweenSalePopUps = Supersonic.ConfigHandler.GetInt("timeBetweenSalePopUps");
						PlayerProgress.salepromotiontimer = (int)(Time.time + timeBetweenSalePopUps);
						
						Popup.comp.bringonPopup(Popup.popuplist.POPUP_PROMOTE_A_SALE);
						SeeIfSaleOfferSunburstShown();
						return;
					}
				}
			}
		}

		if(PlayerProgress.AreCoinsOnSale() == false && PlayerProgress.AreStarsOnSale() == false && 
			PlayerProgress.AreCoinsOnSpecialOffer() == false && PlayerProgress.AreStarsOnSpecialOffer() == false)
		{
			int lastdateOffered = -1;

			// We need a day that we can work out our different in days out of
			DateTime dt = DateTime.Now;
			int todayday = (10000 * dt.Year) + (100 * dt.Month) + dt.Day;

			// Any popups saying that you can get a special offer?
			if(PlayerProgress.SpecialOffer1Available == 1)
			{
				if(PlayerProgress.GetNumIssuesCompleted() >= PlayerProgress.SpecialOffer1CompletedIssues)
				{
					if(PlayerProgress.GetNumCoins() <= PlayerProgress.SpecialOffer1LowCoinsThreshold)
					{
						lastdateOffered = PlayerProgress.SpecialOffer1LastDateOffered;
						if(lastdateOffered == -1 || ((todayday - lastdateOffered) > PlayerProgress.SpecialOffer1DaysBetween))
						{
							if(PlayerProgress.TotalCoinsPurchased == 0)
							{
								// We can offer this special
								PlayerProgress.SpecialOffer1LastDateOffered = todayday;
								PlayerProgress.CoinsOnSpecialOffer = 1;
								PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer1Extra;
								PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer1TimeOnOffer * 60);	// Turn minutes into seconds


								Popup.comp.bringonPopup(Popup.popuplist.POPUP_PROMOTE_OFFER1);
								SeeIfSaleOfferSunburstShown();
								return;
							}
						}
					}
				}
			}
			if(PlayerProgress.SpecialOffer2Available == 1)
			{
				if(PlayerProgress.GetNumIssuesCompleted() >= PlayerProgress.SpecialOffer2CompletedIssues)
				{
					if(PlayerProgress.GetNumCoins() <= PlayerProgress.SpecialOffer2LowCoinsThreshold)
					{
						lastdateOffered = PlayerProgress.SpecialOffer2LastDateOffered;
						if(lastdateOffered == -1 || ((todayday - lastdateOffered) > PlayerProgress.SpecialOffer2DaysBetween))
						{
							if(PlayerProgress.TotalCoinsPurchased != 0)
							{
								lastdateOffered = PlayerProgress.DateOfLastCoinsPurchase;
								if((todayday - lastdateOffered) >= PlayerProgress.SpecialOffer2TimeSinceLastPurchase)
								{
									// We can offer this special
									PlayerProgress.SpecialOffer2LastDateOffered = todayday;
									PlayerProgress.CoinsOnSpecialOffer = 1;
									PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer2Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer2TimeOnOffer * 60);	// Turn minutes into seconds
									
									Popup.comp.bringonPopup(Popup.popuplist.POPUP_PROMOTE_OFFER2);
									SeeIfSaleOfferSunburstShown();
									return;
								}
							}
						}
					}
				}
			}
			if(PlayerProgress.SpecialOffer3Available == 1)
			{
				if(PlayerProgress.GetNumIssuesCompleted() >= PlayerProgress.SpecialOffer3CompletedIssues)
				{
					if(PlayerProgress.GetNumStars() <= PlayerProgress.SpecialOffer3LowStarsThreshold)
					{
						lastdateOffered = PlayerProgress.SpecialOffer3LastDateOffered;
						if(lastdateOffered == -1 || ((todayday - lastdateOffered) > PlayerProgress.SpecialOffer3DaysBetween))
						{
							if(PlayerProgress.TotalStarsPurchased == 0)
							{
								// We can offer this special
								PlayerProgress.SpecialOffer3LastDateOffered = todayday;
								PlayerProgress.StarsOnSpecialOffer = 1;
								PlayerProgress.StarsExtraPercentage = PlayerProgress.SpecialOffer3Extra;

								PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer3TimeOnOffer * 60);	// Turn minutes into seconds
								
								Popup.comp.bringonPopup(Popup.popuplist.POPUP_PROMOTE_OFFER3);
								SeeIfSaleOfferSunburstShown();
								return;
							}
						}
					}
				}
			}
			if(PlayerProgress.SpecialOffer4Available == 1)
			{
				if(PlayerProgress.GetNumIssuesCompleted() >= PlayerProgress.SpecialOffer4CompletedIssues)
				{
					if(PlayerProgress.GetNumStars() <= PlayerProgress.SpecialOffer4LowStarsThreshold)
					{
						lastdateOffered = PlayerProgress.SpecialOffer4LastDateOffered;
						if(lastdateOffered == -1 || ((todayday - lastdateOffered) > PlayerProgress.SpecialOffer4DaysBetween))
						{
							if(PlayerProgress.TotalStarsPurchased != 0)
							{
								lastdateOffered = PlayerProgress.DateOfLastStarsPurchase;
								if((todayday - lastdateOffered) >= PlayerProgress.SpecialOffer4TimeSinceLastPurchase)
								{
									// We can offer this special
									PlayerProgress.SpecialOffer4LastDateOffered = todayday;
									PlayerProgress.StarsOnSpecialOffer = 1;
									PlayerProgress.StarsExtraPercentage = PlayerProgress.SpecialOffer4Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer4TimeOnOffer * 60);	// Turn minutes into seconds
									
									Popup.comp.bringonPopup(Popup.popuplist.POPUP_PROMOTE_OFFER4);
									SeeIfSaleOfferSunburstShown();
									return;
								}
							}
						}
					}
				}
			}



		}

	}
}
