/*
 * Holds only references and has no methods, so every change to a popup happens in the code that
 * reads these fields. Single widgets are kept as GameObjects and switched on or off whole.
 * Repeated store buttons and table rows are kept as arrays, and their lengths come from the scene.
 * Texts and the cover image are held as components, and the sprites are assets that are swapped
 * into images. A field left unassigned in the scene stays empty, so any popup that uses it needs
 * that field set first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widgets of one popup panel (Popup1 or Popup2), set in the scene. Popup switches them on and
/// off and fills them for each popup it shows.
/// </summary>
public class PopupMisc : MonoBehaviour
{
	// Popup panels and their messages
	public GameObject background1;
	public GameObject background2;
	public GameObject backButton;
	public GameObject XButton;
	public GameObject XButtonBackground2;
	public GameObject TopMessage;
	public GameObject MiddleMessage;
	public GameObject BottomMessage;
	public GameObject IssueCompleted;
	public GameObject NoticesObject;
	public GameObject GamesCentre;
	public GameObject GamesCentreAndroid;
	public GameObject GamesCentreGoogle;
	public GameObject GamesCentreGoogleSign;
	public GameObject SaleObject;
	public GameObject SaleTimeRemainingTextObject;
	public GameObject AudioSlidersObject;
	public GameObject StoreObject;
	public GameObject RemoveAdsTextBar;
	public GameObject PurchasedItem;
	public GameObject MenuObject;
	public GameObject AchievementObject;
	public GameObject UnlockIssueObject;
	public GameObject RewardEffects;
	public GameObject FacebookButtonObject;
	public GameObject TwitterButtonObject;
	public GameObject IssueCoverImageBonusSticker;

	// Objects whose Text, Image or Slider Popup reads
	public GameObject Sunburst;
	public GameObject Sunburst2;
	public GameObject Sunburst3;
	public GameObject CreditsObject;
	public GameObject SalesTextBar;
	public GameObject SalesClockBar;
	public GameObject AchievementFlashingImageObject;
	public GameObject FreeCoinsAdText;
	public GameObject FreeCoinsAdImage;
	public GameObject TapjoyText;
	public GameObject TapjoyImage;
	public GameObject PurchasedItemSprite;
	public GameObject PurchasedItemTitleText;
	public GameObject PurchasedItemAmountText;
	public GameObject TopMessageBackground2;
	public GameObject BottomMessageBackground2;
	public GameObject GetMoreFreeCoinsAdText;
	public GameObject GetMoreFreeCoinsAdImage;
	public GameObject FacebookRewardObject;
	public GameObject TwitterRewardObject;
	public GameObject MusicVolumeObject;
	public GameObject SFXVolumeObject;
	public GameObject SaleText1Object;
	public GameObject SaleText2Object;
	public GameObject SaleText3Object;
	public GameObject SaleButtonTextObject;
	public GameObject SaleSunburstObject;

	// Store buttons (0..2 packs, 4 Tapjoy, 5 video ad), menu items and the achievement/reward table rows
	public GameObject[] PurchaseButton;
	public GameObject[] PurchaseButtonSprite;
	public GameObject[] PurchaseButtonTitleText;
	public GameObject[] PurchaseButtonRightAmountText;
	public GameObject[] PurchaseButtonLeftAmountText;
	public GameObject[] PurchaseButtonStrikeThrough;
	public GameObject[] PurchaseButtonCost;
	public GameObject[] ButtonsGetMore;
	/// <summary>
	/// The menu arrays and the achievement arrays are filled row by row by index, so each group of
	/// arrays needs as many entries as the rows shown.
	/// </summary>
	public GameObject[] MenuItemObject;
	public GameObject[] MenuItemTextObject;
	public GameObject[] MenuItemSpriteObject;
	public GameObject[] AchievementItemObject;
	public GameObject[] AchievementTitleObject;
	public GameObject[] AchievementTextObject;
	public GameObject[] AchievementPercentObject;
	public GameObject[] RewardTextObject;

	// Texts
	public Text textTop;
	public Text textMiddle;
	public Text textBottom;
	public Text Background2ButtonMess;
	public Text IssueCompletedRewardStars;
	public Text IssueCompletedRewardCoins;
	public Text WhichIssueCompletedText;
	public Text NoticesTopMess;
	public Text NoticesVersion;
	/// <summary>
	/// An Image component, so its sprite can be set directly.
	/// </summary>
	public Image IssueCoverImage;

	// Sprites swapped into the buttons and icons
	public Sprite Star_Store_Small;
	public Sprite Star_Store_Medium;
	public Sprite Star_Store_Large;
	public Sprite Star_Store_Free;
	public Sprite Coin_Store_Small;
	public Sprite Coin_Store_Medium;
	public Sprite Coin_Store_Large;
	public Sprite Coin_Store_Free;
	public Sprite StarIcon;
	public Sprite CoinIcon;
	public Sprite StarIconMenuBar;
	public Sprite CoinIconMenuBar;
	public Sprite Menu_Store;
	public Sprite Menu_Achievements;
	public Sprite Menu_DailyRewards;
	public Sprite Menu_Audio;
	public Sprite Menu_Credits;
	public Sprite Menu_MoreGames;
}
