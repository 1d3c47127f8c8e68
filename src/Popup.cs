using UnityEngine;
using Supersonic;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using Prime31;


public class Popup : MonoBehaviour
{
	public enum popuplist
	{
		POPUP_NONE,
		POPUP_STARSTORE,
		POPUP_PURCHASE_STARS_PROCESSING,
		POPUP_MORE_STARS,
		POPUP_COINSTORE,
		POPUP_PURCHASE_COINS_PROCESSING,
		POPUP_MORE_COINS,
		POPUP_COMPLETED_ISSUE,
		POPUP_ACHIEVEMENT,
		POPUP_SETTINGS,
		POPUP_ACHIEVEMENT_TABLE,
		POPUP_STORE,
		POPUP_DAILYREWARD_TABLE,
		POPUP_DAILYREWARD,
		POPUP_AUDIO,
		POPUP_CREDITS,
		POPUP_NOTICES,
		POPUP_PROMOTE_A_SALE,
		POPUP_PROMOTE_OFFER1,
		POPUP_PROMOTE_OFFER2,
		POPUP_PROMOTE_OFFER3,
		POPUP_PROMOTE_OFFER4,
		POPUP_UNLOCK_ISSUE,
	};
	public static int MENU_ARRAY_SIZE = 20;
	public popuplist[] menuArray = new popuplist[MENU_ARRAY_SIZE];
	public GameObject PopupFadedBackground;
	public GameObject Popup1;
	public GameObject Popup2;

	public int whichPopupOn = 0;

	public float generalTimer = 0.0f;
	public float generalTimerLength = 0.0f;

	public int daynumStore = 0;

	public float musicSliderVal = 0.0f;
	public float sfxSliderVal = 0.0f;
	public bool audioChangedFlag = false;

	public string PurchaseID;

	public enum purchasetype
	{
		STAR_PURCHASE,
		COIN_PURCHASE,
	};

	public bool canShowVideoAd = false;
	public bool canShowTapjoy = false;
	public enum purchasestatus
	{
		PURCHASE_PROCESSING,
		PURCHASE_FAIL,
		PURCHASE_CANCELLED,
		PURCHASE_SUCCESS,
	}
	public purchasestatus PurchaseStatus = purchasestatus.PURCHASE_PROCESSING;

	public int gPackNum = 0;
	public purchasetype PurchaseType = purchasetype.STAR_PURCHASE;

	public bool forceUpdateNumber = false;


	private static Popup m_component;
	public static Popup comp {
		get{ return m_component; }
	}


	void Awake (){
		m_component = this;
	}

	// Use this for initialization
	void Start () {
		int i;
		for (i = 0; i < MENU_ARRAY_SIZE; i++) {
			menuArray [i] = popuplist.POPUP_NONE;
		}
		audioChangedFlag = false;
	}
	

	private static int oldTime = 0;


	private void bodgeVals()
	{
#if UNITY_EDITOR
		canShowVideoAd = true;
		canShowTapjoy = true;
#endif
	}

	void Update () {
		int i = getCurrentMenuIndex ();
		if (i == 0) {
			return;
		}
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}

		popuplist pl = getCurrentPopupID ();
		switch (pl) {
		case popuplist.POPUP_AUDIO:
			if (musicSliderVal != Main.comp.musicVolume) {
				Main.comp.musicVolume = musicSliderVal;
				Music.instance.SetVolume ();
				audioChangedFlag = true;
			}
			if (sfxSliderVal != Main.comp.sfxVolume) {
				Main.comp.sfxVolume = sfxSliderVal;
				audioChangedFlag = true;
			}
			break;
		case popuplist.POPUP_DAILYREWARD_TABLE:
		case popuplist.POPUP_DAILYREWARD:
			generalTimer += Time.deltaTime;
			if (generalTimer >= generalTimerLength) {
				generalTimer = 0.0f;
				int j;
				for (j = 0; j < 5; j++) {
					if (j == daynumStore) {
						if (obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject.activeSelf) {
							obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject.SetActive (false);
							generalTimerLength /= 2.0f;
						} else {
							obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject.SetActive (true);
							generalTimerLength *= 2.0f;
						}
					}
				}
			}
			break;
		case popuplist.POPUP_STARSTORE:
			{
				int itemCount = Exchange.comp.HowManyStarItems ();
				for (int j = 0; j < itemCount; j++) {
					checkPurchaseOptionOn (j, obj, purchasetype.STAR_PURCHASE);
				}
				canShowVideoAd = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Stars);

				bodgeVals ();

				Button b;
				b = obj.GetComponent<PopupMisc> ().PurchaseButton [5].GetComponent<Button> ();
				if (canShowVideoAd) {
					b.interactable = true;
					changeVideoAdsButtonExtrasAlpha (true, obj);
				} else {
					b.interactable = false;
					changeVideoAdsButtonExtrasAlpha (false, obj);
				}
				if (obj.GetComponent<PopupMisc> ().SalesClockBar.activeSelf) {
					setSalesCountdown (obj);
				}
			}
			break;
		case popuplist.POPUP_COINSTORE:
			{
				int itemCount = Exchange.comp.HowManyCoinItems ();
				for (int j = 0; j < itemCount; j++) {
					checkPurchaseOptionOn (j, obj, purchasetype.COIN_PURCHASE);
				}
				canShowVideoAd = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Coins);
				canShowTapjoy = TJManager.system.IsPlacementAvailable ("offerwall");

				bodgeVals ();


				Button b;
				b = obj.GetComponent<PopupMisc> ().PurchaseButton [4].GetComponent<Button> ();
				if (canShowTapjoy) {
					b.interactable = true;
					changeTapjoyButtonExtrasAlpha (true, obj);
				} else {
					b.interactable = false;
					changeTapjoyButtonExtrasAlpha (false, obj);
				}


				b = obj.GetComponent<PopupMisc> ().PurchaseButton [5].GetComponent<Button> ();
				if (canShowVideoAd) {
					b.interactable = true;
					changeVideoAdsButtonExtrasAlpha (true, obj);
				} else {
					b.interactable = false;
					changeVideoAdsButtonExtrasAlpha (false, obj);
				}
				if (obj.GetComponent<PopupMisc> ().SalesClockBar.activeSelf) {
					setSalesCountdown (obj);
				}
			}
			break;
		case popuplist.POPUP_STORE:
			if (obj.GetComponent<PopupMisc> ().SalesClockBar.activeSelf) {
				setSalesCountdown (obj);
			}
			break;
		case popuplist.POPUP_PROMOTE_A_SALE:
			{
				int timeDiff = (PlayerProgress.SaleEndDate + 1) * 86400;

				if (PlayerProgress.AreWeDoingOffer ()) {
					timeDiff = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();	//ideally would call a time server but this will do
				} else {
					System.DateTime date = System.DateTime.Now;
					int currentTimeStamp = (int)(date.Ticks / System.TimeSpan.TicksPerDay) * 86400;
					currentTimeStamp += date.TimeOfDay.Hours * 60 * 60;
					currentTimeStamp += date.TimeOfDay.Minutes * 60;
					currentTimeStamp += date.TimeOfDay.Seconds;		
					timeDiff -= currentTimeStamp;
				}
			
				Text t = obj.GetComponent<PopupMisc> ().SaleText3Object.GetComponent<Text> ();
				string s = Supersonic.TextHandler.GetString ("saletimeremainingMess");
				if (PlayerProgress.AreWeDoingOffer ()) {
					s = Supersonic.TextHandler.GetString ("offertimeremainingMess");
				}
				s = s + "\n";
				if (timeDiff < 0)
					timeDiff = 0;
				s = s + PlayerProgress.makeatimestring (timeDiff);
				t.text = s;
			}
			break;
		case popuplist.POPUP_PROMOTE_OFFER1:
		case popuplist.POPUP_PROMOTE_OFFER2:
		case popuplist.POPUP_PROMOTE_OFFER3:
		case popuplist.POPUP_PROMOTE_OFFER4:
			{
				Text t = obj.GetComponent<PopupMisc> ().SaleText3Object.GetComponent<Text> ();
				string s = Supersonic.TextHandler.GetString ("offertimeremainingMess");

				s = s + "\n";
				int timeDiff = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();
				if (timeDiff < 0)
					timeDiff = 0;
				s = s + PlayerProgress.makeatimestring (timeDiff);
				t.text = s;
			}
			break;
		case popuplist.POPUP_PURCHASE_STARS_PROCESSING:
		case popuplist.POPUP_PURCHASE_COINS_PROCESSING:
			//PURCHASE_PROCESSING .. PURCHASE_FAIL .. PURCHASE_CANCELLED .. PURCHASE_SUCCESS
			if (PurchaseStatus == purchasestatus.PURCHASE_PROCESSING) {
				if (Main.comp.requestPurchaseOK) {
					if (Main.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled) {
						comp.PurchaseStatus = purchasestatus.PURCHASE_CANCELLED;		               	
					}
					if (Main.comp.requestPurchaseResult == IAP.PurchaseResult.Failed) {
						comp.PurchaseStatus = purchasestatus.PURCHASE_FAIL;
					}
					if (Main.comp.requestPurchaseResult == IAP.PurchaseResult.Success) {	//pop here depending on if reguested result was for stars or coins
						comp.PurchaseStatus = purchasestatus.PURCHASE_SUCCESS;
						if (pl == popuplist.POPUP_PURCHASE_STARS_PROCESSING) {
							int iStars = Exchange.comp.GetStarsForItemNumber (gPackNum);
							if (PlayerProgress.AreStarsOnSale () || PlayerProgress.AreStarsOnSpecialOffer ()) {
								iStars += Exchange.comp.CalculateSaleExtraStars (gPackNum);
							}
							PlayerProgress.UpdateStars (iStars);
							PlayerProgress.LogStarsPurchase (iStars);
							PlayerProgress.TurnOffAds ();	//expensive promote no ads
							if (gPackNum == 0) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_STARS_PURCHASED_ITEM1);
								PurchaseID = "StarsPack1";
							}
							if (gPackNum == 1) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_STARS_PURCHASED_ITEM2);
								PurchaseID = "StarsPack2";
							}
							if (gPackNum == 2) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_STARS_PURCHASED_ITEM3);
								PurchaseID = "StarsPack3";
							}
							setupPurchasedItem (purchasetype.STAR_PURCHASE, obj);					
						} else {
							int iCoins = Exchange.comp.GetCoinsForItemNumber (gPackNum);
							if (PlayerProgress.AreCoinsOnSale () || PlayerProgress.AreCoinsOnSpecialOffer ()) {
								iCoins += Exchange.comp.CalculateSaleExtraCoins (gPackNum);
							}
							PlayerProgress.UpdateCoins (iCoins);
							PlayerProgress.LogCoinsPurchase (iCoins);
							PlayerProgress.TurnOffAds ();	//expensive promote no ads
							if (gPackNum == 0) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_COINS_PURCHASED_ITEM1);
								PurchaseID = "CoinsPack1";
							}
							if (gPackNum == 1) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_COINS_PURCHASED_ITEM2);
								PurchaseID = "CoinsPack2";
							}
							if (gPackNum == 2) {
								Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_COINS_PURCHASED_ITEM3);
								PurchaseID = "CoinsPack3";
							}
							setupPurchasedItem (purchasetype.COIN_PURCHASE, obj);
						}
						Main.comp.setUpFlurryAnalyticsEvent (Main.flurryEvent.FE_PURCHASE_MADE);	
						Main.comp.setCoinAndStarText ();
					}
				}
			}
			setBottomMess (obj);
			break;

		}
	}

	public void changeVideoAdsButtonExtrasAlpha(bool interactable, GameObject obj)
	{
		Color c = obj.GetComponent<PopupMisc> ().FreeCoinsAdText.GetComponent<Text> ().color;
		Color c2 = obj.GetComponent<PopupMisc> ().FreeCoinsAdImage.GetComponent<Image> ().color;
		if (interactable) {
			c.a = 1.0f;
		} else {
			c.a = 0.5f;
		}
		c2.a = c.a;
		obj.GetComponent<PopupMisc> ().FreeCoinsAdText.GetComponent<Text> ().color = c;
		obj.GetComponent<PopupMisc> ().FreeCoinsAdImage.GetComponent<Image> ().color = c2;
	}


	public void changeTapjoyButtonExtrasAlpha(bool interactable, GameObject obj)
	{
		Color c = obj.GetComponent<PopupMisc> ().TapjoyText.GetComponent<Text> ().color;
		Color c2 = obj.GetComponent<PopupMisc> ().TapjoyImage.GetComponent<Image> ().color;
		if (interactable) {
			c.a = 1.0f;
		} else {
			c.a = 0.5f;
		}
		c2.a = c.a;
		obj.GetComponent<PopupMisc> ().TapjoyText.GetComponent<Text> ().color = c;
		obj.GetComponent<PopupMisc> ().TapjoyImage.GetComponent<Image> ().color = c2;
	}




	public void setupPurchasedItem(purchasetype type, GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().PurchasedItem.SetActive (true);
		Vector2 v;
		Image purchasedItemSpriteImage = obj.GetComponent<PopupMisc> ().PurchasedItemSprite.GetComponent<Image> ();
		if (gPackNum == 0) {
			v.x = 0.0f;
			v.y = -100.0f;
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().anchoredPosition = v;

			v.x = 320.0f;
			v.y = (int)(320.0f * 0.463f);
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().sizeDelta = v;
		}
		if (gPackNum == 1) {
			v.x = 0.0f;
			v.y = -90.0f;
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().anchoredPosition = v;			

			v.x = 360.0f;
			v.y = 190.0f;
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().sizeDelta = v;
		}
		if (gPackNum == 2) {
			v.x = 0.0f;
			v.y = -86.0f;
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().anchoredPosition = v;

			v.x = 390.0f;
			v.y = 210.0f;
			purchasedItemSpriteImage.transform.GetComponent<RectTransform> ().sizeDelta = v;
		}	
		string s;
		Text t = obj.GetComponent<PopupMisc> ().PurchasedItemTitleText.GetComponent<Text> ();
		int iamount = 0;
		Text t2 = obj.GetComponent<PopupMisc> ().PurchasedItemAmountText.GetComponent<Text> ();
		if (type == purchasetype.STAR_PURCHASE) {
			if (gPackNum == 0) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Small;
			}
			if (gPackNum == 1) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Medium;
			}
			if (gPackNum == 2) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Large;
			}
			s = Exchange.comp.GetItemNameForStarsNumber (gPackNum, 0);
			iamount = Exchange.comp.GetBaseAmountForStarsPackNumber (gPackNum);
			if (PlayerProgress.AreStarsOnSale () || PlayerProgress.AreStarsOnSpecialOffer ()) {
				iamount += Exchange.comp.CalculateSaleExtraStars (gPackNum);
			}
		} else {
			if (gPackNum == 0) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Small;
			}
			if (gPackNum == 1) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Medium;
			}
			if (gPackNum == 2) {
				purchasedItemSpriteImage.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Large;
			}
			s = Exchange.comp.GetItemNameForCoinsNumber (gPackNum, 0);
			iamount = Exchange.comp.GetBaseAmountForCoinsPackNumber (gPackNum);
			if (PlayerProgress.AreCoinsOnSale () || PlayerProgress.AreCoinsOnSpecialOffer ()) {
				iamount += Exchange.comp.CalculateSaleExtraCoins (gPackNum);
			}
		}
		s = Supersonic.TextHandler.GetString (s);
		t.text = s;
		t2.text = "" + iamount;
	}




	public int getCurrentMenuIndex()
	{
		int i, result = 0;
		for (i = 0; i < MENU_ARRAY_SIZE; i++) {
			if (menuArray[i] == popuplist.POPUP_NONE) {
				result = i;
				break;
			}
		}
		return result;
	}


	private void setAllObjectsOff(GameObject obj)
	{
		forceUpdateNumber = false;
		obj.GetComponent<PopupMisc> ().background1.SetActive(false);
		obj.GetComponent<PopupMisc> ().background2.SetActive(false);
		obj.GetComponent<PopupMisc> ().backButton.SetActive(false);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(false);
		obj.GetComponent<PopupMisc> ().XButtonBackground2.SetActive(false);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive (false);
		obj.GetComponent<PopupMisc> ().MiddleMessage.SetActive (false);
		obj.GetComponent<PopupMisc> ().BottomMessage.SetActive (false);
		obj.GetComponent<PopupMisc> ().Sunburst.SetActive (false);
		obj.GetComponent<PopupMisc> ().Sunburst2.SetActive (false);
		obj.GetComponent<PopupMisc> ().Sunburst3.SetActive(false);
		obj.GetComponent<PopupMisc> ().IssueCompleted.SetActive (false);
		obj.GetComponent<PopupMisc> ().CreditsObject.SetActive (false);
		obj.GetComponent<PopupMisc> ().NoticesObject.SetActive (false);
		obj.GetComponent<PopupMisc> ().GamesCentre.SetActive(false);
		obj.GetComponent<PopupMisc> ().GamesCentreAndroid.SetActive(false);
		obj.GetComponent<PopupMisc> ().GamesCentreGoogle.SetActive(false);
		obj.GetComponent<PopupMisc> ().GamesCentreGoogleSign.SetActive(false);
		obj.GetComponent<PopupMisc> ().SaleObject.SetActive (false);
		obj.GetComponent<PopupMisc> ().SaleTimeRemainingTextObject.SetActive(false);
		obj.GetComponent<PopupMisc> ().AudioSlidersObject.SetActive(false);
		obj.GetComponent<PopupMisc> ().StoreObject.SetActive(false);
		obj.GetComponent<PopupMisc> ().RemoveAdsTextBar.SetActive(false);
		obj.GetComponent<PopupMisc> ().SalesTextBar.SetActive(false);
		obj.GetComponent<PopupMisc> ().SalesClockBar.SetActive(false);
		obj.GetComponent<PopupMisc> ().PurchasedItem.SetActive (false);
		obj.GetComponent<PopupMisc> ().MenuObject.SetActive(false);
		obj.GetComponent<PopupMisc> ().AchievementObject.SetActive (false);
		obj.GetComponent<PopupMisc> ().UnlockIssueObject.SetActive(false);
	}



	private void seeIfBackButtonOn(GameObject obj)
	{
		int index = getCurrentMenuIndex ();
		if (index > 1) {
			obj.GetComponent<PopupMisc> ().backButton.SetActive(true);
		}	
	}



	public bool seeIfBackButtonAvailable()
	{
		int index = getCurrentMenuIndex();
		if (index > 1) {
			return true;
		}
		return false;
	}


	private bool arePurchasesAvailable()
	{
		if (!Main.comp.doWeHaveOurProducts ()) {
			if (Main.comp.requestProductsStatus == Main.PRODUCTSStatus.PRODUCTS_KICK_FAIL
			|| Main.comp.requestProductsStatus == Main.PRODUCTSStatus.PRODUCTS_FAIL) {
				Main.comp.doRequestProducts ();
			}
			return false;
		}
		return true;
	}




	private void setUpAmount(GameObject obj, int buttonNum, purchasetype pType)
	{
		string s = null;
		Image image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [buttonNum].GetComponent<Image>();
		Color c = image.color;
		if (!arePurchasesAvailable ()) {
			c.a = 0.5f;
		} else {
			c.a = 1.0f;
		}
		image.color = c;
		if (pType == purchasetype.STAR_PURCHASE) {		
            s = Exchange.comp.GetItemNameForStarsNumber(buttonNum, 0);                    
		} else {
			s = Exchange.comp.GetItemNameForCoinsNumber (buttonNum, 0);
		}
		s = Supersonic.TextHandler.GetString (s);
		Text t = obj.GetComponent<PopupMisc>().PurchaseButtonTitleText[buttonNum].GetComponent<Text> ();
		t.text = s;
		c = t.color;
		if (!arePurchasesAvailable ()) {
			c.a = 0.5f;
		} else {
			c.a = 1.0f;
		}
		t.color = c;			

		int amount = 0;
		if (pType == purchasetype.STAR_PURCHASE) {
			amount = Exchange.comp.GetBaseAmountForStarsPackNumber (buttonNum);
		} else {
			amount = Exchange.comp.GetBaseAmountForCoinsPackNumber (buttonNum);
		}
		t = obj.GetComponent<PopupMisc>().PurchaseButtonRightAmountText[buttonNum].GetComponent<Text> ();
		t.text = "" + amount;
		c = t.color;
		if (!arePurchasesAvailable ()) {
			c.a = 0.5f;
		} else {
			c.a = 1.0f;
		}
		t.color = c;
		if (buttonNum == 0) {		//first option no discount so no other amount
			obj.GetComponent<PopupMisc>().PurchaseButtonLeftAmountText[0].SetActive(false);
			obj.GetComponent<PopupMisc>().PurchaseButtonStrikeThrough[0].SetActive(false);
			Vector2 v = obj.GetComponent<PopupMisc>().PurchaseButtonRightAmountText[0].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0.0f;
			obj.GetComponent<PopupMisc>().PurchaseButtonRightAmountText[0].transform.GetComponent<RectTransform> ().anchoredPosition = v;
		} else {	//all other options have a better deal - see if there is or isnt a deal
			Text t2 = obj.GetComponent<PopupMisc>().PurchaseButtonLeftAmountText[buttonNum].GetComponent<Text> ();
			if ((PlayerProgress.AreStarsOnSale () && (pType == purchasetype.STAR_PURCHASE))
			    || (PlayerProgress.AreCoinsOnSale () && (pType == purchasetype.COIN_PURCHASE))
			    || (PlayerProgress.AreStarsOnSpecialOffer () && (pType == purchasetype.STAR_PURCHASE))
			    || (PlayerProgress.AreCoinsOnSpecialOffer () && (pType == purchasetype.COIN_PURCHASE))) {		//deal on
				int iExtraAmount;
				if (pType == purchasetype.STAR_PURCHASE) {
					iExtraAmount = Exchange.comp.CalculateSaleExtraStars (buttonNum);
				} else {
					iExtraAmount = Exchange.comp.CalculateSaleExtraCoins (buttonNum);
				}
				t2.text = t.text;
				t.text = "" + (amount + iExtraAmount);
			} else {	//no deal on
				int priceOfCheapest, priceOfItem;
				if (pType == purchasetype.STAR_PURCHASE) {
					priceOfCheapest = Exchange.comp.GetPriceTierForStarsPackNumber (0);
					priceOfItem = Exchange.comp.GetPriceTierForStarsPackNumber (buttonNum);
					amount = Exchange.comp.GetBaseAmountForStarsPackNumber (0);
				} else {
					priceOfCheapest = Exchange.comp.GetPriceTierForCoinsPackNumber (0);
					priceOfItem = Exchange.comp.GetPriceTierForCoinsPackNumber (buttonNum);
					amount = Exchange.comp.GetBaseAmountForCoinsPackNumber (0);
				}
				int multiply = priceOfItem * amount / priceOfCheapest;
				t2.text = "" + multiply;
			}
			c = t2.color;
			if (!arePurchasesAvailable ()) {
				c.a = 0.5f;
			} else {
				c.a = 1.0f;
			}
			t2.color = c;
			c = obj.GetComponent<PopupMisc>().PurchaseButtonStrikeThrough[buttonNum].GetComponentInChildren<Image> ().color;
			if (!arePurchasesAvailable ()) {
				c.a = 0.75f;
			} else {
				c.a = 1.0f;
			}
			obj.GetComponent<PopupMisc>().PurchaseButtonStrikeThrough[buttonNum].GetComponentInChildren<Image>().color = c;
		}
		obj.GetComponent<PopupMisc>().PurchaseButtonCost[buttonNum].SetActive (true);
		t = obj.GetComponent<PopupMisc>().PurchaseButtonCost[buttonNum].GetComponentInChildren<Text> ();
		if (!arePurchasesAvailable ()) {
			obj.GetComponent<PopupMisc>().PurchaseButtonCost[buttonNum].SetActive (false);
		} else {
			string s2 = "";
			string s3;
			if (pType == purchasetype.STAR_PURCHASE) {
				s3 = Exchange.comp.GetItemIDForStarsPackNumber (buttonNum);
			} else {
				s3 = Exchange.comp.GetItemIDForCoinsPackNumber (buttonNum);
			}
			Debug.Log ("QZ OUT IAP Item id = "+s3);
			Debug.Log ("QZ OUT IAP how many products - "+Exchange.comp.HowManyItems());
			int k;
			for (k = 0; k < Exchange.comp.HowManyItems (); k++) {
				Debug.Log ("QZ OUT IAP k = "+k+" id= "+Main.comp.allProducts [k].id);
				if (s3 == Main.comp.allProducts [k].id) {
					s2 = Main.comp.allProducts [k].formattedPrice;
					break;
				}
			}
			t.text = s2;
		}
	}


	private void checkPurchaseOptionOn(int packNum, GameObject obj, purchasetype pType)
	{
		Button b = obj.GetComponent<PopupMisc>().PurchaseButton [packNum].GetComponent<Button> ();
		if (!arePurchasesAvailable ()) {
			if ((obj.GetComponent<PopupMisc>().PurchaseButton [packNum].activeSelf) && (!b.interactable)) {
				//already off
			} else {
				obj.GetComponent<PopupMisc>().PurchaseButton [packNum].SetActive(true);	
				b.interactable = false;
				setUpAmount(obj, packNum, pType);
			}
		} else {
			if ((obj.GetComponent<PopupMisc>().PurchaseButton [packNum].activeSelf) && b.interactable) {
				//nothing to do
			} else {
				obj.GetComponent<PopupMisc>().PurchaseButton [packNum].SetActive(true);	
				b.interactable = true;
				setUpAmount(obj, packNum, pType);
				bool hadSale = false;
				if ((PlayerProgress.AreStarsOnSale () && (pType == purchasetype.STAR_PURCHASE))
				    || (PlayerProgress.AreCoinsOnSale () && (pType == purchasetype.COIN_PURCHASE))
				    || (PlayerProgress.AreStarsOnSpecialOffer () && (pType == purchasetype.STAR_PURCHASE))
				    || (PlayerProgress.AreCoinsOnSpecialOffer () && (pType == purchasetype.COIN_PURCHASE))) {		//deal on
					if (packNum > 0) {
						GameObject go = obj.GetComponent<PopupMisc> ().Sunburst;
						if (packNum == 1) {
							go = obj.GetComponent<PopupMisc> ().Sunburst2;
						}
						if (packNum == 2) {
							go = obj.GetComponent<PopupMisc> ().Sunburst3;
						}
						go.SetActive (true);
						GameObject newParent = obj.GetComponent<PopupMisc> ().PurchaseButton [packNum];
						go.transform.SetParent (newParent.transform, false);
						Vector2 v = go.transform.GetComponent<RectTransform> ().anchoredPosition;
						v.x = 145.0f;
						v.y = -36.0f;
						go.transform.GetComponent<RectTransform> ().anchoredPosition = v;	
						Text t = go.GetComponentInChildren<Text> ();
						if (PlayerProgress.AreWeDoingSale ()) {
							t.text = Supersonic.TextHandler.GetString ("sale2Mess") + "\n";
						} else {
							t.text = Supersonic.TextHandler.GetString ("offerMess") + "\n";
						}
						hadSale = true;
					}
				} 
				if ((packNum == 2) && (!hadSale)) {
					GameObject go = obj.GetComponent<PopupMisc> ().Sunburst;
					go.SetActive (true);
					GameObject newParent = obj.GetComponent<PopupMisc> ().PurchaseButton [packNum];
					go.transform.SetParent (newParent.transform, false);
					Vector2 v = go.transform.GetComponent<RectTransform> ().anchoredPosition;
					v.x = 145.0f;
					v.y = -36.0f;
					go.transform.GetComponent<RectTransform> ().anchoredPosition = v;
					Text t = obj.GetComponent<PopupMisc> ().Sunburst.GetComponentInChildren<Text> ();
					t.text = Supersonic.TextHandler.GetString ("bestMess") + "\n" + Supersonic.TextHandler.GetString ("dealMess") + "\n";
				}
			}
		}
	}


	public void setSalesperCentText(GameObject obj)
	{
		int iPerCent = PlayerProgress.GetCoinsBonusPercentage ();
		if (PlayerProgress.AreStarsOnSale () || PlayerProgress.AreStarsOnSpecialOffer ()) {
			iPerCent = PlayerProgress.GetStarsBonusPercentage ();
		}
		Text t = obj.GetComponent<PopupMisc>().SalesTextBar.GetComponentInChildren<Text> ();
		t.text = "" + iPerCent + "% " + Supersonic.TextHandler.GetString ("CAPExtraFreeMess");
	}


	public void setSalesCountdown(GameObject obj)
	{
		int timeDiff = (PlayerProgress.SaleEndDate + 1) * 86400;

		if (PlayerProgress.AreWeDoingOffer ()) {
			timeDiff = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();	//ideally would call a time server but this will do
		} else {
			System.DateTime date = System.DateTime.Now;
			int currentTimeStamp = (int)(date.Ticks / System.TimeSpan.TicksPerDay) * 86400;
			currentTimeStamp += date.TimeOfDay.Hours * 60 * 60;
			currentTimeStamp += date.TimeOfDay.Minutes * 60;
			currentTimeStamp += date.TimeOfDay.Seconds;		
			timeDiff -= currentTimeStamp;
		}
		if (timeDiff < 0)
			timeDiff = 0;
		
		string s = "";
		int hours = timeDiff / 3600;
		if (hours >= 24) {
			s = "<size=45>";
			string s2 = PlayerProgress.makeatimestring (timeDiff);
			s2 = s2.Replace (",", ",\n");
			s = s + s2 + "</size>";		
		} else {
			s = "<size=55>";
			s = s + PlayerProgress.makeatimestring (timeDiff) + "</size>";
		}

		Text t = obj.GetComponent<PopupMisc>().SalesClockBar.GetComponentInChildren<Text> ();
		t.text = s;
	}


	private void setPurchaseCoinsObjectsOn(GameObject obj) {
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().StoreObject.SetActive(true);

		int i;
		for (i = 0; i < 6; i++) {
			obj.GetComponent<PopupMisc>().PurchaseButton[i].SetActive(false);
		}

		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPCoinsMess");


		if (PlayerProgress.GetNoAdverts () == 0) {
			obj.GetComponent<PopupMisc> ().RemoveAdsTextBar.SetActive (true);
		}
		if (PlayerProgress.AreCoinsOnSale () || PlayerProgress.AreCoinsOnSpecialOffer ()) {
			obj.GetComponent<PopupMisc> ().SalesTextBar.SetActive (true);
			setSalesperCentText (obj);
			obj.GetComponent<PopupMisc> ().SalesClockBar.SetActive (true);
			setSalesCountdown (obj);
		}

		if (Exchange.comp.HowManyCoinItems () == 3) {
			GameObject go = obj.GetComponent<PopupMisc> ().PurchaseButton [2];
			Vector2 v = go.transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0.0f;
			go.transform.GetComponent<RectTransform> ().anchoredPosition = v;	
		}

		t = obj.GetComponent<PopupMisc> ().FreeCoinsAdText.GetComponent<Text> ();

		int iCoins = Supersonic.ConfigHandler.GetInt ("videoAdRewardCoins");
		string s = Supersonic.TextHandler.GetString ("watchadMess") + "\n" + iCoins + " " + Supersonic.TextHandler.GetString ("freeCoinMess");

		t.text = s;
		GameObject go2 = obj.GetComponent<PopupMisc> ().PurchaseButton [5];
		Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
		v2.x = 211;
		go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;

		Image image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [0].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Small;
		image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [1].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Medium;
		image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [2].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Large;

		image = obj.GetComponent<PopupMisc>().FreeCoinsAdImage.GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Free;

		canShowVideoAd = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Coins);
		canShowTapjoy = TJManager.system.IsPlacementAvailable ("offerwall");

		bodgeVals ();

		bool firstFlag = true;
		int i2;
		for (i2 = 0; i2 < Exchange.comp.HowManyCoinItems () + 2; i2++) {
			if (i2 >= Exchange.comp.HowManyCoinItems ()) {
				if (i2 == Exchange.comp.HowManyCoinItems ()) {
					if (firstFlag) {
						obj.GetComponent<PopupMisc>().PurchaseButton[4].SetActive(true);	

						Button b = obj.GetComponent<PopupMisc> ().PurchaseButton [4].GetComponent<Button> ();

						if (canShowTapjoy) {
							b.interactable = true;
						} else {
							b.interactable = false;
						}

					} else {
						obj.GetComponent<PopupMisc>().PurchaseButton[4].SetActive(false);
					}
				} else {
					obj.GetComponent<PopupMisc>().PurchaseButton[5].SetActive(true);	

					Button b = obj.GetComponent<PopupMisc> ().PurchaseButton [5].GetComponent<Button> ();

					if (canShowVideoAd) {
						b.interactable = true;
					} else {
						b.interactable = false;
					}

					if (firstFlag == false) {
						GameObject go3 = obj.GetComponent<PopupMisc> ().PurchaseButton [5];
						Vector2 v3 = go3.transform.GetComponent<RectTransform> ().anchoredPosition;
						v3.x = 0;
						go3.transform.GetComponent<RectTransform> ().anchoredPosition = v3;
					}




				}
			} else {
				checkPurchaseOptionOn (i2, obj, purchasetype.COIN_PURCHASE);
			}
		}
	}


	private void setPurchaseStarsObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().StoreObject.SetActive(true);

		int i;
		for (i = 0; i < 6; i++) {
			obj.GetComponent<PopupMisc>().PurchaseButton[i].SetActive(false);
		}

		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPStarsMess");


		if (PlayerProgress.GetNoAdverts () == 0) {
			obj.GetComponent<PopupMisc> ().RemoveAdsTextBar.SetActive (true);
		}
		if (PlayerProgress.AreStarsOnSale () || PlayerProgress.AreStarsOnSpecialOffer ()) {
			obj.GetComponent<PopupMisc> ().SalesTextBar.SetActive (true);
			setSalesperCentText (obj);
			obj.GetComponent<PopupMisc> ().SalesClockBar.SetActive (true);
			setSalesCountdown (obj);
		}

		if (Exchange.comp.HowManyStarItems () == 3) {
			GameObject go = obj.GetComponent<PopupMisc> ().PurchaseButton [2];
			Vector2 v = go.transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0.0f;
			go.transform.GetComponent<RectTransform> ().anchoredPosition = v;	
		}


		t = obj.GetComponent<PopupMisc> ().FreeCoinsAdText.GetComponent<Text> ();

		int iStars = Supersonic.ConfigHandler.GetInt ("videoAdRewardStars");
		string s = Supersonic.TextHandler.GetString ("watchadMess") + "\n" + iStars + " " + Supersonic.TextHandler.GetString ("freeStarsMess");

		t.text = s;
		GameObject go2 = obj.GetComponent<PopupMisc> ().PurchaseButton [5];
		Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
		v2.x = 0;
		go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;

		Image image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [0].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Small;
		image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [1].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Medium;
		image = obj.GetComponent<PopupMisc>().PurchaseButtonSprite [2].GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Large;

		image = obj.GetComponent<PopupMisc>().FreeCoinsAdImage.GetComponent<Image>();
		image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Free;

		canShowVideoAd = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Stars);

		bodgeVals ();

		int i2;
		for (i2 = 0; i2 < Exchange.comp.HowManyStarItems () + 1; i2++) {
			if (i2 == Exchange.comp.HowManyStarItems ()) {
				obj.GetComponent<PopupMisc>().PurchaseButton[5].SetActive(true);	

				Button b = obj.GetComponent<PopupMisc> ().PurchaseButton [5].GetComponent<Button> ();

				if (canShowVideoAd) {
					b.interactable = true;
				} else {
					b.interactable = false;
				}
			} else {
				checkPurchaseOptionOn (i2, obj, purchasetype.STAR_PURCHASE);
			}
		}
	}


	private void setBottomMess(GameObject obj)
	{	
		Text t = obj.GetComponent<PopupMisc> ().textBottom;
		popuplist pl = getCurrentPopupID ();
		switch (pl) {
		case popuplist.POPUP_PURCHASE_STARS_PROCESSING:
		case popuplist.POPUP_PURCHASE_COINS_PROCESSING:
			string s = "";
			switch (PurchaseStatus) {
			case purchasestatus.PURCHASE_FAIL:
				s = Supersonic.TextHandler.GetString ("purchasefailedMess");
				break;
			case purchasestatus.PURCHASE_CANCELLED:
				s = Supersonic.TextHandler.GetString ("purchasecancelledMess");
				break;
			case purchasestatus.PURCHASE_PROCESSING:
				s = Supersonic.TextHandler.GetString ("purchaseprocessingMess");
				break;
			case purchasestatus.PURCHASE_SUCCESS:
				s = Supersonic.TextHandler.GetString ("purchasesuccessMess");
				break;
			}
			t.text = s;
			break;
		}
	}



	

	private void setPurchaseStarsInfoOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		obj.GetComponent<PopupMisc> ().BottomMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPStarsMess");

		setBottomMess (obj);
	}
	private void setPurchaseCoinsInfoOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		obj.GetComponent<PopupMisc> ().BottomMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPCoinsMess");

		setBottomMess (obj);
	}

	private void setMoreStarsObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background2.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButtonBackground2.SetActive(true);
		obj.GetComponent<PopupMisc> ().BottomMessageBackground2.SetActive(false);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[0].SetActive(true);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[1].SetActive(true);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[2].SetActive(false);

		Text t = obj.GetComponent<PopupMisc> ().TopMessageBackground2.GetComponent<Text> ();
		t.text = Supersonic.TextHandler.GetString ("notenoughstarsMess");

		bool b = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Stars);
		int iNum = PlayerProgress.GetNumGetMoreStarsPopupAppeared ();
		if ((iNum % 3) == 2) {
			b = false;
		}
		if (b) {
			t = obj.GetComponent<PopupMisc> ().GetMoreFreeCoinsAdText.GetComponent<Text> ();

			int iStars = Supersonic.ConfigHandler.GetInt ("videoAdRewardStars");
			string s = Supersonic.TextHandler.GetString ("watchadMess") + "\n" + iStars + " " + Supersonic.TextHandler.GetString ("freeStarsMess");

			t.text = s;

			Image image = obj.GetComponent<PopupMisc> ().GetMoreFreeCoinsAdImage.GetComponent<Image> ();
			image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Free;

			Vector2 v = obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 220;
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition = v;
		} else {
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [0].SetActive (false);

			Vector2 v = obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0;
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition = v;
		}
		PlayerProgress.UpdateNumGetMoreStarsPopupAppeared ();
	}

	private void setMoreCoinsObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background2.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButtonBackground2.SetActive(true);
		obj.GetComponent<PopupMisc> ().BottomMessageBackground2.SetActive(false);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[0].SetActive(true);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[1].SetActive(true);
		obj.GetComponent<PopupMisc> ().ButtonsGetMore[2].SetActive(false);

		Text t = obj.GetComponent<PopupMisc> ().TopMessageBackground2.GetComponent<Text> ();
		t.text = Supersonic.TextHandler.GetString ("notenoughcoinsMess");

		bool b = VideoAdHelper.instance.CanShowVideoAd (VideoAdHelper.VideoId.Coins);
		int iNum = PlayerProgress.GetNumGetMoreCoinsPopupAppeared ();
		if ((iNum % 3) == 2) {
			b = false;
		}
		if (b) {		
			t = obj.GetComponent<PopupMisc> ().GetMoreFreeCoinsAdText.GetComponent<Text> ();

			int iCoins = Supersonic.ConfigHandler.GetInt ("videoAdRewardCoins");
			string s = Supersonic.TextHandler.GetString ("watchadMess") + "\n" + iCoins + " " + Supersonic.TextHandler.GetString ("freeCoinMess");

			t.text = s;

			Image image = obj.GetComponent<PopupMisc> ().GetMoreFreeCoinsAdImage.GetComponent<Image> ();
			image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Free;

			Vector2 v = obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 220;
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition = v;
		} else {
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [0].SetActive (false);

			Vector2 v = obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0;
			obj.GetComponent<PopupMisc> ().ButtonsGetMore [1].transform.GetComponent<RectTransform> ().anchoredPosition = v;
		}
		PlayerProgress.UpdateNumGetMoreCoinsPopupAppeared ();
	}



	public void SwitchOffFacebookButton()
	{
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}
		obj.GetComponent<PopupMisc> ().FacebookButtonObject.SetActive(false);
	}
	public void SwitchOffTwitterButton()
	{
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}
		obj.GetComponent<PopupMisc> ().TwitterButtonObject.SetActive(false);
	}


	private void setCompletedIssueObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().IssueCompleted.SetActive(true);
		obj.GetComponent<PopupMisc> ().RewardEffects.SetActive (false);

		obj.GetComponent<PopupMisc> ().FacebookButtonObject.SetActive (true);
		if (PlayerProgress.GetAllowFacebookReward ()) {
			obj.GetComponent<PopupMisc> ().FacebookRewardObject.SetActive (true);
			Image image = obj.GetComponent<PopupMisc> ().FacebookRewardObject.GetComponentInChildren<Image> ();
			Text t = obj.GetComponent<PopupMisc> ().FacebookRewardObject.GetComponentInChildren<Text> ();
			int inum = 0;
			if (PlayerProgress.IsFacebookRewardStars ()) {
				image.sprite = obj.GetComponent<PopupMisc> ().StarIcon;
				inum = Supersonic.ConfigHandler.GetInt ("FacebookPostRewardNumOfStars");
			} else {
				image.sprite = obj.GetComponent<PopupMisc> ().CoinIcon;
				inum = Supersonic.ConfigHandler.GetInt ("FacebookPostRewardNumOfCoins");
			}
			t.text = "+" + inum;
		} else {
			obj.GetComponent<PopupMisc> ().FacebookRewardObject.SetActive (false);
		}


		obj.GetComponent<PopupMisc> ().TwitterButtonObject.SetActive (true);
		if (PlayerProgress.GetAllowTwitterReward ()) {
			obj.GetComponent<PopupMisc> ().TwitterRewardObject.SetActive (true);
			Image image = obj.GetComponent<PopupMisc> ().TwitterRewardObject.GetComponentInChildren<Image> ();
			Text t = obj.GetComponent<PopupMisc> ().TwitterRewardObject.GetComponentInChildren<Text> ();
			int inum = 0;
			if (PlayerProgress.IsTwitterRewardStars ()) {
				image.sprite = obj.GetComponent<PopupMisc> ().StarIcon;
				inum = Supersonic.ConfigHandler.GetInt ("TwitterPostRewardNumOfStars");
			} else {
				image.sprite = obj.GetComponent<PopupMisc> ().CoinIcon;
				inum = Supersonic.ConfigHandler.GetInt ("TwitterPostRewardNumOfCoins");
			}
			t.text = "+" + inum;
		} else {
			obj.GetComponent<PopupMisc> ().TwitterRewardObject.SetActive (false);
		}






		int i = PlayerProgress.GetIssueStatus (SelectIssue2.comp.getIssueSelected ());
		if (i < 22) {
			PlayerProgress.UpdateIssueStatus (SelectIssue2.comp.getIssueSelected (), 22);
			obj.GetComponent<PopupMisc> ().RewardEffects.SetActive (true);
			int x = Supersonic.ConfigHandler.GetInt ("IssueRewardNumOfStars");
			obj.GetComponent<PopupMisc> ().IssueCompletedRewardStars.text = "" + x;
			PlayerProgress.UpdateStars (x);
			x = Supersonic.ConfigHandler.GetInt ("IssueRewardNumOfCoins");
			obj.GetComponent<PopupMisc> ().IssueCompletedRewardCoins.text = "" + x;
			PlayerProgress.UpdateCoins (x);
		}

		int randOrder = PlayerProgress.getIssueRandOrder (SelectIssue2.comp.getIssueSelected ());
		obj.GetComponent<PopupMisc> ().IssueCoverImage.sprite = SelectIssue2.comp.IssueCovers [randOrder];
		if ((SelectIssue2.comp.getIssueSelected () % 5) == 4) {
            obj.GetComponent<PopupMisc> ().IssueCoverImageBonusSticker.SetActive (true);
		} else {
            obj.GetComponent<PopupMisc> ().IssueCoverImageBonusSticker.SetActive (false);
		}

		string s = "<color=yellow>" + Supersonic.TextHandler.GetString ("completedIssueMess");
		string s2 = "" + (SelectIssue2.comp.getIssueSelected () + 1) + "</color>";
		s = s.Replace ("x", s2);
		obj.GetComponent<PopupMisc> ().WhichIssueCompletedText.text = s;
	}

	private void setAchievementObjectsOn(GameObject obj)
	{


		float fheight = 12.0f;
		float fheight2 = 8.0f;
		int ifont = (int)((Screen.height * fheight) / 100.0f);
		int ifont2 = (int)((Screen.height * fheight2) / 100.0f);


		//best fonts 68 and 45
		ifont = 68;
		ifont2 = 45;

		string s = "<color=yellow><size=" + ifont + ">";
		string s2 = "<size=" + ifont2 + ">";
		string s3 = "</size></color>";
		string s4 = "</size>";

        obj.GetComponent<PopupMisc>().background2.SetActive(true);
        obj.GetComponent<PopupMisc> ().BottomMessageBackground2.SetActive(true);

		obj.GetComponent<PopupMisc>().ButtonsGetMore[0].SetActive(false);
		obj.GetComponent<PopupMisc>().ButtonsGetMore[1].SetActive(false);
		obj.GetComponent<PopupMisc>().ButtonsGetMore[2].SetActive(true);




		Text t = obj.GetComponent<PopupMisc> ().TopMessageBackground2.GetComponent<Text> ();
		t.text = Supersonic.TextHandler.GetString ("achievementMess");

		t = obj.GetComponent<PopupMisc> ().BottomMessageBackground2.GetComponent<Text> ();
		string s5 = "achievementtitle" + (PlayerProgress.LastAchievementWon + 1) + "Mess";
		string s6 = "achievement" + (PlayerProgress.LastAchievementWon + 1) + "bMess";
		t.text = s + Supersonic.TextHandler.GetString (s5) + s3 + "\n" + s2 + Supersonic.TextHandler.GetString (s6) + s4;

		obj.GetComponent<PopupMisc> ().Background2ButtonMess.text = Supersonic.TextHandler.GetString ("continueMess");
		obj.GetComponent<PopupMisc> ().Background2ButtonMess.fontSize = 80;
	}

	private void setSettingsObjectsOn(GameObject obj)
	{
		string[] sa = new string[]{
			"StoreMess",
			"AchievementsMess",
			"DailyRewardsMess",
			"AudioMess",
			"CreditsMess",
			"MoreGamesMess",
		};



		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("settingsMess");


		GameObject go = obj.GetComponent<PopupMisc> ().MenuObject;
		go.SetActive(true);
		Vector2 v = go.transform.GetComponent<RectTransform>().anchoredPosition;
		v.x = 0.0f;
		v.y = 0.0f;
		go.transform.GetComponent<RectTransform>().anchoredPosition = v;
		int i;
		for (i = 0; i < 6; i++) {
			obj.GetComponent<PopupMisc> ().MenuItemObject [i].SetActive(true);
			t = obj.GetComponent<PopupMisc> ().MenuItemTextObject [i].GetComponent<Text> ();
			string s = Supersonic.TextHandler.GetString (sa [i]);
			if ((i == 2) || (i == 5)) {
				s = s.Replace (" ", "\n");
			}
			t.text = s;

			Image image = obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].GetComponent<Image> ();
			if (i == 0) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_Store;
			}
			if (i == 1) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_Achievements;
			}
			if (i == 2) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_DailyRewards;
			}
			if (i == 3) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_Audio;
			}
			if (i == 4) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_Credits;
			}
			if (i == 5) {
				image.sprite = obj.GetComponent<PopupMisc> ().Menu_MoreGames;
			}

			v = obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0.0f;
			v.y = -58.0f;
			obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().anchoredPosition = v;

			v = obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().sizeDelta;
			v.x = 355;
			v.y = 260;
			obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().sizeDelta = v;

			if (i == 4) {	//credits
				GameObject go2 = obj.GetComponent<PopupMisc> ().MenuItemObject [i];
				Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
				v2.x = -210;
				go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;
			}
		}


		if (!CBManager.system.IsMoreAppsCached ()) {
			GameObject go2 = obj.GetComponent<PopupMisc> ().MenuItemObject [4];
			Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
			v2.x = 0.0f;
			go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;
			obj.GetComponent<PopupMisc> ().MenuItemObject [5].SetActive (false);	//more games
		}


        if (SocialGamingManager.system.IsAvailable())
        {
            if(PlayGameServices.isSignedIn())
            {
                obj.GetComponent<PopupMisc>().GamesCentreGoogle.SetActive(true);
            }
            else
            {
                obj.GetComponent<PopupMisc>().GamesCentreGoogleSign.SetActive(true);
            }
        }
        

		if (PlayerProgress.AreWeDoingSaleOrOffer ()) {
			GameObject go2 = obj.GetComponent<PopupMisc> ().Sunburst;
			go2.SetActive (true);
			GameObject newParent = obj.GetComponent<PopupMisc> ().MenuItemObject [0];
			go2.transform.SetParent (newParent.transform, false);
			Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
			v2.x = 145.0f;
			v2.y = -36.0f;
			go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;	
			Text t2 = obj.GetComponent<PopupMisc> ().Sunburst.GetComponentInChildren<Text> ();
			if (PlayerProgress.AreWeDoingSale()) {
				t2.text = Supersonic.TextHandler.GetString ("sale2Mess") + "\n";
			} else {
				t2.text = Supersonic.TextHandler.GetString ("offerMess") + "\n";
			}
		}
	}



	private void setStoreObjectsOn(GameObject obj)
	{
		string[] sa = new string[]{
			"StarsMess",
			"CoinsMess"
		};

		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPStoreMess");


		GameObject go = obj.GetComponent<PopupMisc> ().MenuObject;
		go.SetActive(true);
		Vector2 v = go.transform.GetComponent<RectTransform>().anchoredPosition;
		v.x = 0.0f;
		v.y = -320.0f;
		go.transform.GetComponent<RectTransform>().anchoredPosition = v;
		int i;
		for (i = 2; i < 6; i++) {
			obj.GetComponent<PopupMisc> ().MenuItemObject [i].SetActive(false);
		}
		for (i = 0; i < 2; i++) {
			obj.GetComponent<PopupMisc> ().MenuItemObject [i].SetActive(true);
			t = obj.GetComponent<PopupMisc> ().MenuItemTextObject [i].GetComponent<Text> ();
			t.text = Supersonic.TextHandler.GetString (sa [i]);

			Image image = obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].GetComponent<Image> ();
			if (i == 0) {
				image.sprite = obj.GetComponent<PopupMisc> ().Star_Store_Small;
			}
			if (i == 1) {
				image.sprite = obj.GetComponent<PopupMisc> ().Coin_Store_Small;
			}

			v = obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().anchoredPosition;
			v.x = 0.0f;
			v.y = -68.0f;
			obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].transform.GetComponent<RectTransform> ().anchoredPosition = v;
			obj.GetComponent<PopupMisc> ().MenuItemSpriteObject [i].GetComponent<Image> ().SetNativeSize ();
		}

		if (PlayerProgress.GetNoAdverts () == 0) {
			obj.GetComponent<PopupMisc> ().RemoveAdsTextBar.SetActive (true);
		}
		if (PlayerProgress.AreWeDoingSaleOrOffer ()) {
			obj.GetComponent<PopupMisc> ().SalesTextBar.SetActive (true);
			setSalesperCentText (obj);
			obj.GetComponent<PopupMisc> ().SalesClockBar.SetActive (true);
			setSalesCountdown (obj);
			if ((PlayerProgress.AreStarsOnSale ()) || (PlayerProgress.AreStarsOnSpecialOffer ())) {
				GameObject go2 = obj.GetComponent<PopupMisc> ().Sunburst;
				go2.SetActive (true);
				GameObject newParent = obj.GetComponent<PopupMisc> ().MenuItemObject [0];
				go2.transform.SetParent (newParent.transform, false);
				Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
				v2.x = 145.0f;
				v2.y = -36.0f;
				go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;	
				Text t2 = obj.GetComponent<PopupMisc> ().Sunburst.GetComponentInChildren<Text> ();
				if (PlayerProgress.AreStarsOnSale()) {
					t2.text = Supersonic.TextHandler.GetString ("sale2Mess") + "\n";
				} else {
					t2.text = Supersonic.TextHandler.GetString ("offerMess") + "\n";
				}
			}
			if ((PlayerProgress.AreCoinsOnSale()) || (PlayerProgress.AreCoinsOnSpecialOffer ())) {
				GameObject go2 = obj.GetComponent<PopupMisc> ().Sunburst2;
				go2.SetActive (true);
				GameObject newParent = obj.GetComponent<PopupMisc> ().MenuItemObject [1];
				go2.transform.SetParent (newParent.transform, false);
				Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
				v2.x = 145.0f;
				v2.y = -36.0f;
				go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;	
				Text t2 = obj.GetComponent<PopupMisc> ().Sunburst2.GetComponentInChildren<Text> ();
				if (PlayerProgress.AreCoinsOnSale()) {
					t2.text = Supersonic.TextHandler.GetString ("sale2Mess") + "\n";
				} else {
					t2.text = Supersonic.TextHandler.GetString ("offerMess") + "\n";
				}			
			}
		}
	}

	private void setAchievementTableObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPachievementsMess");

		GameObject go = obj.GetComponent<PopupMisc> ().AchievementObject;
		go.SetActive(true);
		Vector2 v = go.transform.GetComponent<RectTransform>().anchoredPosition;
		v.x = 0.0f;
		v.y = 30.0f;
		go.transform.GetComponent<RectTransform>().anchoredPosition = v;

		Achievements.comp.getAchievementPerCent ();
		obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject.SetActive (false);

		int i;
		for (i = 0; i < PlayerProgress.MAXACHIEVEMENTS; i++) {
			obj.GetComponent<PopupMisc> ().AchievementItemObject [i].SetActive (true);
			t = obj.GetComponent<PopupMisc> ().AchievementTitleObject [i].GetComponent<Text> ();
			string s = "achievementtitle"+(i+1)+"Mess";
			t.text = Supersonic.TextHandler.GetString (s);
			obj.GetComponent<PopupMisc> ().AchievementTextObject [i].SetActive (true);
			t = obj.GetComponent<PopupMisc> ().AchievementTextObject [i].GetComponent<Text> ();
			s = "achievement"+(i+1)+"Mess";
			t.text = Supersonic.TextHandler.GetString (s);
			obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].SetActive (true);
			t = obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].GetComponentInChildren<Text> ();
			t.text = "" + Achievements.achievementPerCent [i] + "%";
			if (Achievements.achievementPerCent [i] >= 100) {
				Color c = obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].GetComponent<Image> ().color;
				c.r = 0.0f;
				c.g = 0.825f;
				c.b = 0.0f;
				obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].GetComponent<Image> ().color = c;
			} else {
				Color c = obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].GetComponent<Image> ().color;
				c.r = 0.825f;
				c.g = 0.0f;
				c.b = 0.0f;
				obj.GetComponent<PopupMisc> ().AchievementPercentObject [i].GetComponent<Image> ().color = c;
			}
			obj.GetComponent<PopupMisc> ().RewardTextObject [i].SetActive (false);
		}
	}

	private void setDailyRewardTableObjectsOn(GameObject obj, popuplist popupID)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPdailyrewardMess");

		obj.GetComponent<PopupMisc> ().MiddleMessage.SetActive (true);
		Text t2 = obj.GetComponent<PopupMisc> ().textMiddle;
		string s;
		int iNum = PlayerProgress.GetNumRewardIterations () * 5 + (PlayerProgress.GetTodaysDayNum () + 1);
		int iStart = PlayerProgress.GetNumRewardIterations () * 5 + 1;
		if (popupID == popuplist.POPUP_DAILYREWARD_TABLE) {
			s = Supersonic.TextHandler.GetString ("tomorrowisrewarddayMess") + " " + iNum;
		} else {
			s = Supersonic.TextHandler.GetString ("todayisrewarddayMess") + " " + iNum;
		}
		t2.text = s;


		GameObject go = obj.GetComponent<PopupMisc> ().AchievementObject;
		go.SetActive(true);
		Vector2 v = go.transform.GetComponent<RectTransform>().anchoredPosition;
		v.x = 223f;
        v.y = -54.0f;
		go.transform.GetComponent<RectTransform>().anchoredPosition = v;

		daynumStore = PlayerProgress.GetTodaysDayNum ();
		int i;
		for (i = 0; i < 10; i++) {
			if ((i % 2) == 0) {
				obj.GetComponent<PopupMisc> ().AchievementItemObject [i].SetActive (true);
				t = obj.GetComponent<PopupMisc> ().AchievementTitleObject [i].GetComponent<Text> ();
				s = Supersonic.TextHandler.GetString ("rewardsDayMess") + " " + ((i / 2) + iStart);
				t.text = s;
				obj.GetComponent<PopupMisc> ().RewardTextObject [i].SetActive (true);
				t = obj.GetComponent<PopupMisc> ().RewardTextObject [i].GetComponent<Text> ();
				if (popupID == popuplist.POPUP_DAILYREWARD_TABLE) {
					s = Supersonic.TextHandler.GetString ("playOnDayMess");
					s = s + " " + ((i / 2) + iStart) + " " + Supersonic.TextHandler.GetString ("towinMess");
				} else {
					s = Supersonic.TextHandler.GetString ("youhavewonMess");
				}
				PlayerProgress.SetTodaysDayNumNoSave ((i / 2));
				s = s + " " + Main.comp.getDailyRewardFromConfig () + " ";
				if (Main.comp.areweDoingStarDailyReward ()) {
					s = s + Supersonic.TextHandler.GetString ("starsMess");
				} else {
					s = s + Supersonic.TextHandler.GetString ("coinsMess");
				}
				t.text = s;


				if ((i / 2) == daynumStore) {
					GameObject go2 = obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject;
					go2.SetActive (true);
					GameObject newParent = obj.GetComponent<PopupMisc> ().AchievementItemObject [i];
					go2.transform.SetParent (newParent.transform, false);
					Vector2 v2 = go2.transform.GetComponent<RectTransform> ().anchoredPosition;
					v2.x = 133.0f;
					v2.y = 53.0f;
					go2.transform.GetComponent<RectTransform> ().anchoredPosition = v2;


					Image image = obj.GetComponent<PopupMisc> ().AchievementFlashingImageObject.GetComponent<Image>();
					if (Main.comp.areweDoingStarDailyReward ()) {
						image.sprite = obj.GetComponent<PopupMisc> ().StarIconMenuBar;
					} else {
						image.sprite = obj.GetComponent<PopupMisc> ().CoinIconMenuBar;
					}


				}
				obj.GetComponent<PopupMisc> ().AchievementTextObject [i].SetActive (false);
				obj.GetComponent<PopupMisc> ().AchievementPercentObject [i ].SetActive (false);

			} else {
				obj.GetComponent<PopupMisc> ().AchievementItemObject [i].SetActive (false);
			}
		}
		PlayerProgress.SetTodaysDayNumNoSave (daynumStore);
		generalTimer = 0.0f;
		generalTimerLength = 0.4f;
	}

	private void setAudioObjectsOn(GameObject obj)
	{
		audioChangedFlag = false;
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPAudioMess");

		obj.GetComponent<PopupMisc>().AudioSlidersObject.SetActive (true);

		t = obj.GetComponent<PopupMisc> ().MusicVolumeObject.GetComponentInChildren<Text> ();
		t.text = Supersonic.TextHandler.GetString ("musicvolumeMess");
		t = obj.GetComponent<PopupMisc> ().SFXVolumeObject.GetComponentInChildren<Text> ();
		t.text = Supersonic.TextHandler.GetString ("sfxvolumeMess");

		Slider s = obj.GetComponent<PopupMisc> ().MusicVolumeObject.GetComponent<Slider> ();
		s.value = Main.comp.musicVolume;
		s = obj.GetComponent<PopupMisc> ().SFXVolumeObject.GetComponent<Slider> ();
		s.value = Main.comp.sfxVolume;
		musicSliderVal = Main.comp.musicVolume;
		sfxSliderVal = Main.comp.sfxVolume;
	}

	public void musicSliderChange()
	{
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}
		Slider s = obj.GetComponent<PopupMisc> ().MusicVolumeObject.GetComponent<Slider> ();
		musicSliderVal = s.value;
	}
	public void sfxSliderChange()
	{
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}
		Slider s = obj.GetComponent<PopupMisc> ().SFXVolumeObject.GetComponent<Slider> ();
		sfxSliderVal = s.value;
	}


	private void setCreditsObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPCreditsMess");

		obj.GetComponent<PopupMisc> ().MiddleMessage.SetActive (true);
		t = obj.GetComponent<PopupMisc> ().textMiddle;
		t.text = Supersonic.TextHandler.GetString ("actualcredits1Mess");


		obj.GetComponent<PopupMisc> ().CreditsObject.SetActive (true);
		t = obj.GetComponent<PopupMisc> ().CreditsObject.GetComponent<Text>();
		string s2 = Supersonic.TextHandler.GetString ("actualcredits2Mess");
		s2 = s2.Replace (",", "\n");
		s2 = s2 + "\n\n" + Supersonic.TextHandler.GetString ("actualnotices1Mess");
		string s3 = Data.instance.GetVersion();
		if (s3 == null) {
			s3 = "Version number: unknown";
		}
		s2 = s2 + "\n" + s3;
		t.text = s2;
	}

	private void setNoticesObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().background1.SetActive(true);
		obj.GetComponent<PopupMisc> ().XButton.SetActive(true);
		seeIfBackButtonOn (obj);
		obj.GetComponent<PopupMisc> ().TopMessage.SetActive(true);
		Text t = obj.GetComponent<PopupMisc> ().textTop;
		t.text = Supersonic.TextHandler.GetString ("CAPNoticesMess");


		obj.GetComponent<PopupMisc> ().NoticesObject.SetActive (true);
		t = obj.GetComponent<PopupMisc> ().NoticesTopMess;
		t.text = Supersonic.TextHandler.GetString ("actualnotices1Mess");
		string s2 = Data.instance.GetVersion();
		if (s2 == null) {
			s2 = "Version number: unknown";
		}
		t = obj.GetComponent<PopupMisc> ().NoticesVersion;
		t.text = s2;

	}

	private void setPromoteSaleObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().SaleObject.SetActive (true);

		Text t = obj.GetComponent<PopupMisc> ().SaleText1Object.GetComponent<Text>();
		string s = "";
		int iPerCent = 0;
		if (PlayerProgress.AreCoinsOnSale ()) {
			s = Supersonic.TextHandler.GetString ("coinsonlysaleMess");
			iPerCent = PlayerProgress.GetCoinsBonusPercentage ();
			if (PlayerProgress.AreStarsOnSale ()) {
				s = Supersonic.TextHandler.GetString ("limitedPeriodMess");
				iPerCent = PlayerProgress.GetStarsBonusPercentage ();
			}
		} else {
			s = Supersonic.TextHandler.GetString ("starsonlysaleMess");
			iPerCent = PlayerProgress.GetStarsBonusPercentage ();
		}
		t.text = s;

		t = obj.GetComponent<PopupMisc> ().SaleText2Object.GetComponent<Text>();
		s = "" + iPerCent + Supersonic.TextHandler.GetString ("stockupMess");
		s += "\n";
		s += Supersonic.TextHandler.GetString ("stockupnowMess");
		t.text = s;

		t = obj.GetComponent<PopupMisc> ().SaleButtonTextObject.GetComponent<Text> ();
		t.text = Supersonic.TextHandler.GetString ("takemeMess");


		t = obj.GetComponent<PopupMisc> ().SaleText3Object.GetComponent<Text>();
		s = Supersonic.TextHandler.GetString ("saletimeremainingMess");
		s += "\n";
		int timeDiff = (PlayerProgress.SaleEndDate + 1) * 86400;
		System.DateTime date = System.DateTime.Now;
		int currentTimeStamp = (int)(date.Ticks / System.TimeSpan.TicksPerDay) * 86400;
		currentTimeStamp += date.TimeOfDay.Hours * 60 * 60;
		currentTimeStamp += date.TimeOfDay.Minutes * 60;
		currentTimeStamp += date.TimeOfDay.Seconds;		
		timeDiff -= currentTimeStamp;
		if (timeDiff < 0)
			timeDiff = 0;
		s += PlayerProgress.makeatimestring (timeDiff);

		t = obj.GetComponent<PopupMisc> ().SaleSunburstObject.GetComponentInChildren<Text> ();
		t.text = Supersonic.TextHandler.GetString ("sale2Mess");
	}


	private void setPromoteOfferObjectsOn(GameObject obj, int offerNum)
	{
		obj.GetComponent<PopupMisc> ().SaleObject.SetActive (true);

		Text t = obj.GetComponent<PopupMisc> ().SaleText1Object.GetComponent<Text>();
		string s = "";
		string s2 = "";
		int iPerCent = 0;
		if (offerNum == 1) {
			s = Supersonic.TextHandler.GetString ("specialoffer1Mess");
			s2 = Supersonic.TextHandler.GetString ("specialoffer1bMess");
			iPerCent = PlayerProgress.GetCoinsBonusPercentage ();
		}
		if (offerNum == 2) {
			s = Supersonic.TextHandler.GetString ("specialoffer2Mess");
			s2 = Supersonic.TextHandler.GetString ("specialoffer2bMess");
			iPerCent = PlayerProgress.GetCoinsBonusPercentage ();
		}
		if (offerNum == 3) {
			s = Supersonic.TextHandler.GetString ("specialoffer3Mess");
			s2 = Supersonic.TextHandler.GetString ("specialoffer3bMess");
			iPerCent = PlayerProgress.GetStarsBonusPercentage ();
		}
		if (offerNum == 4) {
			s = Supersonic.TextHandler.GetString ("specialoffer4Mess");
			s2 = Supersonic.TextHandler.GetString ("specialoffer4bMess");
			iPerCent = PlayerProgress.GetStarsBonusPercentage ();
		}
		t.text = s;

		t = obj.GetComponent<PopupMisc> ().SaleText2Object.GetComponent<Text>();
		s2 = "<color=yellow><i>" + iPerCent + s2;
		s2 = s2.Replace ("</color>", "</color>\n");
		t.text = s2;

		t = obj.GetComponent<PopupMisc> ().SaleButtonTextObject.GetComponent<Text> ();
		t.text = Supersonic.TextHandler.GetString ("takemeMess");


		t = obj.GetComponent<PopupMisc> ().SaleText3Object.GetComponent<Text>();
		s = Supersonic.TextHandler.GetString ("offertimeremainingMess");
		s += "\n";
		int timeDiff = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();	//ideally would call a time server but this will do

		if (timeDiff < 0)
			timeDiff = 0;
		s += PlayerProgress.makeatimestring (timeDiff);
		t.text = s;

		t = obj.GetComponent<PopupMisc> ().SaleSunburstObject.GetComponentInChildren<Text> ();
		t.text = Supersonic.TextHandler.GetString ("offerMess");
	}

	private void setUnlockIssueObjectsOn(GameObject obj)
	{
		obj.GetComponent<PopupMisc> ().UnlockIssueObject.SetActive (true);
	}

	private void setUpPopup(popuplist popupID)
	{
		GameObject obj = null;
		if (whichPopupOn == 0) {
			obj = Popup1;
		} else {
			obj = Popup2;
		}


		setAllObjectsOff (obj);
		switch (popupID) {
		case popuplist.POPUP_STARSTORE:
			setPurchaseStarsObjectsOn (obj);
			break;
		case popuplist.POPUP_MORE_STARS:
			setMoreStarsObjectsOn (obj);
			break;
		case popuplist.POPUP_COINSTORE:
			setPurchaseCoinsObjectsOn (obj);
			break;
		case popuplist.POPUP_MORE_COINS:
			setMoreCoinsObjectsOn (obj);
			break;
		case popuplist.POPUP_PURCHASE_STARS_PROCESSING:
			setPurchaseStarsInfoOn (obj);
			break;
		case popuplist.POPUP_PURCHASE_COINS_PROCESSING:
			setPurchaseCoinsInfoOn (obj);
			break;
		case popuplist.POPUP_COMPLETED_ISSUE:
			setCompletedIssueObjectsOn (obj);
			break;
		case popuplist.POPUP_ACHIEVEMENT:
			setAchievementObjectsOn (obj);
			break;
		case popuplist.POPUP_SETTINGS:
			setSettingsObjectsOn (obj);
			break;
		case popuplist.POPUP_STORE:
			setStoreObjectsOn (obj);
			break;
		case popuplist.POPUP_ACHIEVEMENT_TABLE:
			setAchievementTableObjectsOn (obj);
			break;
		case popuplist.POPUP_DAILYREWARD_TABLE:
		case popuplist.POPUP_DAILYREWARD:
			setDailyRewardTableObjectsOn (obj, popupID);
			break;
		case popuplist.POPUP_AUDIO:
			setAudioObjectsOn (obj);
			break;
		case popuplist.POPUP_CREDITS:
			setCreditsObjectsOn (obj);
			break;
		case popuplist.POPUP_NOTICES:
			setNoticesObjectsOn (obj);
			break;
		case popuplist.POPUP_PROMOTE_A_SALE:
			setPromoteSaleObjectsOn (obj);
			break;
		case popuplist.POPUP_PROMOTE_OFFER1:
			setPromoteOfferObjectsOn (obj, 1);
			break;
		case popuplist.POPUP_PROMOTE_OFFER2:
			setPromoteOfferObjectsOn (obj, 2);
			break;
		case popuplist.POPUP_PROMOTE_OFFER3:
			setPromoteOfferObjectsOn (obj, 3);
			break;
		case popuplist.POPUP_PROMOTE_OFFER4:
			setPromoteOfferObjectsOn (obj, 4);
			break;
		case popuplist.POPUP_UNLOCK_ISSUE:
			setUnlockIssueObjectsOn (obj);
			break;
		}
	}



	public string getTimeString (int hours, int minutes, int seconds)
	{
		string s = null;
		string hoursTxt, minutesTxt, secondsTxt;
		if ((hours < 10) && (hours > 0)) {
			hoursTxt = "0" + hours;
		} else {
			hoursTxt = "" + hours;
		}
		if ((minutes < 10) && (minutes >= 0) && (hours > 0)) {
			minutesTxt = "0" + minutes;
		} else {
			minutesTxt = "" + minutes;
		}
		if (((seconds < 10)) && (seconds > 0) && ((hours > 0) || (minutes > 0))) {
			secondsTxt = "0" + seconds;
		} else if (seconds == 0) {
			secondsTxt = "00";
		} else {
			secondsTxt = "" + seconds;
		}
		if (hours == 0) {
			if (minutes == 0) {
				if (seconds == 1) {
					s = secondsTxt + " " + Supersonic.TextHandler.GetString ("secondMess");
				} else {
					s = secondsTxt + " " + Supersonic.TextHandler.GetString ("secondsMess");
				}
			} else {
				s = minutesTxt + ":" + secondsTxt;
			}
		} else {
			s = hoursTxt + ":" + minutesTxt + ":" + secondsTxt;
		}
		return s;
	}



	public popuplist getCurrentPopupID()
	{
		int index = getCurrentMenuIndex ();
		return menuArray [index - 1];
	}

	public void MoveCurrentPopupToBeginning()
	{
		int index = getCurrentMenuIndex();
		index--;
		int i;
		for (i = index; i > 0; i--) {
			menuArray [i - 1] = menuArray [i];
			menuArray [i] = popuplist.POPUP_NONE;
		}
	}

	public void bringonPopup(popuplist popupID)
	{
		int index = getCurrentMenuIndex ();
		menuArray [index] = popupID;
	
		if (index == 0) {
			whichPopupOn = 0;
			PopupFadedBackground.SetActive(true);
			Popup1.SetActive(true);
			setUpPopup(popupID);
			Popup1.GetComponent<Animator>().SetTrigger("PopupOn");
		} else {
			whichPopupOn++;
			if (whichPopupOn == 2) {
				whichPopupOn = 0;
			}
			if (whichPopupOn == 0) {
				Popup1.SetActive(true);
				setUpPopup(popupID);
				Popup1.GetComponent<Animator>().SetTrigger("PopupOn");
				Popup2.GetComponent<Animator>().SetTrigger("PopupOff");
			} else {
				Popup2.SetActive(true);
				setUpPopup(popupID);
				Popup2.GetComponent<Animator>().SetTrigger("PopupOn");
				Popup1.GetComponent<Animator>().SetTrigger("PopupOff");
			}
		}
		Sfx.instance.Play ("whoosh");
	}

	public void bringonPopupOverwriteCurrent(popuplist popupID)
	{
		int index = getCurrentMenuIndex ();
		menuArray [index - 1] = popupID;

		whichPopupOn++;
		if (whichPopupOn == 2) {
			whichPopupOn = 0;
		}
		if (whichPopupOn == 0) {
			Popup1.SetActive(true);
			setUpPopup(popupID);
			Popup1.GetComponent<Animator>().SetTrigger("PopupOn");
			Popup2.GetComponent<Animator>().SetTrigger("PopupOff");
		} else {
			Popup2.SetActive(true);
			setUpPopup(popupID);
			Popup2.GetComponent<Animator>().SetTrigger("PopupOn");
			Popup1.GetComponent<Animator>().SetTrigger("PopupOff");
		}
		Sfx.instance.Play ("whoosh");
	}

	public bool isPopupActive()
	{
		if (PopupFadedBackground.activeSelf) {
			return true;
		}
		if (Popup1.activeSelf) {
			return true;
		}
		if (Popup2.activeSelf) {
			return true;
		}
		return false;
	}

	public void backPressed(bool playSFX)
	{
		
		if (audioChangedFlag) {
			audioChangedFlag = false;
			PlayerProgress.SetMusicAndSfxVolumeSave ();
		}

		if (whichPopupOn == 0) {
			Popup1.GetComponent<Animator>().SetTrigger("PopupOffLeft");
		} else {
			Popup2.GetComponent<Animator>().SetTrigger("PopupOffLeft");
		}

		int index = getCurrentMenuIndex ();
		if (index >= 1) {
			menuArray [index - 1] = popuplist.POPUP_NONE;
		}
		index -= 2;	// new pop will reside here
		if (index >= 0) {
			popuplist popupID = menuArray [index];
			whichPopupOn++;
			if (whichPopupOn == 2) {
				whichPopupOn = 0;
			}
			if (whichPopupOn == 0) {
				Popup1.SetActive(true);
				setUpPopup(popupID);
				Popup1.GetComponent<Animator>().SetTrigger("PopupOnLeft");
			} else {
				Popup2.SetActive(true);
				setUpPopup(popupID);
				Popup2.GetComponent<Animator>().SetTrigger("PopupOnLeft");
			}
		}

		if (playSFX) {
			Sfx.instance.Play ("backbutton_2");
		}
	}
}
