/*
 * Handles button, touch and animation-event callbacks for the menus, hint buttons, stores and
 * issue-select carousel, working almost entirely through shared singletons such as Main.comp,
 * Popup.comp, SelectIssue2.comp and GameScreen7.comp rather than fields of its own. Awake
 * publishes the instance through the static comp property so other scripts can reach it. Touches
 * on the carousel drive SelectIssue2's yCurrent, ySpeed and moveStatus. A touch that never moved
 * ends in playIssuePressed, which unlocks the issue with stars if needed, loads its questions into
 * Main.comp.GameData and, after a 0.8 second coroutine, switches to the question screen. Store
 * buttons lead to purchases, rewarded videos or an offerwall, and their callbacks credit stars or
 * coins and resume music.
 */
using UnityEngine;
using System.Collections;
using P31.RestKit;
using UnityEngine.UI;
using Supersonic;
using P31.UnityKeychain;
using Prime31;

public class ButtonPresses : MonoBehaviour
{
    /// <summary>
    /// Holds the last ButtonPresses to run Awake; it stays null until then.
    /// </summary>
    private static ButtonPresses m_component = null;

    public static ButtonPresses comp
    {
        get { return m_component; }
    }

    // Use this for initialization
    void Awake()
    {
        // Overwrites any earlier instance, so if several exist the last one to wake is the one
        // comp returns.
        m_component = this;
    }

    void Start()
    {
    
    }

    void Update()
    {
    }

    /// <summary>
    /// Leaves the intro for the issue-select screen: shows the game components, hides the back
    /// button, re-centres SelectIssue2 on the last open issue and refreshes its covers.
    /// </summary>
    public void startPressed()
    {
        //if intro is playing kill it.
        if (Boot.instance != null) Destroy(Boot.instance.gameObject);

        Main.comp.GameScreenComponents.SetActive(true);
        Main.comp.GameScreenComponents.GetComponent<Animator>().SetTrigger("BringOnGameScreenComponents");
        Main.comp.MenuBarBackButton.SetActive(false);
        Main.comp.IssueSelect2.SetActive(true);
		SelectIssue2.comp.setIssueNumberToLastOpenIssue();
        SelectIssue2.comp.setIssueCovers();
        // Starts the carousel with no drag in progress.
        SelectIssue2.comp.beingTouched = false;
        Main.comp.SeeIfSaleOfferSunburstShown();
        Sfx.instance.Play("select");
    }

    public void screenTouched(TouchBox.TouchData data)
    {
        Main.comp.screenTouched = true;
    }

    /// <summary>
    /// Starts a letter hint unless one is already running (doingHint above 0). The coin cost badge
    /// appears only when the player has enough coins, but the animation and hint state are set
    /// whether or not they can pay.
    /// </summary>
    public void letterHintPressed()
    {
        if (GameScreen7.comp.doingHint > 0) return;

        // The cost comes from config key NumCoinsNeededForAHintLetter; a cost of 10 shows the
        // badge text "-10".
        int numCoinsNeeded = Supersonic.ConfigHandler.GetInt("NumCoinsNeededForAHintLetter");
        if (PlayerProgress.GetNumCoins() >= numCoinsNeeded)
        {
            Main.comp.CoinCost.SetActive(true);
            Text coinsText = Main.comp.CoinCost.GetComponentInChildren<Text>();
            coinsText.text = "-" + numCoinsNeeded;
        }

        // GameScreen7 is given the animator and trigger that were fired; doingHint = 1 marks the
        // hint as started, and performLetterHintCount is set from GetNumberOfHints.
        GameScreen7.comp.LetterHint.GetComponent<Animator>().SetTrigger("QuickSelect");
        GameScreen7.comp.triggeredAnim = true;
        GameScreen7.comp.animator = GameScreen7.comp.LetterHint.GetComponent<Animator>();
        GameScreen7.comp.animName = "QuickSelect";
        GameScreen7.comp.doingHint = 1;
        GameScreen7.comp.performLetterHintCount = GameScreen7.comp.GetNumberOfHints();
        Sfx.instance.Play("notification");
    }

    /// <summary>
    /// Hides the star cost badge that nuggetHintPressed and playIssuePressed switch on.
    /// </summary>
    public void switchOffStarCostObject()
    {
        Main.comp.StarCost.SetActive(false);
    }

    /// <summary>
    /// Hides the coin cost badge that letterHintPressed switches on.
    /// </summary>
    public void switchOffCoinCostObject()
    {
        Main.comp.CoinCost.SetActive(false);
    }

    /// <summary>
    /// Same flow as letterHintPressed but priced in stars from NumStarsNeededForAHintClue; ignored
    /// once three or more nuggets are showing or while a nugget hint is already running.
    /// </summary>
    public void nuggetHintPressed()
    {
        if ((GameScreen7.comp.numNuggetsShowing >= 3) || (GameScreen7.comp.doingNuggetHint > 0)) return;
        int numStarsNeeded = Supersonic.ConfigHandler.GetInt("NumStarsNeededForAHintClue");
        if (PlayerProgress.GetNumStars() >= numStarsNeeded)
        {
            Main.comp.StarCost.SetActive(true);
            Text starsText = Main.comp.StarCost.GetComponentInChildren<Text>();
            starsText.text = "-" + numStarsNeeded;
        }
        GameScreen7.comp.NuggetHint.GetComponent<Animator>().SetTrigger("QuickSelectReverseY");
        GameScreen7.comp.triggeredAnim = true;
        GameScreen7.comp.animator = GameScreen7.comp.NuggetHint.GetComponent<Animator>();
        GameScreen7.comp.animName = "QuickSelectReverseY";
        GameScreen7.comp.doingNuggetHint = 1;
        Sfx.instance.Play("notification");
    }

    /// <summary>
    /// Opens the star store, plays a sound and logs an analytics event; menuCoinButtonPressed does
    /// the same for the coin store.
    /// </summary>
    public void menuStarButtonPressed()
    {
        Popup.comp.bringonPopup(Popup.popuplist.POPUP_STARSTORE);
        Sfx.instance.Play("CORRECT");
        Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_STARS_CLICKED);
    }

    public void menuCoinButtonPressed()
    {
        Popup.comp.bringonPopup(Popup.popuplist.POPUP_COINSTORE);

        Sfx.instance.Play("CORRECT");
        Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_COINS_CLICKED);
    }

    /// <summary>
    /// Passes true to Popup.backPressed, whereas the X button passes false after first moving the
    /// current popup to the beginning.
    /// </summary>
    public void menuBackButtonPressed()
    {
        Popup.comp.backPressed(true);
    }

    public void menuXButtonPressed()
    {
        Popup.comp.MoveCurrentPopupToBeginning();
        Popup.comp.backPressed(false);
        Sfx.instance.Play("xbutton");
    }

    public void menuSettingsButtonPressed()
    {
        Popup.comp.bringonPopup(Popup.popuplist.POPUP_SETTINGS);
        Sfx.instance.Play("CORRECT");
    }

    /// <summary>
    /// Dispatches a numbered button by the popup currently shown: in settings, 0 to 5 open the
    /// store, achievements, daily rewards, audio, credits or the more-apps view; in the store, 0
    /// and 1 open the star and coin stores. Any other popup or number does nothing except play the
    /// sound at the end.
    /// </summary>
    public void menuSettingsButtonPressed(int butNum)
    {
        Popup.popuplist currentMenu = Popup.comp.getCurrentPopupID();
        switch (currentMenu)
        {
            case Popup.popuplist.POPUP_SETTINGS:
                switch (butNum)
                {
                    case 0:
                        Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_STORE_MENU_CLICKED);
                        Popup.comp.bringonPopup(Popup.popuplist.POPUP_STORE);
                        break;
                    case 1:
                        Popup.comp.bringonPopup(Popup.popuplist.POPUP_ACHIEVEMENT_TABLE);
                        break;
                    case 2:
                        Popup.comp.bringonPopup(Popup.popuplist.POPUP_DAILYREWARD_TABLE);
                        break;
                    case 3:
                        Popup.comp.bringonPopup(Popup.popuplist.POPUP_AUDIO);
                        break;
                    case 4:
                        Popup.comp.bringonPopup(Popup.popuplist.POPUP_CREDITS);
                        break;
                    case 5:
                        Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_MORE_GAMES_CLICKED);
                        // Main.comp.onShowingCBMoreAppsCompleted is passed as the completion
                        // callback.
                        CBManager.system.ShowMoreApps(Main.comp.onShowingCBMoreAppsCompleted);
                        break;
                }
                break;
            
            case Popup.popuplist.POPUP_STORE:
                if (butNum == 0)
                {
                    Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_STORE_STARS_CLICKED);
                    Popup.comp.bringonPopup(Popup.popuplist.POPUP_STARSTORE);
                }
                if (butNum == 1)
                {
                    Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_STORE_COINS_CLICKED);
                    Popup.comp.bringonPopup(Popup.popuplist.POPUP_COINSTORE);
                }
                break;
            
        }
        Sfx.instance.Play("CORRECT");

    }


    public void PopupOn()
    {
    }

    /// <summary>
    /// Hides Popup2 when whichPopupOn is 0 and Popup1 otherwise.
    /// </summary>
    public void endPopup()
    {
        if (Popup.comp.whichPopupOn == 0)
        {
            Popup.comp.Popup2.SetActive(false);
        }
        else
        {
            Popup.comp.Popup1.SetActive(false);
        }
    }

    /// <summary>
    /// When the menu index is back at 0, hides both popup panels and the faded background and
    /// advances two pending states; at any other index it only hides one panel through endPopup.
    /// </summary>
    public void endPopupLeft()
    {
        int currentMenuIndex = Popup.comp.getCurrentMenuIndex();
        if (currentMenuIndex == 0)
        {
            Popup.comp.PopupFadedBackground.SetActive(false);
            Popup.comp.Popup1.SetActive(false);
            Popup.comp.Popup2.SetActive(false);

            // A completed issue sets backToIssueSelectFlag to 1 in YesButtonPressed; closing the
            // last popup advances it to 2. Likewise checkAchievementStatus 2 becomes 1.
            if (Main.comp.backToIssueSelectFlag == 1)
            {
                Main.comp.backToIssueSelectFlag = 2;
            }

            if (Achievements.comp.checkAchievementStatus == 2)
            {
                Achievements.comp.checkAchievementStatus = 1;
            }
        }
        else
        {
            endPopup();
        }
    }


    /// <summary>
    /// Maps the pack number to a store item ID, then to its index in Main.comp.allProducts, and
    /// asks IAPManager to buy that product with Main.comp.OnPurchaseCompleted as the callback.
    /// </summary>
    public void purchasingStars(int pack) {
        Popup.comp.gPackNum = pack;
        string item = Exchange.comp.GetItemIDForStarsPackNumber(pack);
        int prodNum = Exchange.comp.getProductNumInList(item);
        IAP.Product p = Main.comp.allProducts[prodNum];
        Main.comp.requestPurchaseOK = IAPManager.system.Purchase(p, Main.comp.OnPurchaseCompleted);

        // The processing popup opens in both cases; PurchaseStatus is FAIL when the request was
        // refused at once and PROCESSING when it was accepted.
        if (Main.comp.requestPurchaseOK == false)
        {
            Popup.comp.PurchaseStatus = Popup.purchasestatus.PURCHASE_FAIL;
            Popup.comp.bringonPopup(Popup.popuplist.POPUP_PURCHASE_STARS_PROCESSING);
        }
        else
        {
            Popup.comp.PurchaseStatus = Popup.purchasestatus.PURCHASE_PROCESSING;
            Popup.comp.bringonPopup(Popup.popuplist.POPUP_PURCHASE_STARS_PROCESSING);
            // requestPurchaseOK is reset after an accepted request, so it holds the request result
            // only until the popup has opened.
            Main.comp.requestPurchaseOK = false;
        }
    }

    /// <summary>
    /// Coin version of purchasingStars, using the coin pack ID lookup and the coins processing
    /// popup.
    /// </summary>
    public void purchasingCoins(int pack)
    {
        Popup.comp.gPackNum = pack;
        string item = Exchange.comp.GetItemIDForCoinsPackNumber(pack);
        int prodNum = Exchange.comp.getProductNumInList(item);
        IAP.Product p = Main.comp.allProducts[prodNum];
        Main.comp.requestPurchaseOK = IAPManager.system.Purchase(p, Main.comp.OnPurchaseCompleted);

        if (Main.comp.requestPurchaseOK == false)
        {
            Popup.comp.PurchaseStatus = Popup.purchasestatus.PURCHASE_FAIL;
            Popup.comp.bringonPopup(Popup.popuplist.POPUP_PURCHASE_COINS_PROCESSING);
        }
        else
        {
            Popup.comp.PurchaseStatus = Popup.purchasestatus.PURCHASE_PROCESSING;
            Popup.comp.bringonPopup(Popup.popuplist.POPUP_PURCHASE_COINS_PROCESSING);
            Main.comp.requestPurchaseOK = false;
        }
    }


    /// <summary>
    /// Reads the entry one below getCurrentMenuIndex in menuArray, so the index must be at least 1
    /// here or the array read throws. In either store, buttons below 4 buy a pack and button 5
    /// plays a rewarded video if one is available; in the coin store button 4 opens the offerwall
    /// placement. Any other number only plays the sound.
    /// </summary>
    public void purchaseButtonPressed(int buttonNum)
    {
        Popup.popuplist currentMenu = Popup.comp.menuArray[Popup.comp.getCurrentMenuIndex() - 1];
        switch (currentMenu)
        {
            case Popup.popuplist.POPUP_STARSTORE:
                if (buttonNum < 4)
                {
                	purchasingStars(buttonNum);
                }
                else if (buttonNum == 5)
                {
                    if (VideoAdHelper.instance.CanShowVideoAd(VideoAdHelper.VideoId.Stars))
                    {
                        // Music is paused before the video or offerwall and resumed by
                        // watchedAdAction or watchedTJAction.
                        Music.instance.Pause();
                        VideoAdHelper.instance.ShowVideoAd(VideoAdHelper.VideoId.Stars, watchedAdAction);
                    }
                }
                break;
            case Popup.popuplist.POPUP_COINSTORE:
                if (buttonNum < 4)
                {
                	purchasingCoins(buttonNum);
                }
                else if (buttonNum == 4)
                {
                    if (TJManager.system.IsPlacementAvailable("offerwall"))
                    {
                        Music.instance.Pause();
                        TJManager.system.ShowPlacement("offerwall", watchedTJAction);
                    }
                }
                else if (buttonNum == 5)
                {
                    if (VideoAdHelper.instance.CanShowVideoAd(VideoAdHelper.VideoId.Coins))
                    {
                        Music.instance.Pause();
                        VideoAdHelper.instance.ShowVideoAd(VideoAdHelper.VideoId.Coins, watchedAdAction);
                    }
                }
                break;
        }
        Sfx.instance.Play("CORRECT");
    }

    /// <summary>
    /// Offerwall callback; the string argument is ignored and only the music resumes.
    /// </summary>
    public void watchedTJAction(string str)
    {
        Music.instance.Resume();
    }

    /// <summary>
    /// On success, credits the reward type stored in VideoAdHelper.whichVideoId, using config key
    /// videoAdRewardStars or videoAdRewardCoins, sets Popup's forceUpdateNumber and shows the
    /// matching reward banner. Music resumes whether or not the video succeeded.
    /// </summary>
    public void watchedAdAction(bool success)
    {
        if (success != false)
        {
            switch (VideoAdHelper.instance.whichVideoId)
            {
                case VideoAdHelper.VideoId.Stars:
                {
                    PlayerProgress.UpdateStars(Supersonic.ConfigHandler.GetInt("videoAdRewardStars"));
                    Popup.comp.forceUpdateNumber = true;

                    Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_WATCHED_AD_STARS);
                    Main.comp.WatchedVideoAdRewardStars.SetActive(true);
                    Sfx.instance.Play("fanfare1_1");
                            break;
                }
                case VideoAdHelper.VideoId.Coins:
                {
                    PlayerProgress.UpdateCoins(Supersonic.ConfigHandler.GetInt("videoAdRewardCoins"));
                    Popup.comp.forceUpdateNumber = true;

                    Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_WATCHED_AD_COINS);
                    Main.comp.WatchedVideoAdRewardCoins.SetActive(true);
                    Sfx.instance.Play("fanfare1_1");
                            break;
                }
            }
        }
        Music.instance.Resume();
    }

    /// <summary>
    /// Acts on the confirm button of the popup shown. Running short of stars, or unlocking an
    /// issue, leads to the star store; running short of coins leads to the coin store; promotions
    /// lead to the store, each through bringonPopupOverwriteCurrent. A completed issue sets
    /// backToIssueSelectFlag to 1 before closing, and an achievement popup just closes.
    /// </summary>
    public void YesButtonPressed()
    {
        Popup.popuplist currentMenu = Popup.comp.getCurrentPopupID();
        switch (currentMenu)
        {
            case Popup.popuplist.POPUP_MORE_STARS:
            case Popup.popuplist.POPUP_UNLOCK_ISSUE:
                Popup.comp.bringonPopupOverwriteCurrent(Popup.popuplist.POPUP_STARSTORE);
                break;
            case Popup.popuplist.POPUP_MORE_COINS:
                Popup.comp.bringonPopupOverwriteCurrent(Popup.popuplist.POPUP_COINSTORE);
                break;
            case Popup.popuplist.POPUP_COMPLETED_ISSUE:
                Main.comp.backToIssueSelectFlag = 1;
                Popup.comp.backPressed(false);
                break;
            case Popup.popuplist.POPUP_ACHIEVEMENT:
                Popup.comp.backPressed(false);
                break;
            case Popup.popuplist.POPUP_PROMOTE_A_SALE:
            case Popup.popuplist.POPUP_PROMOTE_OFFER1:
            case Popup.popuplist.POPUP_PROMOTE_OFFER2:
            case Popup.popuplist.POPUP_PROMOTE_OFFER3:
            case Popup.popuplist.POPUP_PROMOTE_OFFER4:
                Popup.comp.bringonPopupOverwriteCurrent(Popup.popuplist.POPUP_STORE);
                break;
        }

        Sfx.instance.Play("CORRECT");
    }

    /// <summary>
    /// Ignored until AllowTopMenuReturn is set in waitForSelectAnimToFinish. Both branches set
    /// backToIssueSelectFlag to 3, which Celeb.endOfTakeOffAnim checks in order to return to issue
    /// select.
    /// </summary>
    public void BackButtonTopMenu()
    {
        if (Main.comp.AllowTopMenuReturn == false) return;

        if ((Main.comp.allowTakeOffFact == true) && (Main.comp.TouchBox.activeSelf == true))
        {
            // A fact box that may be removed is animated off instead of the question; clearing
            // allowTakeOffFact means a second press takes the other branch.
            Main.comp.allowTakeOffFact = false;
            Main.comp.screenTouched = false;
            Main.comp.FactBox.GetComponent<Animator>().SetTrigger("FactOff");
            Main.comp.TouchBox.SetActive(false);
            Main.comp.backToIssueSelectFlag = 3;
            Main.comp.MenuBarBackButton.SetActive(false);
            Sfx.instance.Play("backbutton_2");
            SelectIssue2.comp.setIssueNumberToLastOpenIssue();
            return;
        }

        // With no removable fact box showing, the question is taken off directly.
        IssueQuestion.comp.takeOffQuestion();
        Main.comp.backToIssueSelectFlag = 3;
        Main.comp.MenuBarBackButton.SetActive(false);
    }

    public void switchOffIssueSelect2Object()
    {
        Main.comp.IssueSelect2.SetActive(false);
    }

    /// <summary>
    /// Moves HoldActivityStatus from 1 to 2; the carousel touch handlers ignore input while it is
    /// not 0. Also resets AllowOfferOrAchievementStatus, which playIssuePressed sets to 1 after
    /// spending stars.
    /// </summary>
    public void endOfBringOnIssueSelect2Animation()
    {
        if (Main.comp.HoldActivityStatus == 1)
        {
            Main.comp.HoldActivityStatus = 2;
        }

        Main.comp.AllowOfferOrAchievementStatus = 0;
    }


    /// <summary>
    /// Shows achievements through SocialGamingManager.
    /// </summary>
    public void gameCentreButtonPress()
    {
        SocialGamingManager.system.ShowAchievements();
    }

    public void SunburstSaleButtonPressed()
    {
        Main.comp.setUpFlurryAnalyticsEvent(Main.flurryEvent.FE_SPECIAL_CLICKED);
        Popup.comp.bringonPopup(Popup.popuplist.POPUP_STORE);
        Sfx.instance.Play("CORRECT");
    }

    /// <summary>
    /// Marks the touch as a possible tap (TouchSelectThisIssueStatus 1) and starts a drag from its
    /// y. Touches are ignored while HoldActivityStatus is not 0.
    /// </summary>
    public void SelectIssueBeginTouch(TouchBox.TouchData data)
    {
        if (Main.comp.HoldActivityStatus != 0) return;
        Main.comp.TouchSelectThisIssueStatus = 1;

        // While issue 1 has status -1 dragging is skipped, but the tap flag above is already set.
        if (PlayerProgress.GetIssueStatus(1) == -1) { return; }

        Debug.Log("Touch Begin, localPosX=" + data.localPosition.x + " localPosY=" + data.localPosition.y);

        SelectIssue2.comp.yCurrent = data.localPosition.y;
        SelectIssue2.comp.ySpeed = 0.0f;
        SelectIssue2.comp.moveStatus = 1;
        SelectIssue2.comp.beingTouched = true;
    }

    /// <summary>
    /// The touch opens the centred issue only if it never moved (status still 1), nothing holds
    /// input and ySpeed is exactly 0; the tap state is then cleared either way.
    /// </summary>
    public void SelectIssueEndTouch(TouchBox.TouchData data)
    {
        Debug.Log("Touch End, localPosX=" + data.localPosition.x + " localPosY=" + data.localPosition.y);

        SelectIssue2.comp.beingTouched = false;

        if ((Main.comp.TouchSelectThisIssueStatus == 1) && (Main.comp.HoldActivityStatus == 0) && (SelectIssue2.comp.ySpeed == 0.0f)) playIssuePressed();

        Main.comp.TouchSelectThisIssueStatus = 0;
    }

    /// <summary>
    /// Any movement turns the touch into a drag (status 2), so it can no longer count as a tap.
    /// </summary>
    public void SelectIssueTouchMoved(TouchBox.TouchData data)
    {
        if (Main.comp.HoldActivityStatus != 0) return;

        Main.comp.TouchSelectThisIssueStatus = 2;
        
        if (PlayerProgress.GetIssueStatus(1) == -1) { return; }

        if (SelectIssue2.comp.moveStatus == 1)
        {
            // The swipe direction is fixed on the first move (moveStatus 1). A fall in y swipes
            // down unless the carousel is at issue 0, and any other move swipes up unless it is at
            // issue 49. At either end the speed is zeroed, the move is dropped and moveStatus
            // stays 1, so the next move checks again.
            if (SelectIssue2.comp.yCurrent > data.localPosition.y)
            {
                    if (SelectIssue2.comp.issueNumber == 0)
                    {
                        SelectIssue2.comp.ySpeed = 0.0f;
                        SelectIssue2.comp.yCurrent = data.localPosition.y;
                        return;
                    }
                    else
                    {
                        SelectIssue2.comp.setStartPosDownSwipe(0.0f);
                        SelectIssue2.comp.moveStatus = 2;
                    }
            }
            else
            {
                    if (SelectIssue2.comp.issueNumber == 49)
                    {
                        SelectIssue2.comp.ySpeed = 0.0f;
                        SelectIssue2.comp.yCurrent = data.localPosition.y;
                        return;
                    }
                    else
                    {
                        SelectIssue2.comp.setStartPosUpSwipe(0.0f);
                        SelectIssue2.comp.moveStatus = 3;
                    }
            }
        }

        // Speed is the y change divided by 1.75; moving up 35 units gives ySpeed 20.
        SelectIssue2.comp.ySpeed = data.localPosition.y - SelectIssue2.comp.yCurrent;
        SelectIssue2.comp.ySpeed /= 1.75f;
        SelectIssue2.comp.yCurrent = data.localPosition.y;
        SelectIssue2.comp.beingTouched = true;
    }

    /// <summary>
    /// Clears the drag and tap state without opening an issue.
    /// </summary>
    public void SelectIssueTouchAborted(TouchBox.TouchData data)
    {
        SelectIssue2.comp.beingTouched = false;
        Main.comp.TouchSelectThisIssueStatus = 0;
    }


    /// <summary>
    /// Waits 0.8 seconds after the select animation is triggered, then takes the carousel off, sets
    /// up the question, shows the back button and switches to the in-game tune. BackButtonTopMenu
    /// works only once AllowTopMenuReturn is set here.
    /// </summary>
    IEnumerator waitForSelectAnimToFinish()
    {
        yield return new WaitForSeconds(0.8f);
        
        Main.comp.IssueSelect2.GetComponent<Animator>().SetTrigger("TakeOffIssueSelect2");
        IssueQuestion.comp.setUpQuestion();
        Main.comp.MenuBarBackButton.SetActive(true);
        Main.comp.AllowTopMenuReturn = true;
        Music.instance.currentTune = Music.Tunes.IN_GAME_TUNE;
        if (Main.comp.SaleSunburstTopMenu.activeSelf) { Main.comp.SaleSunburstTopMenu.SetActive(false); }
        yield break;
    }


    /// <summary>
    /// Opens the centred issue: status -1 is refused, and status 0 means locked. A locked issue
    /// opens POPUP_UNLOCK_ISSUE when stars are short, or else charges its cost, shows the badge and
    /// marks the issue unlocked (status 1). A cost of 0 unlocks it without a charge or badge.
    /// </summary>
    public void playIssuePressed()
    {
        int issueSelected = SelectIssue2.comp.issueNumber;
        if (PlayerProgress.GetIssueStatus(issueSelected) == -1) return;

        SelectIssue2.comp.Circles[1].GetComponent<Animator>().SetTrigger("SelectIssue2Button");
        if (PlayerProgress.GetIssueStatus(issueSelected) == 0)
        {
            Sfx.instance.Play("select");
            // The cost key is CostToOpen followed by the issue index, for example CostToOpen7 for
            // issue 7.
            string costString = "CostToOpen" + issueSelected;
            int costToOpenIssue = Supersonic.ConfigHandler.GetInt(costString);
            int numberOfStars = PlayerProgress.GetNumStars();
            if (numberOfStars < costToOpenIssue)
            {
                Popup.comp.bringonPopup(Popup.popuplist.POPUP_UNLOCK_ISSUE);
                return;
            }
            else if (costToOpenIssue > 0)
            {
                PlayerProgress.UpdateStars(-costToOpenIssue);
                PlayerProgress.UpdateNumStarsUsed(costToOpenIssue);
                Main.comp.StarCost.SetActive(true);
                Text starsText = Main.comp.StarCost.GetComponentInChildren<Text>();
                starsText.text = "-" + costToOpenIssue;
                Main.comp.AllowOfferOrAchievementStatus = 1;
            }
            PlayerProgress.UpdateIssueStatus(issueSelected, 1);
            PlayerProgress.SetQuestionSaveStatusNoSaveYet(issueSelected);
        }

        // The picture number comes from the issue's shuffled order, plus 1 in the file name, and
        // the image is fetched by a coroutine run on this object.
        int originalImageNumber = PlayerProgress.getIssueRandOrder(issueSelected);

        string imageURL = "https://content.example/images/Issue" + (originalImageNumber + 1) + ".png";

        StartCoroutine(TwitterNugget.comp.getPuzzleImageBytes(imageURL));

        // Every fifth issue (index 4, 9, 14 and so on) gets NUM_EXTRA_QUESTIONS_PER_SPECIAL extra
        // questions.
        Main.comp.GameData.numQuestionsThisGame = Main.NUM_QUESTIONS_PER_ISSUE;
        if (issueSelected % 5 == 4)
        {
            Main.comp.GameData.numQuestionsThisGame = Main.NUM_QUESTIONS_PER_ISSUE + Main.NUM_EXTRA_QUESTIONS_PER_SPECIAL;
        }

        // Each completed group of five shifts the start by the extra count. With N questions per
        // issue and E extra, issue 4 starts at 4N and takes N + E questions, and issue 5 starts at
        // 5N + E, right after it.
        int startQuestionNum = (issueSelected * Main.NUM_QUESTIONS_PER_ISSUE);
        int extraQuestions = (issueSelected / 5) * Main.NUM_EXTRA_QUESTIONS_PER_SPECIAL;
        startQuestionNum += extraQuestions;

        for (int i = 0; i < Main.comp.GameData.numQuestionsThisGame; i++)
        {
            Main.comp.GameData.questionList[i] = Questions.comp.issueQuestionList[startQuestionNum+i];
        }

        // Status 1 to 20 resumes at question status minus 1, so a freshly unlocked issue starts at
        // 0. Status 21 or above restarts at 0, and 21 is stored as 22.
        int issueStatus = PlayerProgress.GetIssueStatus(issueSelected);
        if (issueStatus >= 21)
        {
            Main.comp.GameData.num = 0;
        }
        else Main.comp.GameData.num = issueStatus - 1;
        if (issueStatus == 21)
        {
            PlayerProgress.UpdateIssueStatus(SelectIssue2.comp.issueNumber, 22);
        }

        Sfx.instance.Play("select");
        StartCoroutine(waitForSelectAnimToFinish());
    }

    /// <summary>
    /// From the more-stars or more-coins popup, plays a rewarded video if one is available and
    /// closes the popup. Unlike purchaseButtonPressed it does not pause the music, though
    /// watchedAdAction still resumes it.
    /// </summary>
    public void GetMoreShowVideoAd()
    {
        Popup.popuplist currentMenu = Popup.comp.getCurrentPopupID();
        switch (currentMenu)
        {
            case Popup.popuplist.POPUP_MORE_STARS:
                if (VideoAdHelper.instance.CanShowVideoAd(VideoAdHelper.VideoId.Stars))
                {
                    VideoAdHelper.instance.ShowVideoAd(VideoAdHelper.VideoId.Stars, watchedAdAction);
                    Popup.comp.backPressed(false);
                }
                break;
            case Popup.popuplist.POPUP_MORE_COINS:
                if (VideoAdHelper.instance.CanShowVideoAd(VideoAdHelper.VideoId.Coins))
                {
                    VideoAdHelper.instance.ShowVideoAd(VideoAdHelper.VideoId.Coins, watchedAdAction);
                    Popup.comp.backPressed(false);
                }
                break;
        }
    }

    /// <summary>
    /// Hides the share button and posts. A reward is granted only while GetAllowFacebookReward is
    /// true, and that flag is cleared first. Whether the reward is stars or coins comes from
    /// IsFacebookRewardStars, and changeRewardTypeFacebook is called after each reward.
    /// </summary>
    public void IssueCompleteFacebookButtonPressed()
    {
        Popup.comp.SwitchOffFacebookButton();
        int issueSelected = SelectIssue2.comp.getIssueSelected();

        int originalImageNumber = PlayerProgress.getIssueRandOrder(issueSelected);
        originalImageNumber++;
        FacebookNugget.comp.completedIssuePictureName = "Issue" + originalImageNumber + ".png";

        // The issue index is shown counting from 1, so index 0 appears as issue 1.
        string text = "Wow! I just completed issue " + (issueSelected + 1) + " of Celebrity Nuggets. It's Free!";
        
        if (PlayerProgress.GetAllowFacebookReward() == true)
        {       
            PlayerProgress.SetAllowFacebookReward(0);
            FacebookNugget.comp.Post(text);

            if (PlayerProgress.IsFacebookRewardStars())
            {
                int numStars = Supersonic.ConfigHandler.GetInt("FacebookPostRewardNumOfStars");
                PlayerProgress.UpdateStars(numStars);
            }
            else
            {
                int numCoins = Supersonic.ConfigHandler.GetInt("FacebookPostRewardNumOfCoins");
                PlayerProgress.UpdateCoins(numCoins);
            }
            PlayerProgress.changeRewardTypeFacebook();
        }
        else
        {
            FacebookNugget.comp.Post(text);
        }

    }

    /// <summary>
    /// Same posting and one-time reward flow as the Facebook share, using the Twitter allow flag,
    /// reward type and config keys.
    /// </summary>
    public void IssueCompleteTwitterButtonPressed()
    {
        Popup.comp.SwitchOffTwitterButton();
        int issueSelected = SelectIssue2.comp.getIssueSelected();
        string text;
        text = "I've completed issue " + (issueSelected + 1) + " in Celebrity Nuggets! Play now for free. play.example #CelebrityNuggets";

        if (PlayerProgress.GetAllowTwitterReward() == true)
        {       
            PlayerProgress.SetAllowTwitterReward(0);
            TwitterNugget.comp.PostTweet(text);
            if (PlayerProgress.IsTwitterRewardStars())
            {
                int numStars = Supersonic.ConfigHandler.GetInt("TwitterPostRewardNumOfStars");
                PlayerProgress.UpdateStars(numStars);
            }
            else
            {
                int numCoins = Supersonic.ConfigHandler.GetInt("TwitterPostRewardNumOfCoins");
                PlayerProgress.UpdateCoins(numCoins);
            }
            PlayerProgress.changeRewardTypeTwitter();
        }
        else
        {
            TwitterNugget.comp.PostTweet(text);
        }

    }

    /// <summary>
    /// Signs in through Prime31 PlayGameServices; GameCentreGoogle shows its achievements.
    /// </summary>
    public void GameCentreGoogleSignIn()
    {
		Prime31.PlayGameServices.authenticate();		
    }

    public void GameCentreGoogle()
    {
		Prime31.PlayGameServices.showAchievements();
    }

}
