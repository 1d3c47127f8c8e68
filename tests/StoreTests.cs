// The store: packs and prices from the store, purchases (refused, and paid when a test says so), free stars and
// coins from videos and the offer wall, the more-coins/more-stars popups, and the amount rules under them.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	// == Helpers ==============================================================

	/// Starts on a new save with these config values, taps Play and waits for the products.
	static string Begin(params (string key, object value)[] config)
	{
		// A null save makes Start create a new save folder, and Start taps Play. The two-second
		// wait lets the store return the products before the test checks them.
		string output = TestKit.Start(null, TestKit.Data(config));
		output += GameHost.Wait(2f);
		Assert.True(Main.comp.doWeHaveOurProducts());
		return output;
	}

	static string Text(string name, int index) { return GameHost.TextOf(name, index); }

	static Button PackButton(int index) { return GameHost.Find("PurchaseButton", index).GetComponent<Button>(); }

	static bool MusicPlaying() { return GameHost.Find("Music").GetComponent<AudioSource>().isPlaying; }

	/// <summary>
	/// Regex.Escape makes the text match literally, and the result counts non-overlapping
	/// occurrences.
	/// </summary>
	static int Count(string output, string what) { return Regex.Matches(output, Regex.Escape(what)).Count; }

	static int ConfigValue(string key) { return Supersonic.ConfigHandler.GetInt(key); }

	// == Products =============================================================

	[Theory]
	[InlineData("MenuStarButton", "STARS", "Handful of Stars,Bag of Stars,Chest of Stars", "20,50,120", "40,60")]
	[InlineData("MenuCoinButton", "COINS", "Handful of Coins,Bag of Coins,Chest of Coins", "200,500,1200", "400,600")]
	public void StoreShowsPacksWithPricesFromTheStore(string button, string title, string names, string amounts, string compared)
	{
		Begin();
		GameHost.Run("tap " + button);

		Assert.Equal(title, Text("textTop", -1));
		string[] n = names.Split(','), a = amounts.Split(','), c = compared.Split(',');
		// These prices come from the store for each pack's id; they are not read from the exchange
		// file.
		string[] prices = { "$0.99", "$1.99", "$4.99" };
		for (int i = 0; i < 3; i++)
		{
			Assert.True(PackButton(i).interactable);
			Assert.Equal(n[i], Text("PurchaseButtonTitleText", i));
			Assert.Equal(a[i], Text("PurchaseButtonRightAmountText", i));
			Assert.Equal(prices[i], Text("PurchaseButtonCostText", i));
		}
		// The first pack has nothing to compare with; the others show what the cheapest pack gives for their price.
		Assert.False(GameHost.IsActive("PurchaseButtonLeftAmountText", 0));
		// The compared amounts are multiples of the cheapest pack: 40 and 60 are 2 and 3 times its
		// 20 stars, and 400 and 600 are 2 and 3 times its 200 coins.
		Assert.Equal(c[0], Text("PurchaseButtonLeftAmountText", 1));
		Assert.Equal(c[1], Text("PurchaseButtonLeftAmountText", 2));
		// The strike-through marks the compared amount as what the player would otherwise get.
		Assert.True(GameHost.IsActive("PurchaseButtonStrikeThrough", 2));
		// The best-deal sunburst sits on the third pack.
		var sunburst = GameHost.Find("Sunburst");
		Assert.True(sunburst.activeInHierarchy);
		// The sunburst is re-parented onto the third pack's button, so it moves with that button.
		Assert.Same(GameHost.Find("PurchaseButton", 2).transform, sunburst.transform.parent);
		Assert.Equal("BEST\nDEAL\n", sunburst.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void PacksAreDimmedAndProductsAskedForAgainWhileTheStoreListsNone()
	{
		string data = TestKit.Data();
		foreach (var name in new[] { "CN_Exchange.txt", "CN_Exchange_B.txt" })
		{
			string path = Path.Combine(data, name);
			// Renaming every product id in both group files leaves the store with nothing to list,
			// whichever group is picked.
			File.WriteAllText(path, File.ReadAllText(path).Replace("com.example.quiz.", "gone.").Replace("drq.iap.", "gone."));
		}
		TestKit.Start(null, data);
		GameHost.Wait(2f);
		Assert.False(Main.comp.doWeHaveOurProducts());

		string output = GameHost.Run("tap MenuStarButton") + GameHost.Wait(1f);

		// More than one queryProducts line shows the products are asked for again while the store
		// screen is open.
		Assert.True(Count(output, "[Store] queryProducts") > 1);
		Assert.False(PackButton(1).interactable);
		// A pack with no product is dimmed to half alpha, has its cost hidden and cannot be
		// tapped.
		Assert.Equal(0.5f, GameHost.Find("PurchaseButtonTitleText", 1).GetComponent<Text>().color.a);
		Assert.False(GameHost.IsActive("PurchaseButtonCost", 1));
		Assert.Contains("PurchaseButton 1: button \"Bag of Stars\" [not interactable]", GameHost.Screen());
	}

	[Fact]
	public void StoreTappedBeforeTheProductsAreAskedFor_ShowsAllItsButtons()
	{
		// The coin store is tapped right after Play, before the two-second wait. The logged
		// request has only an empty id, and the screen must still open without an exception.
		string output = TestKit.Start() + GameHost.RunAll("tap MenuCoinButton", "wait 2");

		Assert.Contains("REQUEST_BEGIN \"\"", output);
		Assert.DoesNotContain("Exception", output);
		// Buttons 4 and 5 are the offer-wall and video buttons in the other tests. They need no
		// product, so they stay usable.
		Assert.True(PackButton(4).interactable);
		Assert.True(GameHost.IsActive("PurchaseButton", 5));
	}

	// == Buying ===============================================================

	[Theory]
	[InlineData("MenuStarButton")]
	[InlineData("MenuCoinButton")]
	public void PurchaseIsRefusedAndAddsNothing(string button)
	{
		Begin();
		int stars = PlayerProgress.GetNumStars(), coins = PlayerProgress.GetNumCoins();
		GameHost.Run("tap " + button);

		GameHost.Run("tap PurchaseButton 1");
		// The processing text is set as soon as the pack is tapped; the result arrives only during
		// the wait.
		Assert.Equal("Processing purchase...", Text("textBottom", -1));
		string output = GameHost.Wait(2f);

		// By default the store stub refuses, so counts stay as they were, NoAdverts stays 0 and
		// the purchased-item panel stays hidden.
		Assert.Contains("result=Cancelled", output);
		Assert.Equal("Purchase cancelled.", Text("textBottom", -1));
		Assert.Equal(stars, PlayerProgress.GetNumStars());
		Assert.Equal(coins, PlayerProgress.GetNumCoins());
		Assert.Equal(0, PlayerProgress.GetNoAdverts());
		Assert.False(GameHost.IsActive("PurchasedItem"));
	}

	[Theory]
	[InlineData("MenuStarButton", 2, 160, 0, "FE_STARS_PURCHASED_ITEM3", "120")]
	[InlineData("MenuCoinButton", 1, 0, 600, "FE_COINS_PURCHASED_ITEM2", "500")]
	public void PaidPurchaseAddsThePackTurnsOffAdsAndLogs(string button, int pack, int addStars, int addCoins, string evt, string shown)
	{
		Begin();
		int stars = PlayerProgress.GetNumStars(), coins = PlayerProgress.GetNumCoins();
		// The flag is set before the tap, so this purchase comes back paid.
		Billing.Store.stubPaidForTests = true;
		GameHost.Run("tap " + button);

		string output = GameHost.Run("tap PurchaseButton " + pack) + GameHost.Wait(2f);

		// The full pack is added, base plus extra: star pack 2 gives 120 + 40 = 160, and coin pack
		// 1 gives 500 + 100 = 600. The panel shows only the base amount.
		Assert.Equal(stars + addStars, PlayerProgress.GetNumStars());
		Assert.Equal(coins + addCoins, PlayerProgress.GetNumCoins());
		Assert.Equal(1, PlayerProgress.GetNoAdverts());
		// The event name numbers items from 1, so pack 2 logs ITEM3.
		Assert.Contains("LOG_EVENT \"" + evt + "\"", output);
		Assert.Contains("LOG_EVENT \"FE_PURCHASE_MADE\"", output);
		Assert.Equal("Purchase successful!", Text("textBottom", -1));
		Assert.Equal(shown, Text("PurchasedItemAmountText", -1));
		Assert.Equal("" + PlayerProgress.GetNumCoins(), Main.comp.numCoinsText.text);
	}

	// == Free stars and coins =================================================

	[Theory]
	[InlineData("MenuStarButton", "videoAdRewardStars", "WatchedVideoAdRewardStars")]
	[InlineData("MenuCoinButton", "videoAdRewardCoins", "WatchedVideoAdRewardCoins")]
	public void StoreVideoGivesTheRewardAndPausesTheMusic(string button, string key, string badge)
	{
		// The reward comes from config, so the store label reads "7 free".
		Begin((key, 7));
		int stars = PlayerProgress.GetNumStars(), coins = PlayerProgress.GetNumCoins();
		GameHost.Run("tap " + button);
		Assert.Contains("7 free", Text("FreeCoinsAdText", -1));

		GameHost.Run("tap PurchaseButton 5");
		Assert.False(MusicPlaying());
		// The test steps until the reward badge appears, up to 120 steps. Music is paused while
		// the video plays and resumes afterwards.
		GameHost.StepUntil(() => GameHost.IsActive(badge), 120);

		Assert.True(GameHost.IsActive(badge));
		Assert.True(MusicPlaying());
		// Only the currency of the store that was opened grows by 7.
		Assert.Equal(key == "videoAdRewardStars" ? stars + 7 : stars, PlayerProgress.GetNumStars());
		Assert.Equal(key == "videoAdRewardCoins" ? coins + 7 : coins, PlayerProgress.GetNumCoins());
	}

	[Fact]
	public void OfferWallCoinsAreAddedOnceItClosesAndSpent()
	{
		// The host's offer wall holds a balance of 25 coins for the game to collect.
		TestKit.Start(options: new HostOptions { offerWallCoins = 25 });
		GameHost.Wait(2f);
		int coins = PlayerProgress.GetNumCoins();
		GameHost.Run("tap MenuCoinButton");
		Assert.True(PackButton(4).interactable);

		string output = GameHost.Run("tap PurchaseButton 4");
		// While the wall is open no coins arrive yet and the music is paused.
		Assert.Equal(coins, PlayerProgress.GetNumCoins());
		Assert.Contains("[Tapjoy] showPlacement offerwall", output);
		Assert.False(MusicPlaying());
		output += GameHost.Wait(2f);

		Assert.Contains("[Tapjoy] placement closed offerwall", output);
		Assert.True(MusicPlaying());
		// When the wall closes, the 25 coins are added and spent on the wall's side, leaving its
		// balance at 0.
		Assert.Equal(coins + 25, PlayerProgress.GetNumCoins());
		Assert.Contains("[Tapjoy] spent 25, balance 0", output);
		// Asked for again, the offer wall comes back.
		Assert.True(PackButton(4).interactable);
	}

	// == More coins, more stars ===============================================

	[Fact]
	public void MoreCoinsVideoGivesCoins()
	{
		Begin(("videoAdRewardCoins", 9));
		int coins = PlayerProgress.GetNumCoins();
		// The popup is brought up directly, and Settle lets it finish appearing before the tap.
		Popup.comp.bringonPopup(Popup.popuplist.POPUP_MORE_COINS);
		GameHost.Settle();

		GameHost.Run("tap ButtonsGetMore 0");
		GameHost.StepUntil(() => GameHost.IsActive("WatchedVideoAdRewardCoins"), 120);

		Assert.Equal(coins + 9, PlayerProgress.GetNumCoins());
		// The reward lands and the popup closes by itself.
		Assert.False(Popup.comp.isPopupActive());
	}

	// == Sales and offers in the store ========================================

	static readonly (string, object)[] Sale = { ("SaleOn", 1), ("StarsExtra", 50), ("CoinsExtra", 50), ("SaleStartDate", 20000101), ("SaleEndDate", 20991231) };
	/// <summary>
	/// The sale above runs from 2000 to 2099, so the run's date falls inside it. The offer asks for
	/// 0 completed issues and coins below 1000, which a new save's starting coins meet.
	/// </summary>
	static readonly (string, object)[] CoinOffer = { ("SpecialOffer1Available", 1), ("SpecialOffer1CompletedIssues", 0), ("SpecialOffer1LowCoinsThreshold", 1000), ("SpecialOffer1Extra", 25) };

	[Theory]
	[InlineData("sale", "MenuStarButton", "20,80,200", "50,120", "SALE", "50%")]
	[InlineData("sale", "MenuCoinButton", "200,800,2000", "500,1200", "SALE", "50%")]
	[InlineData("offer", "MenuCoinButton", "200,650,1600", "500,1200", "OFFER", "25%")]
	public void DealShowsTheExtraAmountWithTheOldOneStruckThrough(string deal, string button, string amounts, string old, string mark, string percent)
	{
		Begin(deal == "sale" ? Sale : CoinOffer);
		if (deal == "offer")
		{
			// The coin offer pops up on its own at start and must be closed before the store can
			// be tapped.
			Assert.Equal(Popup.popuplist.POPUP_PROMOTE_OFFER1, Popup.comp.getCurrentPopupID());
			GameHost.Run("tap SaleXButton");
		}
		GameHost.Run("tap " + button);

		string[] a = amounts.Split(','), o = old.Split(',');
		// Shown amount is the base plus a percent of base plus extra: coin pack 1 gives 500 +
		// 600*50/100 = 800 in the sale and 500 + 600*25/100 = 650 in the offer. The first pack
		// stays at 200.
		for (int i = 0; i < 3; i++) Assert.Equal(a[i], Text("PurchaseButtonRightAmountText", i));
		Assert.Equal(o[0], Text("PurchaseButtonLeftAmountText", 1));
		// The struck-through amounts are the bare base amounts.
		Assert.Equal(o[1], Text("PurchaseButtonLeftAmountText", 2));
		Assert.True(GameHost.IsActive("PurchaseButtonStrikeThrough", 1));
		foreach (var (sun, pack) in new[] { ("Sunburst2", 1), ("Sunburst3", 2) })
		{
			Assert.StartsWith(mark, GameHost.Find(sun).GetComponentInChildren<Text>().text);
			Assert.Same(GameHost.Find("PurchaseButton", pack).transform, GameHost.Find(sun).transform.parent);
		}
		// During a deal the SALE or OFFER marks sit on packs 1 and 2, and the best-deal sunburst
		// is hidden.
		Assert.False(GameHost.IsActive("Sunburst"));
		Assert.StartsWith(percent, Text("SalesTextBar", -1));
	}

	// == The rules ============================================================

	[Theory]
	[InlineData(1, 20000101, 20991231, 15, 2, 240, 24)]   // (1200+400)*15/100, (120+40)*15/100
	[InlineData(1, 20000101, 20991231, 3, 0, 6, 0)]       // 200*3/100, 20*3/100 = 0.6 truncated
	[InlineData(0, 20000101, 20991231, 50, 1, 0, 0)]      // sale off
	[InlineData(1, 20990101, 20991231, 50, 1, 0, 0)]      // window not begun
	[InlineData(1, 20000101, 20010101, 50, 1, 0, 0)]      // window over
	public void SaleExtraIsAPercentOfThePackTruncated(int on, int start, int end, int percent, int pack, int coins, int stars)
	{
		// One percent sets both the coin and the star extra, and the window dates are written as
		// yyyymmdd numbers.
		Begin(("SaleOn", on), ("SaleStartDate", start), ("SaleEndDate", end), ("CoinsExtra", percent), ("StarsExtra", percent));

		// Pack numbers are zero-based: pack 2 is the 1200-coin pack with 400 extra. The division
		// truncates, so 20*3/100 gives 0.
		Assert.Equal(coins, Exchange.comp.CalculateSaleExtraCoins(pack));
		Assert.Equal(stars, Exchange.comp.CalculateSaleExtraStars(pack));
		// The sale counts as on only with SaleOn set and the date inside the window; in every
		// other row the extras are 0.
		Assert.Equal(coins > 0, PlayerProgress.AreWeDoingSale());
	}

	[Fact]
	public void PaidPurchaseDuringASaleAddsTheExtra()
	{
		Begin(Sale);
		int coins = PlayerProgress.GetNumCoins();
		Billing.Store.stubPaidForTests = true;
		GameHost.Run("tap MenuCoinButton");

		GameHost.Run("tap PurchaseButton 1");
		GameHost.Wait(2f);

		// Coin pack 1 adds its 600 plus the sale's 600*50/100 = 300. The panel shows 500 + 300 =
		// 800, and the purchase total counts all 900.
		Assert.Equal(coins + 600 + 300, PlayerProgress.GetNumCoins());
		Assert.Equal("800", Text("PurchasedItemAmountText", -1));
		Assert.Equal(900, PlayerProgress.TotalCoinsPurchased);
	}
}
