/*
 * Holds the player's whole saved state in static fields and mirrors it to PlayerPrefs.
 * InitialisePlayerProgress fills every field with new-player defaults, partly from ConfigHandler
 * values; LoadProgress runs it and then, if a save exists, overwrites the fields from PlayerPrefs,
 * or else writes the defaults out. Setters change a field and OR a group flag into NeedtoSave, and
 * SaveProgress later writes only the flagged groups and clears the mask, so a change reaches
 * storage only once SaveProgress runs. Many per-issue accessors index their arrays with
 * SelectIssue2.comp.getIssueSelected(), so an issue must be selected before they are called.
 */
using UnityEngine;

public class PlayerProgress 
{
	/// <summary>
	/// Save group flags, one bit each, OR-ed into NeedtoSave and tested one by one in SaveProgress.
	/// Bits 2 and 3 belong to no group here; SAVEEVERYTHING (0xffff) sets bits 0 to 15, which
	/// covers every group defined above it.
	/// </summary>
	public const int NOSAVENEEDED = 0;
	public const int SAVESETTINGS = 1<<0;
	public const int SAVE_ACHIEVEMENTS = 1<<1;
	public const int SAVE_TIMES=1<<4;
	public const int SAVE_CURRENCY=1<<5;
	public const int SAVE_ISSUE_STATUS=1<<6;
	public const int SAVE_ISSUE_ORDER=1<<7;
	public const int SAVE_QUESTION_STATUS_ALL=1<<8;
	public const int SAVE_QUESTION_STATUS_SINGLE=1<<9;
	public const int SAVE_QUESTION_STATUS=1<<10;
	public const int SAVEEVERYTHING=0xffff;
	
	/// <summary>
	/// Fixed sizes of the achievement and issue arrays. Save keys are built from indices below
	/// these limits, so changing them changes which keys are written and read back.
	/// </summary>
	public const int MAXACHIEVEMENTS=10;
	public const int MAXISSUES=50;

	
	/// <summary>
	/// LoadProgress's first-run branch sets this to 0, 1 and 2 in turn and leaves it at 0.
	/// </summary>
	public static int whichprofile;
	/// <summary>
	/// Bit mask of save groups changed since the last SaveProgress; zero means there is nothing to
	/// write.
	/// </summary>
	private static int NeedtoSave;	
	private static int EverythingOpen;

	/// <summary>
	/// Per-achievement state: 0 means not won, and getNumberOfAchievements counts entries equal to
	/// 1 or -1. Stored under the keys AchievementsWon0 to AchievementsWon9.
	/// </summary>
	private static int[]    AchievementsWon=new int[MAXACHIEVEMENTS];
	/// <summary>
	/// Each field in this block is paired with the PlayerPrefs key it is stored under. Renaming a
	/// key string makes existing saves fall back to defaults for that field, because LoadProgress
	/// reads only the new name.
	/// </summary>
	private static string AchievementsWon_PrefsKey = "AchievementsWon";

    private static string playername=null;
    private static string playername_PrefKey = "playername";

	/// <summary>
	/// 0 or 1, picked by ChooseAorB from the parity of the current second and then kept from the
	/// save once one exists.
	/// </summary>
	private static int AorB;
	private static string AorB_PrefsKey = "AorB";
	
    private static int NoAdverts;
    private static string NoAdverts_PrefsKey = "NoAdverts";
    
   	private static int timestamp;
	private static string timestamp_PrefsKey = "timestamp";
	
   	/// <summary>
   	/// SetTodaysDayNum keeps this in 0..5; SetTodaysDayNumNoSave stores any value without the
   	/// clamp.
   	/// </summary>
   	private static int TodaysDayNum;		
	private static string TodaysDayNum_PrefsKey = "TodaysDayNum" ;
	

	private static int LastPlayDate;
	private static string LastPlayDate_PrefsKey = "LastPlayDate" ;
	
	
   	private static int numRewardIterations;
	private static string numRewardIterations_PrefsKey = "numRewardIterations" ;
	
   	/// <summary>
   	/// Volumes are kept in thousandths, so 500 stands for 0.5f in Main.comp.
   	/// </summary>
   	private static int MusicVol;
	private static string MusicVol_PrefsKey = "MusicVol";

   	private static int SFXVol;
	private static string SFXVol_PrefsKey = "SFXVol";
	

    /// <summary>
    /// Only the value 1 counts as set; GetNoMoreRateThisApp tests for exactly 1.
    /// </summary>
    private static int NoMoreRateThisApp;	
    private static string NoMoreRateThisApp_PrefsKey = "NoMoreRateThisApp";
    
    /// <summary>
    /// Day number 365*Year+DayOfYear, set in InitialisePlayerProgress; it takes no account of leap
    /// days, so it is only an approximate day count across years.
    /// </summary>
    private static int DateFirstPlayed;
    private static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";

    private static int likedonfacebook;
    private static string likedonfacebook_PrefsKey = "likedonfacebook";

    private static int followedontwitter;
    private static string followedontwitter_PrefsKey = "followedontwitter";

    /// <summary>
    /// 1 means the reward is allowed; GetAllowFacebookReward and GetAllowTwitterReward test for
    /// exactly 1.
    /// </summary>
    private static int allowFacebookReward;
    private static string allowFacebookReward_PrefsKey = "allowFacebookReward";

    private static int allowTwitterReward;
    private static string allowTwitterReward_PrefsKey = "allowTwitterReward";

    /// <summary>
    /// Toggled between 0 and 1 by the changeRewardType methods; 0 makes IsFacebookRewardStars or
    /// IsTwitterRewardStars return true.
    /// </summary>
    private static int coinOrStarForFacebookPostingReward;
    private static string coinOrStarForFacebookPostingReward_PrefsKey = "coinOrStarForFacebookPostingReward";

    private static int coinOrStarForTwitterPostingReward;
    private static string coinOrStarForTwitterPostingReward_PrefsKey = "coinOrStarForTwitterPostingReward";

    /// <summary>
    /// Due times in GetTimeStamp units (seconds counted within the current year).
    /// DecCoinAndStarTime grants one coin or star each time the current timestamp has reached them.
    /// </summary>
    private static int TimeToNextCoin;
    private static string TimeToNextCoin_PrefsKey = "TimeToNextCoin";

    private static int TimeToNextStar;
    private static string TimeToNextStar_PrefsKey = "TimeToNextStar";

    /// <summary>
    /// Current balances, changed by UpdateCoins and UpdateStars (which can restart the refill
    /// timers) and by the refills in DecCoinAndStarTime.
    /// </summary>
    private static int numCoins;
    private static string numCoins_PrefKey = "numCoins";

    private static int numStars;
    private static string numStars_PrefKey = "numStars";

    /// <summary>
    /// Running totals that are saved with the achievements group, not with the currency group.
    /// </summary>
    private static int numStarsUsed;
    private static string numStarsUsed_PrefKey = "numStarsUsed";

    private static int numCoinsUsed;
    private static string numCoinsUsed_PrefKey = "numCoinsUsed";

    /// <summary>
    /// Per-issue status: InitialisePlayerProgress sets -1 for every issue except issue 0, which
    /// gets 1. Values above 0 count as opened and 21 or more as completed.
    /// </summary>
    private static int[] issueStatus=new int[MAXISSUES];
    private static string issueStatus_PrefsKey="issueStatus";

    /// <summary>
    /// Permutation of 0..49 mapping a position to an issue index; InitialisePlayerProgress builds
    /// the identity order and shuffles it once.
    /// </summary>
    private static int[] issueOrder=new int[MAXISSUES];
    private static string issueOrder_PrefsKey="issueOrder";

    private static int numCelebsIdentified;
    private static string numCelebsIdentified_PrefKey = "numCelebsIdentified";

    private static int numMoviesIdentified;
    private static string numMoviesIdentified_PrefKey = "numMoviesIdentified";

    private static int[] currentQuestionSavedNum=new int[MAXISSUES];     // which question currently save not started then=-1, >=0=which saved
    /// <summary>
    /// Per-issue hint value for the question in progress, saved and loaded together with
    /// currentQuestionSavedNum.
    /// </summary>
    private static int[] currentQuestionHintUsed=new int[MAXISSUES];     
    /// <summary>
    /// Up to 24 letter values and 24 slot values per issue for the question in progress; their keys
    /// are built from the issue and index as described in SaveProgress.
    /// </summary>
    private static int[,] currentQuestionLettersUsed=new int[MAXISSUES,24];    
    private static int[,] currentQuestionSlotUsedByButton=new int[MAXISSUES,24];
    private static string currentQuestionSavedNum_PrefsKey="currentQuestionSavedNum";
    private static string currentQuestionHintUsed_PrefsKey="currentQuestionHintUsed";
    private static string currentQuestionLettersUsed_PrefsKey="currentQuestionLettersUsed";
    private static string currentQuestionSlotUsedByButton_PrefsKey="currentQuestionSlotUsedByButton";
    
    /// <summary>
    /// When true, the next single-issue save writes all 24 letters and slots of the selected issue
    /// instead of only the logged changes; SetLetter and SetSlotSave reset it to false.
    /// </summary>
    public static bool saveAllLetters = false;
    /// <summary>
    /// Change log for the selected issue: entry k holds the index that changed, and letterOrSlot[k]
    /// says whether it was a letter (0) or a slot (1). letterAndSlotIndex counts the entries in
    /// use; once it reaches 24, further changes are not logged.
    /// </summary>
    public static int[] whichLetterOrSlot = new int[24];
    public static int[] letterOrSlot = new int[24];
    
    /// <summary>
    /// 1 means a special offer is active; AreCoinsOnSpecialOffer and AreStarsOnSpecialOffer test
    /// for exactly 1, and SwitchOffSpecialOffer sets both back to 0.
    /// </summary>
    public static int CoinsOnSpecialOffer;
    private static string CoinsOnSpecialOffer_PrefsKey = "CoinsOnSpecialOffer";
    public static int StarsOnSpecialOffer;
    private static string StarsOnSpecialOffer_PrefsKey = "StarsOnSpecialOffer";
    /// <summary>
    /// Bonus percentages returned by the bonus getters only while a sale or special offer is on;
    /// SetupSaleIfRequired refreshes them from config.
    /// </summary>
    public static int CoinsExtraPercentage;
    private static string CoinsExtraPercentage_PrefsKey = "CoinsExtraPercentage";
    public static int StarsExtraPercentage;
    private static string StarsExtraPercentage_PrefsKey = "StarsExtraPercentage";
    /// <summary>
    /// -1 until an offer is first shown; after that a YYYYMMDD integer written by the matching
    /// SetSpecialOfferNLastDateOffered method.
    /// </summary>
    public static int SpecialOffer1LastDateOffered;
    private static string SpecialOffer1LastDateOffered_PrefsKey = "SpecialOffer1LastDateOffered";
    public static int SpecialOffer2LastDateOffered;
    private static string SpecialOffer2LastDateOffered_PrefsKey = "SpecialOffer2LastDateOffered";
    public static int SpecialOffer3LastDateOffered;
    private static string SpecialOffer3LastDateOffered_PrefsKey = "SpecialOffer3LastDateOffered";
    public static int SpecialOffer4LastDateOffered;
    private static string SpecialOffer4LastDateOffered_PrefsKey = "SpecialOffer4LastDateOffered";
    /// <summary>
    /// Absolute time in GetTimeStamp units, set as now plus an offset by SetSpecialOfferTimeStamp.
    /// </summary>
    public static int SpecialOfferTimeStamp;
    private static string SpecialOfferTimeStamp_PrefsKey = "SpecialOfferTimeStamp";

    /// <summary>
    /// Purchase totals accumulate through LogCoinsPurchase and LogStarsPurchase; the date fields
    /// start at -1 and then hold YYYYMMDD integers.
    /// </summary>
    public static int TotalCoinsPurchased;
    private static string TotalCoinsPurchased_PrefsKey = "TotalCoinsPurchased";
    public static int DateOfLastCoinsPurchase;
    private static string DateOfLastCoinsPurchase_PrefsKey = "DateOfLastCoinsPurchase";

    public static int TotalStarsPurchased;
    private static string TotalStarsPurchased_PrefsKey = "TotalStarsPurchased";
    public static int DateOfLastStarsPurchase;
    private static string DateOfLastStarsPurchase_PrefsKey = "DateOfLastStarsPurchase";

    /// <summary>
    /// Starts at the configured timeTillFirstRateThisAppPopUp value and is neither saved nor loaded
    /// here.
    /// </summary>
    public static int ratethisapptimer;
	private static int numGetMoreCoinsPopupAppeared;
    private static string numGetMoreCoinsPopupAppeared_PrefKey = "numGetMoreCoinsPopupAppeared";
	private static int numGetMoreStarsPopupAppeared;
    private static string numGetMoreStarsPopupAppeared_PrefKey = "numGetMoreStarsPopupAppeared";

	public static int ABTestNumber;

	public static int LastAchievementWon;

	/// <summary>
	/// When set, SaveProgress also calls PlayerPrefs.Save to flush to disk; otherwise the written
	/// values stay in PlayerPrefs until Unity flushes them on its own, for example when the
	/// application quits.
	/// </summary>
	private static bool forceprefssave;

	public static int letterAndSlotIndex;

	/// <summary>
	/// Sale promotion threshold comes from config; these fields and the sale flags are recomputed
	/// at run time and are not part of the save.
	/// </summary>
	public static int salepromotiontimer;
	public static int salepromotionthreshold;
    public static bool CoinsOnSale;
    public static bool StarsOnSale;
    /// <summary>
    /// Day count since DateTime's zero date, set by SetupSaleIfRequired; it is 0 when the
    /// configured end date does not parse as yyyyMMdd.
    /// </summary>
    public static int SaleEndDate;

	/// <summary>
	/// Offer rules read from ConfigHandler in InitialisePlayerProgress. They are never saved, so
	/// every load reads them again from config.
	/// </summary>
	public static int SpecialOffer1Available;
	public static int SpecialOffer1LowCoinsThreshold;
	public static int SpecialOffer1TimeOnOffer;
	public static int SpecialOffer1DaysBetween;
	public static int SpecialOffer1CompletedIssues;
	public static int SpecialOffer1Extra;

	public static int SpecialOffer2Available;
	public static int SpecialOffer2LowCoinsThreshold;
	public static int SpecialOffer2TimeSinceLastPurchase;
	public static int SpecialOffer2TimeOnOffer;
	public static int SpecialOffer2DaysBetween;
	public static int SpecialOffer2CompletedIssues;
	public static int SpecialOffer2Extra;

	public static int SpecialOffer3Available;
	public static int SpecialOffer3LowStarsThreshold;
	public static int SpecialOffer3TimeOnOffer;
	public static int SpecialOffer3DaysBetween;
	public static int SpecialOffer3CompletedIssues;
	public static int SpecialOffer3Extra;

	public static int SpecialOffer4Available;
	public static int SpecialOffer4LowStarsThreshold;
	public static int SpecialOffer4TimeSinceLastPurchase;
	public static int SpecialOffer4TimeOnOffer;
	public static int SpecialOffer4DaysBetween;
	public static int SpecialOffer4CompletedIssues;
	public static int SpecialOffer4Extra;
	
	private static int VungleGender;
	private static int VungleAge;
	
	/// <summary>
	/// Resets every field to a new-player default and pushes the default volumes to Main.comp.
	/// LoadProgress calls this first, so a key missing from the save leaves this default in place
	/// only when it is read with a default argument; reads without one give 0.
	/// </summary>
	public static void InitialisePlayerProgress()
	{
		whichprofile=0;

		playername = "NAME";
        ratethisapptimer = Supersonic.ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
		EverythingOpen = 0;
		NoMoreRateThisApp = 0;
		NoAdverts = 0;
		LastPlayDate = 0;
		TodaysDayNum = 0;
		numRewardIterations = 0;
		MusicVol = 500;
		SFXVol = 500;
		Main.comp.musicVolume = MusicVol / 1000.0f;
		Main.comp.sfxVolume = SFXVol / 1000.0f;
        numGetMoreCoinsPopupAppeared = 0;
        numGetMoreStarsPopupAppeared = 0;
        for(int i=0;i<MAXACHIEVEMENTS;i++)
        {
	     	AchievementsWon[i]=0;
        }
		ABTestNumber = Supersonic.ConfigHandler.GetInt("ABTestNumber");
        System.DateTime t;
        t = System.DateTime.Now;

        // Approximate day number: it counts 365 days per year, ignoring leap days.
        int datenum = 365 * t.Year + t.DayOfYear;
        

        DateFirstPlayed = datenum;
        likedonfacebook = 0;
        followedontwitter = 0;
        allowFacebookReward = 1;
        allowTwitterReward = 1;
        coinOrStarForFacebookPostingReward = 0;
        coinOrStarForTwitterPostingReward = 0;
        
        // Same seconds-in-year value that GetTimeStamp returns. Both refill timers start one
        // configured interval from now.
        int timenow = t.Second;
		timenow += t.Minute*60;
		timenow += t.Hour*60*60;
		timenow += t.DayOfYear*24*60*60;
        
		
        TimeToNextCoin = timenow+Supersonic.ConfigHandler.GetInt("TimeToNextCoin");
        TimeToNextStar = timenow + Supersonic.ConfigHandler.GetInt("TimeToNextStar");

        timestamp = timenow;


        numCoins = Supersonic.ConfigHandler.GetInt("StartNumCoins");
        numStars = Supersonic.ConfigHandler.GetInt("StartNumStars");
        numStarsUsed = 0;
        numCoinsUsed = 0;
        numCelebsIdentified = 0;
        numMoviesIdentified = 0;
        TotalCoinsPurchased = 0;
        // -1 marks that no purchase has been made yet.
        DateOfLastCoinsPurchase = -1;
        TotalStarsPurchased = 0;
        DateOfLastStarsPurchase = -1;

		salepromotiontimer = 0;
		salepromotionthreshold = Supersonic.ConfigHandler.GetInt("IssuesCompleteBeforePromotingSale");
		CoinsOnSale = false;
		StarsOnSale = false;
        CoinsOnSpecialOffer = 0;
        StarsOnSpecialOffer = 0;
        CoinsExtraPercentage = 0;
        StarsExtraPercentage = 0;
        SpecialOffer1LastDateOffered = -1;
        SpecialOffer2LastDateOffered = -1;
        SpecialOffer3LastDateOffered = -1;
        SpecialOffer4LastDateOffered = -1;
		
		SpecialOffer1Available = Supersonic.ConfigHandler.GetInt("SpecialOffer1Available");
		SpecialOffer1LowCoinsThreshold = Supersonic.ConfigHandler.GetInt("SpecialOffer1LowCoinsThreshold");
		SpecialOffer1TimeOnOffer = Supersonic.ConfigHandler.GetInt("SpecialOffer1TimeOnOffer");
		SpecialOffer1DaysBetween = Supersonic.ConfigHandler.GetInt("SpecialOffer1DaysBetween");
		SpecialOffer1CompletedIssues = Supersonic.ConfigHandler.GetInt("SpecialOffer1CompletedIssues");
		SpecialOffer1Extra = Supersonic.ConfigHandler.GetInt("SpecialOffer1Extra");

		SpecialOffer2Available = Supersonic.ConfigHandler.GetInt("SpecialOffer2Available");
		SpecialOffer2LowCoinsThreshold = Supersonic.ConfigHandler.GetInt("SpecialOffer2LowCoinsThreshold");
		SpecialOffer2TimeSinceLastPurchase = Supersonic.ConfigHandler.GetInt("SpecialOffer2TimeSinceLastPurchase");
		SpecialOffer2TimeOnOffer = Supersonic.ConfigHandler.GetInt("SpecialOffer2TimeOnOffer");
		SpecialOffer2DaysBetween = Supersonic.ConfigHandler.GetInt("SpecialOffer2DaysBetween");
		SpecialOffer2CompletedIssues = Supersonic.ConfigHandler.GetInt("SpecialOffer2CompletedIssues");
		SpecialOffer2Extra = Supersonic.ConfigHandler.GetInt("SpecialOffer2Extra");

		SpecialOffer3Available = Supersonic.ConfigHandler.GetInt("SpecialOffer3Available");
		SpecialOffer3LowStarsThreshold = Supersonic.ConfigHandler.GetInt("SpecialOffer3LowStarsThreshold");
		SpecialOffer3TimeOnOffer = Supersonic.ConfigHandler.GetInt("SpecialOffer3TimeOnOffer");
		SpecialOffer3DaysBetween = Supersonic.ConfigHandler.GetInt("SpecialOffer3DaysBetween");
		SpecialOffer3CompletedIssues = Supersonic.ConfigHandler.GetInt("SpecialOffer3CompletedIssues");
		SpecialOffer3Extra = Supersonic.ConfigHandler.GetInt("SpecialOffer3Extra");
		
		SpecialOffer4Available = Supersonic.ConfigHandler.GetInt("SpecialOffer4Available");
		SpecialOffer4LowStarsThreshold = Supersonic.ConfigHandler.GetInt("SpecialOffer4LowStarsThreshold");
		SpecialOffer4TimeSinceLastPurchase = Supersonic.ConfigHandler.GetInt("SpecialOffer4TimeSinceLastPurchase");
		SpecialOffer4TimeOnOffer = Supersonic.ConfigHandler.GetInt("SpecialOffer4TimeOnOffer");
		SpecialOffer4DaysBetween = Supersonic.ConfigHandler.GetInt("SpecialOffer4DaysBetween");
		SpecialOffer4CompletedIssues = Supersonic.ConfigHandler.GetInt("SpecialOffer4CompletedIssues");
		SpecialOffer4Extra = Supersonic.ConfigHandler.GetInt("SpecialOffer4Extra");
		
		VungleGender = Supersonic.ConfigHandler.GetInt("VungleGender");
		VungleAge = Supersonic.ConfigHandler.GetInt("VungleAge");
		
        for (int i = 0; i < MAXISSUES; i++)
        {
            issueStatus[i] = -1;
        }
        // Only issue 0 starts open; every other issue stays at -1.
        issueStatus[0] = 1;

        for (int i = 0; i < MAXISSUES; i++)
        {
            issueOrder[i] = i;
        }
        // The shuffle swaps entries in place, so it relies on the identity order set just above to
        // keep issueOrder a permutation.
        randomiseIssueOrder();

        for (int i = 0; i < MAXISSUES; i++)
        {
            // -1 marks that no question is in progress for the issue.
            currentQuestionSavedNum[i] = -1;
            currentQuestionHintUsed[i] = 0;
            for(int j=0;j<24;j++)
            {
                currentQuestionLettersUsed[i, j] = 0;
                currentQuestionSlotUsedByButton[i, j] = 0;
            }
        }
		// Empties the change log used by the single-issue save.
		letterAndSlotIndex = 0;
    }
		
	
	/// <summary>
	/// Replaces the mask instead of OR-ing into it. The next SaveProgress writes every group, and
	/// because the all-issues question bit is set, the single-issue block, which needs a selected
	/// issue, is skipped.
	/// </summary>
	public static void SetToSaveEverything()
	{
		NeedtoSave = SAVEEVERYTHING;	
	}
    
    public static void ForcePrefsSave()
    {
        // SAVESETTINGS is added so that the mask is non-zero; otherwise SaveProgress would return
        // early before reaching PlayerPrefs.Save.
        forceprefssave = true;
        NeedtoSave |= SAVESETTINGS;
    }

	
	/// <summary>
	/// Writes each group whose bit is set, in a fixed order, flushes to disk only when forced, and
	/// then clears the mask. With a zero mask it writes nothing, so frequent calls are cheap.
	/// </summary>
	public static void SaveProgress()
    {
		if(NeedtoSave==NOSAVENEEDED) return;
		
		// Every key is this empty prefix plus the bare name, so the stored keys are exactly the
		// *_PrefsKey strings.
		string profP1player = string.Empty;
        if((NeedtoSave & SAVESETTINGS)!=0)
		{
            PlayerPrefs.SetString(profP1player + playername_PrefKey, playername);
            PlayerPrefs.SetInt(profP1player + AorB_PrefsKey, AorB);
            PlayerPrefs.SetInt(profP1player + NoAdverts_PrefsKey, NoAdverts);
            PlayerPrefs.SetInt(profP1player + TodaysDayNum_PrefsKey, TodaysDayNum);
            PlayerPrefs.SetInt(profP1player + LastPlayDate_PrefsKey, LastPlayDate);
            PlayerPrefs.SetInt(profP1player + numRewardIterations_PrefsKey, numRewardIterations);
            

			// The volumes are read back from Main here rather than kept in sync by the setters.
			// This means a SetMusicAndSfxVolumeSave call followed by a save picks up the current
			// sliders.
			MusicVol = (int)(Main.comp.musicVolume*1000.0f);
			SFXVol = (int)(Main.comp.sfxVolume*1000.0f);

            PlayerPrefs.SetInt(profP1player + MusicVol_PrefsKey, MusicVol);
            PlayerPrefs.SetInt(profP1player + SFXVol_PrefsKey, SFXVol);
        
			// The saved timestamp is refreshed on every settings save.
			timestamp = GetTimeStamp();
            PlayerPrefs.SetInt(profP1player + timestamp_PrefsKey, timestamp);
            PlayerPrefs.SetInt(profP1player + NoMoreRateThisApp_PrefsKey, NoMoreRateThisApp);
            PlayerPrefs.SetInt(profP1player + DateFirstPlayed_PrefsKey, DateFirstPlayed);
            PlayerPrefs.SetInt(profP1player + likedonfacebook_PrefsKey, likedonfacebook);
            PlayerPrefs.SetInt(profP1player + followedontwitter_PrefsKey, followedontwitter);
            PlayerPrefs.SetInt(profP1player + allowFacebookReward_PrefsKey, allowFacebookReward);
            PlayerPrefs.SetInt(profP1player + allowTwitterReward_PrefsKey, allowTwitterReward);
            PlayerPrefs.SetInt(profP1player + coinOrStarForFacebookPostingReward_PrefsKey, coinOrStarForFacebookPostingReward);
            PlayerPrefs.SetInt(profP1player + coinOrStarForTwitterPostingReward_PrefsKey, coinOrStarForTwitterPostingReward);
            PlayerPrefs.SetInt(profP1player + CoinsOnSpecialOffer_PrefsKey, CoinsOnSpecialOffer);
            PlayerPrefs.SetInt(profP1player + StarsOnSpecialOffer_PrefsKey, StarsOnSpecialOffer);
            PlayerPrefs.SetInt(profP1player + CoinsExtraPercentage_PrefsKey, CoinsExtraPercentage);
            PlayerPrefs.SetInt(profP1player + StarsExtraPercentage_PrefsKey, StarsExtraPercentage);
            PlayerPrefs.SetInt(profP1player + SpecialOffer1LastDateOffered_PrefsKey, SpecialOffer1LastDateOffered);
            PlayerPrefs.SetInt(profP1player + SpecialOffer2LastDateOffered_PrefsKey, SpecialOffer2LastDateOffered);
            PlayerPrefs.SetInt(profP1player + SpecialOffer3LastDateOffered_PrefsKey, SpecialOffer3LastDateOffered);
            PlayerPrefs.SetInt(profP1player + SpecialOffer4LastDateOffered_PrefsKey, SpecialOffer4LastDateOffered);
            PlayerPrefs.SetInt(profP1player + SpecialOfferTimeStamp_PrefsKey, SpecialOfferTimeStamp);
            PlayerPrefs.SetInt(profP1player + TotalCoinsPurchased_PrefsKey, TotalCoinsPurchased);
            PlayerPrefs.SetInt(profP1player + DateOfLastCoinsPurchase_PrefsKey, DateOfLastCoinsPurchase);
            PlayerPrefs.SetInt(profP1player + TotalStarsPurchased_PrefsKey, TotalStarsPurchased);
            PlayerPrefs.SetInt(profP1player + DateOfLastStarsPurchase_PrefsKey, DateOfLastStarsPurchase);

            PlayerPrefs.SetInt(profP1player + numGetMoreCoinsPopupAppeared_PrefKey, numGetMoreCoinsPopupAppeared);
            PlayerPrefs.SetInt(profP1player + numGetMoreStarsPopupAppeared_PrefKey, numGetMoreStarsPopupAppeared);
     	}
		
		
		// Besides the achievement flags, this group carries the used and identified counters.
		if((NeedtoSave & SAVE_ACHIEVEMENTS)!=0)
		{
			string Aprefix;
            for (int i = 0; i < MAXACHIEVEMENTS; i++)
			{
                // The key is the base name followed by the index as text, for example
                // AchievementsWon3.
                Aprefix = AchievementsWon_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, AchievementsWon[i]);
			}

            PlayerPrefs.SetInt(profP1player + numStarsUsed_PrefKey, numStarsUsed);
            PlayerPrefs.SetInt(profP1player + numCoinsUsed_PrefKey, numCoinsUsed);
            PlayerPrefs.SetInt(profP1player + numCelebsIdentified_PrefKey, numCelebsIdentified);
            PlayerPrefs.SetInt(profP1player + numMoviesIdentified_PrefKey, numMoviesIdentified);
		}
		
		if((NeedtoSave & SAVE_TIMES)!=0)
        {
            PlayerPrefs.SetInt(profP1player + TimeToNextCoin_PrefsKey, TimeToNextCoin);
            PlayerPrefs.SetInt(profP1player + TimeToNextStar_PrefsKey, TimeToNextStar);
     	}

        if ((NeedtoSave & SAVE_CURRENCY) != 0)
        {

            PlayerPrefs.SetInt(profP1player + numCoins_PrefKey, numCoins);
            PlayerPrefs.SetInt(profP1player + numStars_PrefKey, numStars);
        }

        if ((NeedtoSave & SAVE_ISSUE_STATUS) != 0)
        {
            string Aprefix;
            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = issueStatus_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, issueStatus[i]);
            }
        }
        if ((NeedtoSave & SAVE_ISSUE_ORDER) != 0)
        {
            string Aprefix;
            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = issueOrder_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, issueOrder[i]);
            }
        }

        // Writes every issue's question state: 50 issues × (2 + 48) values, which is 2,500 SetInt
        // calls.
        if ((NeedtoSave & SAVE_QUESTION_STATUS_ALL) != 0)
        {
            string Aprefix;
            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = currentQuestionSavedNum_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSavedNum[i]);

                Aprefix = currentQuestionHintUsed_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionHintUsed[i]);
                for(int j=0;j<24;j++)
                {
                    // This evaluates left to right as string + (i*24) + j, so both numbers are
                    // appended as text rather than summed: issue 1, index 2 gives
                    // currentQuestionLettersUsed242. LoadProgress builds the keys the same way,
                    // and the two must stay in step.
                    Aprefix = currentQuestionLettersUsed_PrefsKey + i*24+j;
                    PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionLettersUsed[i,j]);
                    Aprefix = currentQuestionSlotUsedByButton_PrefsKey + i * 24 + j;
                    PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSlotUsedByButton[i,j]);
                }
            }
            // Every letter and slot is written, so the change log starts again.
            letterAndSlotIndex = 0;
        }
        // The single-issue block runs only when the all-issues block above did not, since a full
        // write already covers the selected issue.
        if ((NeedtoSave & SAVE_QUESTION_STATUS_ALL) == 0)
        {
            if ((NeedtoSave & SAVE_QUESTION_STATUS_SINGLE) != 0)
            {
                string Aprefix;
                // The issue is looked up when the save runs, so the logged changes are written for
                // whichever issue is selected at that moment.
                int issueselected = SelectIssue2.comp.getIssueSelected();
                Aprefix = currentQuestionSavedNum_PrefsKey + issueselected;
                PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSavedNum[issueselected]);
                Aprefix = currentQuestionHintUsed_PrefsKey + issueselected;
                PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionHintUsed[issueselected]);
                int j = 0;
                // Full write of the selected issue, requested through SetQuestionSaveStatus; it
                // also empties the change log.
                if (saveAllLetters == true)
                {
                    saveAllLetters = false;
                    letterAndSlotIndex = 0;
                    for (j = 0; j < 24; j++)
                    {
                        Aprefix = currentQuestionLettersUsed_PrefsKey + issueselected * 24 + j;
                        PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionLettersUsed[issueselected, j]);
                        Aprefix = currentQuestionSlotUsedByButton_PrefsKey + issueselected * 24 + j;
                        PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSlotUsedByButton[issueselected, j]);
                    }
                }
                else
                {
                    // Replays the log, writing only the keys that changed. For example, after
                    // SetLetter(3, v) and then SetSlotSave(7, w) the entries are (3,0) and (7,1),
                    // so exactly two keys are written. Values are read from the arrays now, so an
                    // index logged twice writes its latest value twice.
                    for (int i = 0; i < letterAndSlotIndex; i++)
                    {
                        j = whichLetterOrSlot[i];
                        if (letterOrSlot[i] == 0)
                        {
                            Aprefix = currentQuestionLettersUsed_PrefsKey + issueselected * 24 + j;
                            PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionLettersUsed[issueselected, j]);
                        }
                        else
                        {
                            Aprefix = currentQuestionSlotUsedByButton_PrefsKey + issueselected * 24 + j;
                            PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSlotUsedByButton[issueselected, j]);
                        }
                    }
                    letterAndSlotIndex = 0;
                }
            }
        }
        // Writes only the saved-question number of every issue; SetQuestionSaveStatusNoSaveYet
        // uses this group because it can target an issue other than the selected one.
        if ((NeedtoSave & SAVE_QUESTION_STATUS) != 0)
        {
            string Aprefix;
            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = currentQuestionSavedNum_PrefsKey + i;
                PlayerPrefs.SetInt(profP1player + Aprefix, currentQuestionSavedNum[i]);
            }
        }


        if (forceprefssave)
        {
            PlayerPrefs.Save();
        }
		// Clearing the mask here means that any later change must raise its flag again before it
		// is saved.
		forceprefssave=false;
		NeedtoSave = NOSAVENEEDED;
	}
	

	/// <summary>
	/// An even second gives 0 and an odd second gives 1, so players split about evenly between the
	/// two values.
	/// </summary>
	public static void ChooseAorB()
	{
		System.DateTime t;
		t = System.DateTime.Now;
		if((t.TimeOfDay.Seconds & 0x1)==0)
		{
			AorB=0;
		}
		else
		{
			AorB=1;
		}
	}
    /// <summary>
    /// Chooses a value first and then lets a stored one override it, so a returning player keeps
    /// the value they were saved with.
    /// </summary>
    public static void DecideAorBConsideringSaveState()
    {
        ChooseAorB();	
        if (PlayerPrefs.HasKey(AorB_PrefsKey))
        {
            AorB = PlayerPrefs.GetInt(AorB_PrefsKey, 0);
        }
    }

	/// <summary>
	/// A save is taken to exist when the AorB key is present; that key is written with the settings
	/// group, so the first-run branch below creates it.
	/// </summary>
	public static void LoadProgress()
	{	
		
		InitialisePlayerProgress();
		string profP1player = string.Empty;
		if(PlayerPrefs.HasKey(AorB_PrefsKey))
		{
            // A GetInt without a default argument returns 0 for a missing key, which overrides the
            // InitialisePlayerProgress default; those with an argument keep the chosen default.
            playername = PlayerPrefs.GetString(profP1player + playername_PrefKey, "NAME");
			AorB=PlayerPrefs.GetInt(profP1player + AorB_PrefsKey,0);
            NoAdverts = PlayerPrefs.GetInt(profP1player + NoAdverts_PrefsKey);
            TodaysDayNum = PlayerPrefs.GetInt(profP1player + TodaysDayNum_PrefsKey);
            LastPlayDate = PlayerPrefs.GetInt(profP1player + LastPlayDate_PrefsKey);
            numRewardIterations = PlayerPrefs.GetInt(profP1player + numRewardIterations_PrefsKey);
            MusicVol = PlayerPrefs.GetInt(profP1player + MusicVol_PrefsKey, 500);
            SFXVol = PlayerPrefs.GetInt(profP1player + SFXVol_PrefsKey, 500);
			Main.comp.musicVolume = MusicVol / 1000.0f;
			Main.comp.sfxVolume = SFXVol / 1000.0f;
			
			// The defaults here (1 for NoMoreRateThisApp, 0 for the allow-reward flags) differ
			// from those InitialisePlayerProgress sets; they apply only to a save that lacks these
			// keys.
			NoMoreRateThisApp=PlayerPrefs.GetInt(profP1player + NoMoreRateThisApp_PrefsKey,1);
            DateFirstPlayed = PlayerPrefs.GetInt(profP1player + DateFirstPlayed_PrefsKey,0);
            likedonfacebook = PlayerPrefs.GetInt(profP1player + likedonfacebook_PrefsKey, 0);
            followedontwitter = PlayerPrefs.GetInt(profP1player + followedontwitter_PrefsKey, 0);
            allowFacebookReward = PlayerPrefs.GetInt(profP1player + allowFacebookReward_PrefsKey, 0);
            allowTwitterReward = PlayerPrefs.GetInt(profP1player + allowTwitterReward_PrefsKey, 0);
            coinOrStarForFacebookPostingReward = PlayerPrefs.GetInt(profP1player + coinOrStarForFacebookPostingReward_PrefsKey, 0);
            coinOrStarForTwitterPostingReward = PlayerPrefs.GetInt(profP1player + coinOrStarForTwitterPostingReward_PrefsKey, 0);
			
			string Aprefix;
		 	for (int i=0;i<MAXACHIEVEMENTS;i++)
        	{
				Aprefix = AchievementsWon_PrefsKey + i;
                AchievementsWon[i] = PlayerPrefs.GetInt(profP1player + Aprefix);
        	}

            numStarsUsed = PlayerPrefs.GetInt(profP1player + numStarsUsed_PrefKey);
            numCoinsUsed = PlayerPrefs.GetInt(profP1player + numCoinsUsed_PrefKey);
            numCelebsIdentified = PlayerPrefs.GetInt(profP1player + numCelebsIdentified_PrefKey);
            numMoviesIdentified = PlayerPrefs.GetInt(profP1player + numMoviesIdentified_PrefKey);

            CoinsOnSpecialOffer = PlayerPrefs.GetInt(profP1player + CoinsOnSpecialOffer_PrefsKey,0);
            StarsOnSpecialOffer = PlayerPrefs.GetInt(profP1player + StarsOnSpecialOffer_PrefsKey,0);
            CoinsExtraPercentage = PlayerPrefs.GetInt(profP1player + CoinsExtraPercentage_PrefsKey,0);
            StarsExtraPercentage = PlayerPrefs.GetInt(profP1player + StarsExtraPercentage_PrefsKey,0);
            SpecialOffer1LastDateOffered = PlayerPrefs.GetInt(profP1player+SpecialOffer1LastDateOffered_PrefsKey, -1);
            SpecialOffer2LastDateOffered = PlayerPrefs.GetInt(profP1player+SpecialOffer2LastDateOffered_PrefsKey, -1);
            SpecialOffer3LastDateOffered = PlayerPrefs.GetInt(profP1player+SpecialOffer3LastDateOffered_PrefsKey, -1);
            SpecialOffer4LastDateOffered = PlayerPrefs.GetInt(profP1player+SpecialOffer4LastDateOffered_PrefsKey, -1);
            SpecialOfferTimeStamp = PlayerPrefs.GetInt(profP1player + SpecialOfferTimeStamp_PrefsKey,0);
            TotalCoinsPurchased = PlayerPrefs.GetInt(profP1player + TotalCoinsPurchased_PrefsKey);
            DateOfLastCoinsPurchase = PlayerPrefs.GetInt(profP1player + DateOfLastCoinsPurchase_PrefsKey);
            // These two fall back to the values InitialisePlayerProgress just set (0 and -1),
            // while the coin-purchase pair above fall back to 0.
            TotalStarsPurchased = PlayerPrefs.GetInt(profP1player + TotalStarsPurchased_PrefsKey,TotalStarsPurchased);
            DateOfLastStarsPurchase = PlayerPrefs.GetInt(profP1player + DateOfLastStarsPurchase_PrefsKey,DateOfLastStarsPurchase);

            numGetMoreCoinsPopupAppeared = PlayerPrefs.GetInt(profP1player + numGetMoreCoinsPopupAppeared_PrefKey);
            numGetMoreStarsPopupAppeared = PlayerPrefs.GetInt(profP1player + numGetMoreStarsPopupAppeared_PrefKey);

            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = issueStatus_PrefsKey + i;
                issueStatus[i] = PlayerPrefs.GetInt(profP1player + Aprefix);
            }
            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = issueOrder_PrefsKey + i;
                issueOrder[i] = PlayerPrefs.GetInt(profP1player + Aprefix);
            }

            for (int i = 0; i < MAXISSUES; i++)
            {
                Aprefix = currentQuestionSavedNum_PrefsKey + i;
                currentQuestionSavedNum[i] = PlayerPrefs.GetInt(profP1player + Aprefix);

                Aprefix = currentQuestionHintUsed_PrefsKey + i;
                currentQuestionHintUsed[i] = PlayerPrefs.GetInt(profP1player + Aprefix);
                for (int j = 0; j < 24; j++)
                {
                    Aprefix = currentQuestionLettersUsed_PrefsKey + i * 24 + j;
                    currentQuestionLettersUsed[i, j] = PlayerPrefs.GetInt(profP1player + Aprefix);
                    Aprefix = currentQuestionSlotUsedByButton_PrefsKey + i * 24 + j;
                    currentQuestionSlotUsedByButton[i, j] = PlayerPrefs.GetInt(profP1player + Aprefix);
                }
            }

            // Timers and balances are restored exactly as saved; refills earned while the game was
            // closed are granted only when DecCoinAndStarTime next runs.
            TimeToNextCoin = PlayerPrefs.GetInt(profP1player + TimeToNextCoin_PrefsKey);
            TimeToNextStar = PlayerPrefs.GetInt(profP1player + TimeToNextStar_PrefsKey);

            numCoins = PlayerPrefs.GetInt(profP1player + numCoins_PrefKey);
            numStars = PlayerPrefs.GetInt(profP1player + numStars_PrefKey);

		}
		else
		{
			//the first time so save everything for all profiles
			whichprofile=0;
			// Each pass sets SAVEEVERYTHING again because SaveProgress clears the mask. Afterwards
			// the AorB key exists, holding whatever AorB contains at this point, so the next
			// LoadProgress reads the save instead.
			NeedtoSave=SAVEEVERYTHING;
			SaveProgress();
			whichprofile=1;
			NeedtoSave=SAVEEVERYTHING;
			SaveProgress();
            whichprofile = 2;
            NeedtoSave = SAVEEVERYTHING;
            SaveProgress();
            
            whichprofile = 0;
		}
	}
	
	
	public static int GetTodaysDayNum()
	{
		return TodaysDayNum;
	}
	public static int GetLastPlayDate()
	{
		return LastPlayDate;
	}
	public static int GetNumRewardIterations()
	{
		return numRewardIterations;
	}
	
	
	
	public static int GetEverythingOpen()
	{
		return EverythingOpen;
	}
		
	/// <summary>
	/// Flags are OR-ed in, so flags from earlier calls stay pending until SaveProgress clears them.
	/// </summary>
	public static void SetNeedToSave(int flag)
	{
		NeedtoSave|=flag;
	}

			
	public static int GetAorB()
	{
		return AorB;
	}
	
	public static int GetNoAdverts()
	{
		return NoAdverts;
	}
	
	/// <summary>
	/// The index must be 0..9; anything else makes the array access throw IndexOutOfRangeException.
	/// </summary>
	public static int GetAchievementWon(int whichachievement)
	{
		return AchievementsWon[whichachievement];
	}
	
	public static int GetDateFirstPlayed()
	{
		return DateFirstPlayed;
	}
	
	public static bool Getlikedonfacebook()
	{
		// Only exactly 1 counts as true; any other stored value gives false.
		if(likedonfacebook==1) return true;
		return false;
	}
	
	public static bool Getfollowedontwitter()
	{
		if(followedontwitter==1) return true;
		return false;
	}
	
	public static bool GetAllowFacebookReward()
	{
		if(allowFacebookReward==1) return true;
		return false;
	}
	
	public static bool GetAllowTwitterReward()
	{
		if(allowTwitterReward==1) return true;
		return false;
	}
	
	public static int GetNextCoinTime()
	{
		return TimeToNextCoin;
	}
	
	public static int GetNextStarTime()
	{
		return TimeToNextStar;
	}
	
	public static int GetNumCoins()
	{
		return numCoins;
	}
	public static int GetNumStars()
	{
		return numStars;
	}
	
	public static int GetTimeStampVar()
	{
		return timestamp;
	}
	
	public static int GetNumStarsUsed()
	{
		return numStarsUsed;
	}
	
	public static int GetNumCoinsUsed()
	{
		return numCoinsUsed;
	}
	
	public static int GetNumCelebsIdentified()
	{
		return numCelebsIdentified;
	}
	
	public static int GetNumMoviesIdentified()
	{
		return numMoviesIdentified;
	}
	
	public static int GetQuestionSaveStatus()
	{
		// -1 means nothing is saved for the selected issue; a value of 0 or more is the saved
		// question number.
		return currentQuestionSavedNum[SelectIssue2.comp.getIssueSelected()];
	}
	
	public static int GetQuestionHintUsed()
	{
		return currentQuestionHintUsed[SelectIssue2.comp.getIssueSelected()];
	}
	
	/// <summary>
	/// num is a letter or slot index from 0 to 23 within the selected issue.
	/// </summary>
	public static int GetLetter(int num)
	{
		return currentQuestionLettersUsed[SelectIssue2.comp.getIssueSelected(), num];
	}
	
	public static int GetSlotSave(int num)
	{
		return currentQuestionSlotUsedByButton[SelectIssue2.comp.getIssueSelected(), num];
	}
	
	public static int GetVungleGender()
	{
		return VungleGender;
	}
	
	public static int GetVungleAge()
	{
		return VungleAge;
	}
    public static int GetNumGetMoreCoinsPopupAppeared()
    {
        return numGetMoreCoinsPopupAppeared;
    }

    public static int GetNumGetMoreStarsPopupAppeared()
    {
        return numGetMoreStarsPopupAppeared;
    }

    public static void UpdateNumGetMoreCoinsPopupAppeared()
    {
        // These counters are saved with the settings group.
        numGetMoreCoinsPopupAppeared++;
        NeedtoSave |= SAVESETTINGS;
    }
    public static void UpdateNumGetMoreStarsPopupAppeared()
    {
        numGetMoreStarsPopupAppeared++;
        NeedtoSave |= SAVESETTINGS;
    }


    /// <summary>
    /// Updates the selected issue's letter, appends the change to the log for an incremental save,
    /// and switches off full-write mode. If the log is already full (24 entries), the array still
    /// changes but the key is written only by a later full write.
    /// </summary>
    public static void SetLetter(int num,int val)
    {
        currentQuestionLettersUsed[SelectIssue2.comp.getIssueSelected(), num] = val;
		saveAllLetters=false;
		if(letterAndSlotIndex<24)
		{
			whichLetterOrSlot[letterAndSlotIndex]=num;
			letterOrSlot[letterAndSlotIndex]=0;
			letterAndSlotIndex++;
		}

        NeedtoSave |= SAVE_QUESTION_STATUS_SINGLE;
    }

    /// <summary>
    /// Same as SetLetter, but for the slot array, logged with type 1.
    /// </summary>
    public static void SetSlotSave(int num,int val)
    {
        currentQuestionSlotUsedByButton[SelectIssue2.comp.getIssueSelected(), num] = val;
		saveAllLetters=false;
		if(letterAndSlotIndex<24)
		{
			whichLetterOrSlot[letterAndSlotIndex]=num;
			letterOrSlot[letterAndSlotIndex]=1;
			letterAndSlotIndex++;
		}

        NeedtoSave |= SAVE_QUESTION_STATUS_SINGLE;
    }
    
    /// <summary>
    /// Passing AllLetters as true asks the next save to write all 24 letters and slots; a SetLetter
    /// or SetSlotSave made after this call turns that request off again.
    /// </summary>
    public static void SetQuestionSaveStatus(int num, bool AllLetters)
    {
        currentQuestionSavedNum[SelectIssue2.comp.getIssueSelected()] = num;
        saveAllLetters = AllLetters;
        NeedtoSave |= SAVE_QUESTION_STATUS_SINGLE;
    }

    /// <summary>
    /// Takes the issue explicitly and raises SAVE_QUESTION_STATUS, which writes the saved number of
    /// every issue, so it does not depend on which issue is selected.
    /// </summary>
    public static void SetQuestionSaveStatusNoSaveYet(int issue)
    {
        currentQuestionSavedNum[issue] = -1;
        NeedtoSave |= SAVE_QUESTION_STATUS;
    }

    public static void SetQuestionHintUsed(int val)
    {
        currentQuestionHintUsed[SelectIssue2.comp.getIssueSelected()] = val;

        NeedtoSave |= SAVE_QUESTION_STATUS_SINGLE;
    }
    
    /// <summary>
    /// The coin timer restarts only when the balance crosses from 25 or more to below 25, the cap
    /// that DecCoinAndStarTime refills to. For example, 30 coins and num = -10 give 20, so the next
    /// coin is due one interval from now; starting at 20, the running timer is left alone.
    /// </summary>
    public static void UpdateCoins(int num)
    {
        if (numCoins >= 25 && (numCoins + num < 25))
        {
            TimeToNextCoin = GetTimeStamp() + Supersonic.ConfigHandler.GetInt("TimeToNextCoin");
            NeedtoSave |= SAVE_TIMES;
        }
        numCoins += num;
		// Refreshes the on-screen coin and star counts after every change.
		Main.comp.setCoinAndStarText();
        NeedtoSave |= SAVE_CURRENCY;
    }

    public static void UpdateStars(int num)
    {
        // Uses MAXISSUES (50) as the threshold, the same cap to which DecCoinAndStarTime refills
        // stars.
        if (numStars >= MAXISSUES && numStars + num < MAXISSUES)
        {
            TimeToNextStar = GetTimeStamp() + Supersonic.ConfigHandler.GetInt("TimeToNextStar");
            NeedtoSave |= SAVE_TIMES;
        }
        numStars += num;
		Main.comp.setCoinAndStarText();
        NeedtoSave |= SAVE_CURRENCY;
    }
    public static void UpdateNumStarsUsed(int num)
    {
        numStarsUsed += num;
        NeedtoSave |= SAVE_ACHIEVEMENTS;
    }

    public static void UpdateNumCoinsUsed(int num)
    {
        numCoinsUsed += num;
        NeedtoSave |= SAVE_ACHIEVEMENTS;
    }

    


    
    public static void UpdateCelebsIdentified()
    {
        numCelebsIdentified++;
        NeedtoSave |= SAVE_ACHIEVEMENTS;
    }
    
    public static void UpdateMoviesIdentified()
    {
        numMoviesIdentified++;
        NeedtoSave |= SAVE_ACHIEVEMENTS;
    }
    
    /// <summary>
    /// Counts issues whose status is 21 or more; locked (-1) and opened but unfinished issues are
    /// not counted.
    /// </summary>
    public static int GetNumIssuesCompleted()
    {
        int NumCompleted = 0;
        for (int i = 0; i < MAXISSUES; i++)
        {
            if (issueStatus[i] >= 21)
                NumCompleted++;
        }
        return NumCompleted;
    }
	
	/// <summary>
	/// Counts statuses above 0, so a new player, with only issue 0 set to 1, has one issue opened.
	/// </summary>
	public static int GetNumIssuesOpened()
	{
		int NumOpened = 0;
        for (int i = 0; i < MAXISSUES; i++)
        {
            if (issueStatus[i] > 0)
                NumOpened++;
        }
        return NumOpened;
	}
	
	/// <summary>
	/// Matches 4, 9, 14, …, 49, which is ten of the fifty issues. A negative issue gives a negative
	/// remainder in C# and never matches.
	/// </summary>
	public static bool isThisASpecialIssue(int issue)
	{
		if((issue%5) == 4)
            return true;
		else
            return false;
	}
	
	public static int GetNumSpecialsCompleted()
	{
		int NumCompleted = 0;
        for(int i=0;i<MAXISSUES;i++)
        {
            if (issueStatus[i] >= 21 && isThisASpecialIssue(i))
                NumCompleted++;
        }
        return NumCompleted;
	}
	
    public static int GetIssueStatus(int issue)
    {
        return issueStatus[issue];
    }
    public static void UpdateIssueStatus(int issue,int num)
    {
        // Overwrites the status rather than adding to it.
        issueStatus[issue] = num;
        NeedtoSave |= SAVE_ISSUE_STATUS;
    }
    
    
    /// <summary>
    /// Formats seconds as an optional day part followed by HH:MM:SS. For example, 90061 gives 25
    /// hours, 1 minute and 1 second; the 25 hours split into 1 day and 1 hour, giving the day word
    /// followed by ", 01:01:01".
    /// </summary>
    public static string makeatimestring(int totalTime)
    {
        int NumDays=0;
        
        int NumHours=totalTime/(60*60);
        int NumMinutes=(totalTime%(60*60))/(60);
        int NumSeconds=((totalTime%(60*60))%(60));
        // Days are split off only from whole hours, so any total under 24 hours shows no day part.
        if(NumHours>=24)
        {
            NumDays=NumHours/24;
            NumHours%=24;
            
        }
        
        string hours;
        string minutes;
        string seconds;
        if(NumHours<10) hours="0"+NumHours.ToString();
        else hours=NumHours.ToString();
        if(NumMinutes<10) minutes="0"+NumMinutes.ToString();
        else minutes=NumMinutes.ToString();
        if(NumSeconds<10) seconds="0"+NumSeconds.ToString();
        else seconds=NumSeconds.ToString();
        
        
        string finalstring = string.Empty;
        if (NumDays == 1)
        {
            // The singular and plural day words come from TextHandler, so the wording follows the
            // current language.
            finalstring += NumDays+" "+Supersonic.TextHandler.GetString("dayMess");
        }
        if(NumDays>1)
        {
            finalstring += NumDays+" "+Supersonic.TextHandler.GetString("daysMess");
        }
        if(NumDays>0) finalstring+=", ";
        
        finalstring+=hours+":"+minutes+":"+seconds;
        
        return finalstring;
        
    }
    
    /// <summary>
    /// Formats only minutes and seconds; both are taken from totalTime modulo 3600, so hours are
    /// dropped. For example, 3725 gives "02:05".
    /// </summary>
    public static string makeasmalltimestring(int totalTime)
    {

        int NumMinutes=(totalTime%(60*60))/(60);
        int NumSeconds=((totalTime%(60*60))%(60));
        
        
        string minutes;
        string seconds;
        if(NumMinutes<10) minutes="0"+NumMinutes.ToString();
        else minutes=NumMinutes.ToString();
        if(NumSeconds<10) seconds="0"+NumSeconds.ToString();
        else seconds=NumSeconds.ToString();

        return minutes + ":" + seconds;
        
    }
    /// <summary>
    /// Any int can be stored, but Getlikedonfacebook treats only 1 as true.
    /// </summary>
    public static void Setlikedonfacebook(int onoff)
    {
        likedonfacebook = onoff;
        NeedtoSave |= SAVESETTINGS;
    }
    public static void changeRewardTypeFacebook()
    {
        // Cycles the value 0 → 1 → 0.
        coinOrStarForFacebookPostingReward++;
        if(coinOrStarForFacebookPostingReward==2)
		{
			coinOrStarForFacebookPostingReward=0;
		}
        NeedtoSave |= SAVESETTINGS;
    }
	
    public static void changeRewardTypeTwitter()
    {
        coinOrStarForTwitterPostingReward++;
        if (coinOrStarForTwitterPostingReward == 2)
		{
			coinOrStarForTwitterPostingReward=0;
		}
        NeedtoSave |= SAVESETTINGS;
    }
	
	public static bool IsTwitterRewardStars()
	{
		if(coinOrStarForTwitterPostingReward==0)
		{
			return true;
		}
		return false;
	}
	
	public static bool IsFacebookRewardStars()
	{
		if(coinOrStarForFacebookPostingReward==0)
		{
			return true;
		}
		return false;
	}
	
    public static void Setfollowedontwitter(int onoff)
    {
        followedontwitter = onoff;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetAllowFacebookReward(int onoff)
    {
        allowFacebookReward = onoff;
        NeedtoSave |= SAVESETTINGS;
    }
    public static void SetAllowTwitterReward(int onoff)
    {
        allowTwitterReward = onoff;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void SetNoAdverts()
    {
        // Always stores 1, which GetNoAdverts callers and TurnOffAds test for.
        NoAdverts = 1;
        NeedtoSave |= SAVESETTINGS;
    }
    public static void SetNoAdverts(int val)
    {
        NoAdverts = val;
        NeedtoSave |= SAVESETTINGS;
    }
	
	public static void SetLastPlayDate(int num)
	{
		NeedtoSave|=SAVESETTINGS;
		LastPlayDate=num;
	}
	
	public static void SetTodaysDayNum(int num)
	{
		NeedtoSave|=SAVESETTINGS;
		// Clamps into 0..5, so 7 becomes 5 and -2 becomes 0.
		if(num>5) num=5;
		if(num<0) num=0;
		TodaysDayNum=num;
	}
	
	public static void SetTodaysDayNumNoSave(int num)
	{
		// Neither clamps nor flags a save, so the value is written only if another settings change
		// is saved later.
		TodaysDayNum=num;
	}
	
	public static void SetNumRewardIterations(int num)
	{
		NeedtoSave|=SAVESETTINGS;
		numRewardIterations=num;
	}
	

	
	public static void SetMusicAndSfxVolumeSave()
	{
		NeedtoSave|=SAVESETTINGS;
	}
	
    public static void SetAchievementWon(int whichachievement,int val)
    {
    	// Records only the first win: once the entry is non-zero, later calls change nothing,
    	// LastAchievementWon included.
    	if(AchievementsWon[whichachievement]==0)
    	{
        	NeedtoSave |= SAVE_ACHIEVEMENTS;
        	AchievementsWon[whichachievement] = val;
			LastAchievementWon=whichachievement;
        }
    }

    public static void SetAchievementSpecialWon(int whichachievement, int val)
    {
    	// Unlike SetAchievementWon, this overwrites any current value and always updates
    	// LastAchievementWon.
    	NeedtoSave|=SAVE_ACHIEVEMENTS;
    	AchievementsWon[whichachievement]=val;
		LastAchievementWon=whichachievement;
    }

	// Use this for initialization
	protected virtual void Start ()
    {
		
	}
	
	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Seconds counted within the current year; DayOfYear starts at 1, so the smallest value is
	/// 86,400 and the largest, late on day 366, is about 31.6 million, well inside int. It uses
	/// local time and starts over when the year changes.
	/// </summary>
	public static int GetTimeStamp()
	{
		System.DateTime t;
		t = System.DateTime.Now;
		return t.DayOfYear*24*60*60+t.TimeOfDay.Hours*60*60+t.TimeOfDay.Minutes*60+t.TimeOfDay.Seconds;
	}
	
	public static bool GetNoMoreRateThisApp()
	{
        return (NoMoreRateThisApp == 1);
	}
	
	public static void SetNoMoreRateThisApp()
	{
		NoMoreRateThisApp=1;
		NeedtoSave|=SAVESETTINGS;
	}
	public static void SetNoMoreRateThisApp(int val)
	{
		NoMoreRateThisApp=val;
		NeedtoSave|=SAVESETTINGS;
	}

	public static void DecNumLives()
	{
		
	}
    public static void incLevel()
    {
    }
	
    public static void SetMainTimeSave()
    {
        // Marks the refill due times for saving without changing them.
        NeedtoSave |= SAVE_TIMES;
    }
	
    /// <summary>
    /// Counts entries equal to 1 or -1; other non-zero values are not counted.
    /// </summary>
    public static int getNumberOfAchievements()
    {
        int count = 0;
        for (int i = 0; i < MAXACHIEVEMENTS; i++)
        {
            if (AchievementsWon[i] == 1 || AchievementsWon[i]==-1)
                count++;
        }
        return count;
    }
    
    /// <summary>
    /// Grants coins and stars for every refill interval that has elapsed, up to the caps, then
    /// flags currency and timers for saving and refreshes the on-screen counts if anything changed.
    /// </summary>
    public static void DecCoinAndStarTime()
    {
        bool finished = false;
        bool savemaintimes = false;
        int cointime = Supersonic.ConfigHandler.GetInt("TimeToNextCoin");
        int startime = Supersonic.ConfigHandler.GetInt("TimeToNextStar");
        timestamp = GetTimeStamp();

        int actualtime = timestamp;
        // A due time more than one interval in the future (the timestamp falls back when the year
        // changes) grants nothing: it is pulled back to one interval from now.
        if (TimeToNextCoin - actualtime > cointime)
        {
            TimeToNextCoin = actualtime + cointime;
            savemaintimes = true;
        }
        if (TimeToNextStar - actualtime > startime)
        {
            TimeToNextStar = actualtime + startime;
            savemaintimes = true;
        }
        // Each pass grants one coin and moves the due time on by one interval until it is in the
        // future. For example, with a 600 s interval, a due time of now-1300 and 20 coins, three
        // coins are granted and the next one falls due at now+500.
        while (!finished)
        {
            finished = true;
            if (actualtime >= TimeToNextCoin)
            {
                // At the 25-coin cap the loop stops with TimeToNextCoin still in the past;
                // UpdateCoins restarts it when the balance falls from 25 or more to below 25.
                if (numCoins < 25)
                {
                    numCoins++;
                    TimeToNextCoin += cointime;
                    savemaintimes = true;
                    finished = false;
                }
            }
            
        }
        finished = false;
        while(!finished)
        {
           	finished = true;
            if (actualtime >= TimeToNextStar)
            {
               	// The star cap is MAXISSUES (50), matching the threshold in UpdateStars.
               	if(numStars<PlayerProgress.MAXISSUES)
               	{              	
               		numStars++;
               		TimeToNextStar += startime;
               		savemaintimes  = true;
               		finished=false;
               	}
            }
         }
        if (savemaintimes)
        {
            NeedtoSave |= SAVE_TIMES;
            NeedtoSave |= SAVE_CURRENCY;
            Main.comp.setCoinAndStarText();
        }
    }
    
    /// <summary>
    /// Shuffles only positions 5..48 that are not special (i % 5 == 4), so positions 0 to 4 and
    /// every special issue keep their own index.
    /// </summary>
    public static void randomiseIssueOrder()
    {
        for (int i = 5; i < MAXISSUES; i++)//not the first issue or the special issues
        {
            if ((i % 5) == 4)
                continue;
            // Random.Range with int arguments excludes the maximum, so iss falls in 5..48, and the
            // loop redraws until it lands on a non-special index.
            int iss = Random.Range(5, MAXISSUES - 1);
            while ((iss % 5) == 4)
                iss = Random.Range(5, MAXISSUES - 1);

            int temp = issueOrder[i];
            issueOrder[i] = issueOrder[iss];
            issueOrder[iss] = temp;
        }
    }

    public static int getIssueRandOrder(int num)
    {
        return issueOrder[num];
    }
    public static bool HasCurrentIssueBeenCompleted()
    {
        
        // Completed means a status of 21 or more for the selected issue.
        if (issueStatus[SelectIssue2.comp.getIssueSelected()] >= 21)
            return true;
        else
            return false;
    }

	public static void SetupSaleIfRequired()
	{
		// if sales on, make sales on, else off
		CoinsOnSale = false;
		StarsOnSale = false;
		// An active special offer ends the method here with both sale flags off, leaving the
		// percentages as they are, so the bonus getters keep returning the offer's percentage.
		if(CoinsOnSpecialOffer==1)
		{
			return;
		}
		if(StarsOnSpecialOffer==1)
		{
			return;
		}
		if(Supersonic.ConfigHandler.GetInt("SaleOn")==1 && Supersonic.ConfigHandler.GetInt("CoinsExtra")>0)
		{
			CoinsOnSale=true;
		}
		if(Supersonic.ConfigHandler.GetInt("SaleOn")==1 && Supersonic.ConfigHandler.GetInt("StarsExtra")>0)
		{
			StarsOnSale=true;
		}
		System.DateTime t;
		t = System.DateTime.Now;
		// YYYYMMDD as an integer: each part has its own decimal digits, so numeric order matches
		// calendar order and the configured dates can be compared directly.
		int datenum = 10000*t.Year+100*t.Month+t.Day;
		int datestart=Supersonic.ConfigHandler.GetInt("SaleStartDate");
		int dateend=Supersonic.ConfigHandler.GetInt("SaleEndDate");
        // SaleEndDate is kept as a day count, so the time left is right across month and year ends.
        System.DateTime end;
        SaleEndDate = System.DateTime.TryParseExact(dateend.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out end) ? (int)(end.Ticks / System.TimeSpan.TicksPerDay) : 0;
		// The sale is on only from SaleStartDate to SaleEndDate, both days included.
		if(datenum<datestart || datenum>dateend)
		{
			CoinsOnSale=StarsOnSale=false;
		}
		// Read even when no sale is on; the bonus getters return them only while a sale or offer
		// is active.
		CoinsExtraPercentage = Supersonic.ConfigHandler.GetInt("CoinsExtra");
		StarsExtraPercentage = Supersonic.ConfigHandler.GetInt("StarsExtra");
	}

	public static bool AreCoinsOnSale()
	{
		return CoinsOnSale;
	}
	
	/// <summary>
	/// Returns the configured percentage while coins are on sale or on special offer, and 0
	/// otherwise.
	/// </summary>
	public static int GetCoinsBonusPercentage()
	{
		if(AreCoinsOnSale() || AreCoinsOnSpecialOffer())
		{
			return CoinsExtraPercentage;
		}
		return 0;
	}
	
	public static bool AreStarsOnSale()
	{
		return StarsOnSale;
	}

	public static int GetStarsBonusPercentage()
	{
		if(AreStarsOnSale() || AreStarsOnSpecialOffer())
		{
			return StarsExtraPercentage;
		}
		return 0;
	}
    
    public static bool AreCoinsOnSpecialOffer()
    {
        return CoinsOnSpecialOffer==1;
    }

    public static bool AreStarsOnSpecialOffer()
    {
        return StarsOnSpecialOffer == 1;
    }

    public static void SetSpecialOffer1LastDateOffered()
    {
        System.DateTime t;
        t = System.DateTime.Now;
        // Stores today as a YYYYMMDD integer, the same format SetupSaleIfRequired compares.
        int datenum = 10000 * t.Year + 100 * t.Month + t.Day;
        SpecialOffer1LastDateOffered = datenum;
        NeedtoSave |= SAVESETTINGS;
    }

	public static void SetSpecialOffer2LastDateOffered()
	{
        System.DateTime t;
        t = System.DateTime.Now;
        int datenum = 10000*t.Year+100*t.Month+t.Day;
        SpecialOffer2LastDateOffered=datenum;
       	NeedtoSave |= SAVESETTINGS;
    }

    public static void SetSpecialOffer3LastDateOffered()
    {
        System.DateTime t;
        t = System.DateTime.Now;
        int datenum = 10000 * t.Year + 100 * t.Month + t.Day;
        SpecialOffer3LastDateOffered = datenum;
        NeedtoSave |= SAVESETTINGS;
    }
    
    public static void SetSpecialOffer4LastDateOffered()
    {
        System.DateTime t;
        t = System.DateTime.Now;
        int datenum = 10000*t.Year+100*t.Month+t.Day;
        SpecialOffer4LastDateOffered=datenum;
        NeedtoSave |= SAVESETTINGS;
    }

	public static void SetSpecialOfferTimeStamp(int num)
	{
        // num is an offset in seconds, in the same units as GetTimeStamp.
        SpecialOfferTimeStamp = GetTimeStamp()+num;
        NeedtoSave |= SAVESETTINGS;
	}
	

    public static void SwitchOffSpecialOffer()
    {
        CoinsOnSpecialOffer = 0;
        StarsOnSpecialOffer = 0;
        // Sale flags are untouched; SetupSaleIfRequired must run again for a sale to take over
        // from the offer.
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Covers all four flags; AreWeDoingSale and AreWeDoingOffer below split the same test in two.
    /// </summary>
    public static bool AreWeDoingSaleOrOffer()
    {
     	if(AreStarsOnSale()) return true;
    	if(AreCoinsOnSale()) return true;
        if (AreStarsOnSpecialOffer()) return true;
        if (AreCoinsOnSpecialOffer()) return true;
        return false;
    }
    
    
    public static bool AreWeDoingSale()
    {
        if (AreStarsOnSale()) return true;
        if (AreCoinsOnSale()) return true;
        return false;
    }


    public static bool AreWeDoingOffer()
    {
        if (AreStarsOnSpecialOffer()) return true;
        if (AreCoinsOnSpecialOffer()) return true;
        return false;
    }

    public static void LogCoinsPurchase(int num)
    {

        System.DateTime t;
        t = System.DateTime.Now;
        int datenum = 10000 * t.Year + 100 * t.Month + t.Day;
        // Adds to the running total and replaces the last-purchase date with today as YYYYMMDD.
        TotalCoinsPurchased += num;
        DateOfLastCoinsPurchase = datenum;
        NeedtoSave |= SAVESETTINGS;
    }

    public static void LogStarsPurchase(int num)
    {

        System.DateTime t;
        t = System.DateTime.Now;
        int datenum = 10000 * t.Year + 100 * t.Month + t.Day;
        TotalStarsPurchased += num;
        DateOfLastStarsPurchase = datenum;
        NeedtoSave |= SAVESETTINGS;
    }
    
    public static void TurnOffAds()
    {
        // Returns early when ads are already off, so the flag and the banner removal happen only
        // once.
        if (NoAdverts == 1) return;
        SetNoAdverts();
        // A banner already on screen is removed immediately, since setting the flag alone does not
        // affect what is shown.
        if (AMAManager.system.isShowingBanner)
        {
            AMAManager.system.RemoveBanner();
        }
    }
}
