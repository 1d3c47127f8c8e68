// The Main scene, built when Boot loads it additively: the issue-select screen, the seven question screens,
// the fact box, the top bar, the two popup panels, and every manager the game reaches, wired as the scene
// file wires them (fields, buttons, touch areas, sliders, animator states and the events their clips call).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Build is the one entry point; the helpers below it each build one part of the screen and return
/// its root, so Build can store that root on Main or on a screen component.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// Each name becomes one half-second clip at the same index in the Sfx clip list, so reordering
	/// these names changes which index holds which sound.
	/// </summary>
	public static readonly string[] sfxNames = {
		"select", "notification", "CORRECT", "xbutton", "fanfare1_1", "fanfare4", "backbutton_2",
		"correct_2", "InCorrect1_2", "whoosh", "questprogress",
	};

	// Clip lengths (seconds). The ambient ones (rewards, cost badges) are not waited for after an input.
	const float ButtonAnim = 0.25f, MarkAnim = 0.5f, FactAnim = 0.5f, ScreenAnim = 0.25f, PopupAnim = 0.25f;
	/// <summary>
	/// HintAnim times the two anagram hint buttons, RewardAnim the reward box and both video-ad
	/// badges, and CostAnim each cost badge, whose state is named after the badge plus "On".
	/// </summary>
	const float RewardAnim = 2f, CostAnim = 1f, HintAnim = 0.5f;

	/// <summary>
	/// Build runs in this order: managers, audio, the ad and social managers, then Main with its
	/// camera, the screens, the top bar and the popups. It then hands over the collected text
	/// labels, registers the busy check, and calls Fill(main) last, after every Main field is set.
	/// </summary>
	public static void Build()
	{
		// Managers first: the buttons below call into their instances.
		var bp = Add<ButtonPresses>(Obj("ButtonPresses"));
		Add<IssueQuestion>(Obj("IssueQuestion"));
		var celeb = Add<Celeb>(Obj("Celeb"));
		Add<Exchange>(Obj("Exchange"));
		Add<Questions>(Obj("Questions"));
		Add<Achievements>(Obj("Achievements"));
		// The creator is kept so it can receive the popup labels once both panels exist.
		var tdc = Add<TextDataCreator>(Obj("TextDataCreator"));
		// Both PopupPanel calls append to this list. It is copied into an array only after both
		// have run, so a label added after that copy would not reach the creator.
		var labels = new List<TextDataCreator.TextLabel>();

		var music = Obj("Music");
		Add<AudioSource>(music);
		// The source and the Music component share one object. The list holds the select-issue
		// tune first and then the in-game tune, each built as a 60-second clip.
		Add<Music>(music).clips = ClipList("MusicClips", Clip("SelectIssueTune", 60f), Clip("InGameTune", 60f));

		var sfx = Obj("Sfx");
		Add<AudioSource>(sfx);
		var sfxClips = new AudioClip[sfxNames.Length];
		// Example: sfxNames[2] is "CORRECT", so sfxClips[2] is a 0.5-second clip named CORRECT.
		for (int i = 0; i < sfxNames.Length; i++) sfxClips[i] = Clip(sfxNames[i], 0.5f);
		Add<Sfx>(sfx).clips = ClipList("SfxClips", sfxClips);

		Add<LocalNotifications>(Obj("LocalNotifications"));
		Add<FacebookNugget>(Obj("FacebookNugget"));
		Add<TwitterNugget>(Obj("TwitterNugget"));
		Add<AddGoogleItems>(Obj("AddGoogleItems"));
		// These go through Manager rather than Add, so their serializable settings objects are
		// also enabled and their empty ids and keys filled. The objects above and below are added
		// plain.
		Manager<TJManager>("TJManager");
		Manager<CBManager>("CBManager");
		Manager<AMAManager>("AMAManager");
		Manager<IAPManager>("IAPManager");
		Manager<FAAManager>("FAAManager");
		Manager<VGLManager>("VGLManager");
		Manager<Common.UAdsManager>("UAdsManager");
		Manager<SocialGamingManager>("SocialGamingManager");
		Manager<VideoAdHelper>("VideoAdHelper");
		Add<RateThisApp>(Obj("RateThisApp"));
		var cba = Add<ChartboostAssistant>(Obj("ChartboostAssistant"));
		// Set writes the fields by name: it turns more-apps on and gives one interstitial location
		// and one video location.
		Set(cba, "moreApps", true);
		Set(cba, "interstitialLocations", new[] { "LevelComplete" });
		Set(cba, "videoLocations", new[] { "Video" });
		Add<SpriteLibrary>(Obj("SpriteLibrary"));
		Add<TextureLibrary>(Obj("TextureLibrary"));

		var cam = Obj("Main Camera");
		var main = Add<Main>(Obj("Main"));
		// Main only gets a reference to the camera; the Camera lives on its own "Main Camera"
		// object.
		main.referenceCamera = Add<Camera>(cam);

		// == The game's screen =================================================
		var ui = Obj("MainCanvas");

		main.MenuBar = Obj("MenuBar", ui);
		// The third argument false creates both side blocks inactive, as with the other objects
		// created hidden here.
		main.LeftBlock = Obj("LeftBlock", ui, false);
		main.RightBlock = Obj("RightBlock", ui, false);

		main.IssueSelect2 = IssueSelect(ui, bp);

		// The array has eight slots so that screens[n] is GameScreenN. Index 0 stays null, 1 to 6
		// are reflected question screens, and 7 is the anagram screen.
		var screens = new GameObject[8];
		for (int n = 1; n <= 6; n++) screens[n] = QuestionScreen(ui, n);
		screens[7] = AnagramScreen(ui, main, bp);
		main.GameScreen1 = screens[1];
		main.GameScreen2 = screens[2];
		main.GameScreen3 = screens[3];
		main.GameScreen4 = screens[4];
		main.GameScreen5 = screens[5];
		main.GameScreen6 = screens[6];
		main.GameScreen7 = screens[7];

		// The fact box comes on with a clip that opens the touch area; FactOff's clip takes the question off.
		var fact = Img(ui, "FactBox", "FactBox", false).gameObject;
		// The fact box gets its own Celeb, separate from the manager object, so the ends of its
		// two clips call methods on this instance.
		var factCeleb = Add<Celeb>(fact);
		OnEnableState(fact, "FactOn", FactAnim, factCeleb.endOfFactOnAnim);
		State(fact, "FactOff", FactAnim, factCeleb.endOfFactOffAnim);
		main.FactBox = fact;
		main.FactBoxText = Label(fact, "FactBoxText", "");

		var reward = Img(ui, "RewardStars", "RewardStars", false).gameObject;
		var rewardCeleb = Add<Celeb>(reward);
		main.RewardNumCoins = Label(reward, "RewardNumCoins", "");
		main.RewardNumStars = Label(reward, "RewardNumStars", "");
		// The reward box comes on with a two-second clip; Ambient takes its animator out, so input
		// is not held for it.
		Ambient(OnEnableState(reward, "RewardOn", RewardAnim, rewardCeleb.endOfRewardAnim));
		main.RewardStars = reward;
		// Both video-ad reward badges are built the same way as the reward box: hidden, with their
		// own Celeb and the same RewardOn clip.
		main.WatchedVideoAdRewardStars = RewardBadge(ui, "WatchedVideoAdRewardStars");
		main.WatchedVideoAdRewardCoins = RewardBadge(ui, "WatchedVideoAdRewardCoins");

		// Tap to continue: the full-screen touch area over the question while the fact shows.
		var touch = Obj("TouchBox", ui, false);
		// Only the end-of-touch handler is given, so a tap registers when the finger lifts. The
		// begin, move and abort slots stay null.
		Touch(touch, null, null, bp.screenTouched, null);
		main.TouchBox = touch;

		// The top bar (over the screens and the touch area).
		var gsc = Obj("GameScreenComponents", ui, false);
		var gscCeleb = Add<Celeb>(gsc);
		// Unlike the OnEnableState clips, this state is not tied to enabling; its clip calls
		// startGameScreenComponentsAnim on the bar's own Celeb.
		State(gsc, "BringOnGameScreenComponents", ScreenAnim, gscCeleb.startGameScreenComponentsAnim);
		main.GameScreenComponents = gsc;

		var starButton = Obj("MenuStarButton", gsc);
		Btn(starButton, bp.menuStarButtonPressed);
		main.MenuStarButton = starButton;
		main.numNuggetsText = Label(starButton, "numNuggetsText", "");
		// The stars text object and the nuggets text are the same label, so anything that hides
		// one also hides the other.
		main.numStarsTextObject = main.numNuggetsText.gameObject;
		main.plus1StarObject = Img(starButton, "plus1StarObject", "plus1Star").gameObject;
		main.plus1StarTimeObject = Label(starButton, "plus1StarTimeObject", "").gameObject;

		var coinButton = Obj("MenuCoinButton", gsc);
		Btn(coinButton, bp.menuCoinButtonPressed);
		main.numCoinsText = Label(coinButton, "numCoinsText", "");
		main.numCoinsTextObject = main.numCoinsText.gameObject;
		main.plus1CoinObject = Img(coinButton, "plus1CoinObject", "plus1Coin").gameObject;
		main.plus1CoinTimeObject = Label(coinButton, "plus1CoinTimeObject", "").gameObject;

		Btn(Obj("MenuSettingsButton", gsc), bp.menuSettingsButtonPressed);
		// A null label argument gives the back button no text, unlike the YES and NO buttons of
		// the unlock popup.
		main.MenuBarBackButton = Btn(gsc, "MenuBarBackButton", null, bp.BackButtonTopMenu).gameObject;

		// The final false creates the sale sunburst hidden. Its empty text label is filled in
		// elsewhere.
		var sunburst = Btn(gsc, "SaleSunburstTopMenu", null, bp.SunburstSaleButtonPressed, false).gameObject;
		Label(sunburst, "SaleSunburstTopMenuText", "");
		main.SaleSunburstTopMenu = sunburst;

		// Each cost badge's clip ends by calling its switch-off handler on the shared
		// ButtonPresses, so the badge turns itself off after about one second.
		main.StarCost = CostBadge(gsc, "StarCost", bp.switchOffStarCostObject);
		main.CoinCost = CostBadge(gsc, "CoinCost", bp.switchOffCoinCostObject);

		// == The popups, over everything =======================================
		var popupLayer = Obj("PopupCanvas");
		Add<HostLayer>(popupLayer).sortOrder = 5;
		var popup = Add<Popup>(Obj("Popup", popupLayer));
		var faded = Img(popupLayer, "PopupFadedBackground", "PopupFadedBackground", false).gameObject;
		// The faded background has its own layer with blocks set, while the popup canvas layer
		// only sets its order. Input stops at the backdrop only while that backdrop is active.
		var fadedLayer = Add<HostLayer>(faded);
		fadedLayer.sortOrder = 5;
		fadedLayer.blocks = true;
		popup.PopupFadedBackground = faded;
		popup.Popup1 = PopupPanel("Popup1", popupLayer, bp, popup, labels);
		popup.Popup2 = PopupPanel("Popup2", popupLayer, bp, popup, labels);

		// Both popups have added their labels by now: YES and the unlock text for each panel, four
		// in all.
		tdc.labels = labels.ToArray();

		// Issue select is still moving: the covers scroll to a slot, or input waits for the bring-on.
		GameHost.busyChecks.Add(() => main != null && main.IssueSelect2.activeInHierarchy
			&& (main.HoldActivityStatus != 0 || (SelectIssue2.comp != null && SelectIssue2.comp.ySpeed != 0f)));
		Fill(main);
	}

	// == Managers ==============================================================

	/// A manager object: its settings objects created, their ids and keys filled, nothing disabled.
	static T Manager<T>(string name) where T : Component
	{
		// Fill runs before the settings pass. A value it puts into a string id or key is therefore
		// not empty when Settings checks it, and is kept.
		var c = Add<T>(Obj(name));
		Fill(c);
		// Private fields are searched too, so a settings object held in a non-public field is
		// still found.
		foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
		{
			var v = f.GetValue(c);
			// Only reference-typed, non-array, non-Unity objects pass this check. They must also
			// be instances already, since null fields are skipped rather than created.
			if (v == null || v is UnityEngine.Object || v is string || f.FieldType.IsValueType || v is Array) continue;
			// The attribute is read from the declared field type, as with AMAManager.Settings,
			// which is marked [Serializable].
			if (!f.FieldType.IsDefined(typeof(SerializableAttribute), false)) continue;
			Settings(v, name);
		}
		return c;
	}

	static void Settings(object cfg, string owner)
	{
		// Only public fields of the settings object are visited; the manager pass above reaches
		// non-public ones as well.
		foreach (var f in cfg.GetType().GetFields())
		{
			string n = f.Name.ToLowerInvariant();
			// Any bool named disabled, in any letter case, is forced to false, so the manager
			// starts its real system instead of a dummy one.
			if (f.FieldType == typeof(bool) && n == "disabled") f.SetValue(cfg, false);
			if (f.FieldType == typeof(string) && string.IsNullOrEmpty((string)f.GetValue(cfg))
				&& (n.Contains("id") || n.Contains("key") || n.Contains("signature") || n.Contains("secret")))
				f.SetValue(cfg, owner.ToLowerInvariant() + "-" + f.Name + "-host");
		}
	}

	static void Ambient(Animator a)
	{
		// The animator leaves SceneKit's animators collection, so clips of one or two seconds
		// don't count among those waited for after input.
		animators.Remove(a);
	}

	static GameObject RewardBadge(GameObject ui, string name)
	{
		var go = Img(ui, name, name, false).gameObject;
		var c = Add<Celeb>(go);
		// The badge gets its own Celeb, so endOfRewardAnim runs on the badge that played, not on
		// the reward box.
		Ambient(OnEnableState(go, "RewardOn", RewardAnim, c.endOfRewardAnim));
		return go;
	}

	/// <summary>
	/// Cost badges have no Celeb; the clip's end calls the given action directly. Example:
	/// "StarCost" gets the state "StarCostOn" and ends with bp.switchOffStarCostObject.
	/// </summary>
	static GameObject CostBadge(GameObject parent, string name, Action end)
	{
		var go = Img(parent, name, name, false).gameObject;
		Label(go, name + "Text", "");
		Ambient(OnEnableState(go, name + "On", CostAnim, end));
		return go;
	}

	// == Issue select ==========================================================

	static GameObject IssueSelect(GameObject ui, ButtonPresses bp)
	{
		var isel = Obj("IssueSelect2", ui);
		var si = Add<SelectIssue2>(isel);
		// A second ButtonPresses lives on the issue-select object itself, because the clip events
		// call the component on the animated object, not the shared one.
		var events = Add<ButtonPresses>(isel);
		OnEnableState(isel, "BringOnIssueSelect2", 0.5f, events.endOfBringOnIssueSelect2Animation);
		State(isel, "TakeOffIssueSelect2", 0.5f, events.switchOffIssueSelect2Object);

		si.IssueLocked = Sprite("IssueLocked");
		si.PartLocked = Sprite("PartLocked");
		si.IssueCovers = new Sprite[50];
		// Index i holds sprite "Issue"+(i+1): IssueCovers[0] is Issue1 and IssueCovers[49] is
		// Issue50.
		for (int i = 0; i < 50; i++) si.IssueCovers[i] = Sprite("Issue" + (i + 1));

		si.IssueActive = new GameObject[8];
		si.issueWrapperImage = new Image[8];
		si.issueGlossImage = new Image[8];
		si.BonusSticker = new GameObject[8];
		// Eight cover slots, all named IssueActive. Each gets its gloss image, wrapper image and
		// bonus sticker, in that order.
		for (int i = 0; i < 8; i++)
		{
			var cover = Obj("IssueActive", isel);
			si.IssueActive[i] = cover;
			si.issueGlossImage[i] = Img(cover, "issueGlossImage", null);
			si.issueWrapperImage[i] = Img(cover, "issueWrapperImage", null);
			si.BonusSticker[i] = Img(cover, "BonusSticker", "BonusSticker").gameObject;
		}
		// Zero-based indices 3 and 4 are the fourth and fifth slots.
		si.Cover4Obj = si.IssueActive[3];
		si.Cover5Obj = si.IssueActive[4];

		si.Circles = new GameObject[3];
		si.topTextCircles = new Text[3];
		si.middleTextCircles = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			// Each circle gets a CanvasGroup; the three are told apart only by their index in the
			// arrays, not by name.
			var circle = Img(isel, "Circles", "Circle").gameObject;
			Add<CanvasGroup>(circle);
			si.Circles[i] = circle;
			si.topTextCircles[i] = Label(circle, "topTextCircles", "");
			si.middleTextCircles[i] = Label(circle, "middleTextCircles", "");
		}
		// The middle circle's press clip: the issue starts once it has played (ButtonPresses waits 0.8 s).
		State(si.Circles[1], "SelectIssue2Button", 0.85f);
		// Only the middle circle, index 1, carries the bottom text, the star and the press clip.
		si.bottomTextMiddleCircle = Label(si.Circles[1], "bottomTextMiddleCircle", "");
		si.middleCircleStar = Img(si.Circles[1], "middleCircleStar", "middleCircleStar").gameObject;

		// The touch area over the covers: a tap plays the middle issue, a swipe moves between issues.
		var area = Obj("IssueSelectTouch", isel);
		Touch(area, bp.SelectIssueBeginTouch, bp.SelectIssueTouchMoved, bp.SelectIssueEndTouch, bp.SelectIssueTouchAborted);
		return isel;
	}

	// == Question screens ======================================================

	/// A question screen of kind 1..6: its buttons (named ButtonN, pressing gameButtonNPressed, each with a
	/// SelectButton clip), their marks (OverlayWhiteN, CorrectN whose clip reports the right answer, IncorrectN)
	/// and texts, found by the fields of GameScreenN.
	static GameObject QuestionScreen(GameObject ui, int n)
	{
		// The screen type is looked up by name in Main's assembly. Example: n 3 gives GameScreen3,
		// added by Type rather than by generic.
		var type = typeof(Main).Assembly.GetType("GameScreen" + n);
		var gs = Obj("GameScreen" + n, ui, false);
		var comp = Add(gs, type);
		var screenCeleb = Add<Celeb>(gs);
		// Screen 6 has separate bring-on and take-off states with no end event; every other screen
		// ends its moveOff clip in endOfTakeOffAnim.
		if (n == 6)
		{
			State(gs, "BringOnGameScreen6", ScreenAnim);
			State(gs, "TakeOffGameScreen6", ScreenAnim);
		}
		else State(gs, "moveOff", ScreenAnim, screenCeleb.endOfTakeOffAnim);

		// set ignores a name with no public field. has lets each part be built only when the
		// screen type declares a field for it, so screens with fewer buttons get fewer objects.
		Action<string, object> set = (name, v) => { var f = comp.GetType().GetField(name); if (f != null) f.SetValue(comp, v); };
		Func<string, bool> has = name => comp.GetType().GetField(name) != null;

		if (has("QuestionBlock")) set("QuestionBlock", Img(gs, "QuestionBlock", "QuestionBlock"));
		if (has("TextWhite")) set("TextWhite", Label(gs, "TextWhite", ""));
		if (has("TextYellow")) set("TextYellow", Label(gs, "TextYellow", ""));
		if (has("CelebImage")) set("CelebImage", Btn(gs, "CelebImage", null, null));
		for (int k = 1; k <= 2; k++)
			if (has("CelebImage" + k)) set("CelebImage" + k, Btn(gs, "CelebImage" + k, null, null));

		for (int k = 1; k <= 9; k++)
		{
			// A screen that declares ButtonK must also have a public parameterless
			// gameButtonKPressed. Otherwise GetMethod returns null and CreateDelegate throws,
			// stopping the build.
			if (!has("Button" + k)) continue;
			var handler = comp.GetType().GetMethod("gameButton" + k + "Pressed");
			var go = Obj("Button" + k, gs);
			// A null sprite here still puts an Image on the button object itself, under its label
			// and marks.
			Img(go, null);
			if (has("Answer" + k)) set("Answer" + k, Label(go, "Answer" + k, ""));
			var b = Btn(go, (Action)Delegate.CreateDelegate(typeof(Action), comp, handler));
			State(go, "SelectButton", ButtonAnim);
			set("Button" + k, b);
			set("OverlayWhite" + k, Img(go, "OverlayWhite" + k, "OverlayWhite").gameObject);
			var correct = Img(go, "Correct" + k, "Correct").gameObject;
			var markCeleb = Add<Celeb>(correct);
			// The mark's clip plays each time the mark is enabled and, at its end, calls
			// correctAnswerGame1To5 on the mark's own Celeb.
			OnEnableState(correct, "CorrectMark", MarkAnim, markCeleb.correctAnswerGame1To5);
			set("Correct" + k, correct);
			set("Incorrect" + k, Img(go, "Incorrect" + k, "Incorrect").gameObject);
		}
		Fill(comp);
		return gs;
	}

	/// The anagram screen (kind 7): the picture, the answer slots, the letter buttons under Main.LetterButtons,
	/// the two hint buttons with their clips, the clue nuggets, and the right/wrong marks.
	static GameObject AnagramScreen(GameObject ui, Main main, ButtonPresses bp)
	{
		var gs = Obj("GameScreen7", ui, false);
		var comp = Add<GameScreen7>(gs);
		var screenCeleb = Add<Celeb>(gs);
		State(gs, "moveOff", ScreenAnim, screenCeleb.endOfTakeOffAnim);

		comp.CelebImage = Btn(gs, "CelebImage", null, null);

		var slots = Obj("AnswerSlots", gs);
		// Twenty-four answer slots. The copy into slot gives each lambda its own index; capturing
		// k directly would make every slot report 24 after the loop.
		comp.AnswerSlots = new Button[24];
		for (int k = 0; k < 24; k++)
		{
			int slot = k;
			var go = Obj("AnswerSlot", slots);
			Img(go, "AnswerSlot");
			Label(go, "AnswerSlotLetter", "");
			comp.AnswerSlots[k] = Btn(go, () => comp.answerSlotPressed(slot));
		}

		var letters = Obj("LetterButtons", gs);
		// Letter buttons are not stored on the screen component. Only their parent goes to Main,
		// and each press passes its copied index 0 to 23.
		for (int i = 0; i < 24; i++)
		{
			int num = i;
			var go = Obj("LetterButton", letters);
			Img(go, "LetterButton");
			Label(go, "LetterButtonLetter", "");
			Btn(go, () => comp.letterButtonPressed(num));
		}
		main.LetterButtons = letters;

		var letterHint = Obj("LetterHint", gs);
		Btn(letterHint, bp.letterHintPressed);
		State(letterHint, "QuickSelect", HintAnim);
		comp.LetterHint = letterHint;

		var nuggetHintObject = Obj("NuggetHintObject", gs);
		var nuggetHint = Obj("NuggetHint", nuggetHintObject);
		Btn(nuggetHint, bp.nuggetHintPressed);
		// Both hint buttons call the shared ButtonPresses and get half-second press clips; the
		// nugget hint sits under a holder that Main keeps separately.
		State(nuggetHint, "QuickSelectReverseY", HintAnim);
		comp.NuggetHint = nuggetHint;
		main.NuggetHintObject = nuggetHintObject;

		var nuggets = new GameObject[3];
		for (int k = 0; k < 3; k++)
		{
			// The three clue nuggets start hidden and are named Nugget1 to Nugget3, matching
			// Main's fields.
			nuggets[k] = Img(gs, "Nugget" + (k + 1), "Nugget", false).gameObject;
			Label(nuggets[k], "Nugget" + (k + 1) + "Text", "");
		}
		main.Nugget1 = nuggets[0];
		main.Nugget2 = nuggets[1];
		main.Nugget3 = nuggets[2];

		// The anagram screen has a single right mark and a single wrong mark, not one per button
		// as on screens 1 to 6.
		var correct = Img(gs, "Correct", "Correct", false).gameObject;
		var markCeleb = Add<Celeb>(correct);
		OnEnableState(correct, "CorrectMark", MarkAnim, markCeleb.correctAnswerGame1To5);
		comp.Correct = correct;
		comp.Incorrect = Img(gs, "Incorrect", "Incorrect", false).gameObject;
		Fill(comp);
		return gs;
	}

	// == Popup panels ==========================================================

	/// One of the two popup panels: every widget of PopupMisc in the layout the popups need (each message,
	/// store button, menu item and table row with its parts under it), the buttons calling ButtonPresses, the
	/// sliders calling Popup, and the panel's clips calling its own ButtonPresses at their end.
	static GameObject PopupPanel(string name, GameObject parent, ButtonPresses bp, Popup popup, List<TextDataCreator.TextLabel> labels)
	{
		var p = Obj(name, parent, false);
		var pm = Add<PopupMisc>(p);
		// The panel gets its own ButtonPresses for clip events. Both on-states call PopupOn, while
		// the off-states end in endPopup or endPopupLeft, depending on the side.
		var events = Add<ButtonPresses>(p);
		State(p, "PopupOn", PopupAnim, events.PopupOn);
		State(p, "PopupOff", PopupAnim, events.endPopup);
		State(p, "PopupOnLeft", PopupAnim, events.PopupOn);
		State(p, "PopupOffLeft", PopupAnim, events.endPopupLeft);

		// Each field gets its object, or the component of the field's type on it.
		Action<string, GameObject> assign = (field, go) =>
		{
			// Example: a Text field gets the Text component of the created object, while a
			// GameObject field gets the object itself.
			var t = Field(pm, field).FieldType;
			Set(pm, field, t == typeof(GameObject) ? (object)go : go.GetComponent(t));
		};
		Func<GameObject, string, GameObject> G = (under, field) => { var go = Obj(field, under); assign(field, go); return go; };
		Func<GameObject, string, GameObject> GText = (under, field) => { var go = Obj(field, under); Label(go, ""); assign(field, go); return go; };
		Func<GameObject, string, string, GameObject> GImg = (under, field, sprite) => { var go = Obj(field, under); Img(go, sprite); assign(field, go); return go; };
		Func<GameObject, string, Text> T = (under, field) => { var t = Label(under, field, ""); assign(field, t.gameObject); return t; };
		Func<GameObject, string, Action, GameObject> GBtn = (under, field, click) => { var go = Btn(under, field, null, click).gameObject; assign(field, go); return go; };
		// The array is stored on the popup first and filled afterwards. Because the field holds
		// the same array, the slots written later show through it.
		Func<string, int, GameObject[]> Arr = (field, n) => { var a = new GameObject[n]; Set(pm, field, a); return a; };

		// Backgrounds and the plain messages
		GImg(p, "background1", "background1");
		var bg2 = GImg(p, "background2", "background2");
		GText(bg2, "TopMessageBackground2");
		GText(bg2, "BottomMessageBackground2");
		var more = Arr("ButtonsGetMore", 3);
		// All three get-more buttons share one name; the first plays a video ad and the other two
		// go through YesButtonPressed.
		more[0] = Btn(bg2, "ButtonsGetMore", null, bp.GetMoreShowVideoAd).gameObject;
		GText(more[0], "GetMoreFreeCoinsAdText");
		GImg(more[0], "GetMoreFreeCoinsAdImage", null);
		more[1] = Btn(bg2, "ButtonsGetMore", null, bp.YesButtonPressed).gameObject;
		Label(more[1], "ButtonsGetMoreText", "STORE");
		more[2] = Btn(bg2, "ButtonsGetMore", null, bp.YesButtonPressed).gameObject;
		T(more[2], "Background2ButtonMess");

		GBtn(p, "backButton", bp.menuBackButtonPressed);
		GBtn(p, "XButton", bp.menuXButtonPressed);
		GBtn(p, "XButtonBackground2", bp.menuXButtonPressed);
		T(G(p, "TopMessage"), "textTop");
		T(G(p, "MiddleMessage"), "textMiddle");
		T(G(p, "BottomMessage"), "textBottom");

		// Sale and offer marks (moved under a store button, menu item or table row when shown)
		foreach (var s in new[] { "Sunburst", "Sunburst2", "Sunburst3" }) Label(GImg(p, s, "Sunburst"), s + "Text", "");

		// The completed-issue popup
		var done = G(p, "IssueCompleted");
		GText(done, "WhichIssueCompletedText");
		var cover = Obj("IssueCoverImage", done);
		pm.IssueCoverImage = Img(cover, null);
		GImg(cover, "IssueCoverImageBonusSticker", "BonusSticker");
		var effects = G(done, "RewardEffects");
		Img(effects, "RewardEffectsStar", "StarIcon");
		T(effects, "IssueCompletedRewardStars");
		Img(effects, "RewardEffectsCoin", "CoinIcon");
		T(effects, "IssueCompletedRewardCoins");
		var fb = GBtn(done, "FacebookButtonObject", bp.IssueCompleteFacebookButtonPressed);
		Label(fb, "FacebookButtonText", "Facebook");
		var fbReward = G(fb, "FacebookRewardObject");
		Img(fbReward, "FacebookRewardIcon", null);
		Label(fbReward, "FacebookRewardText", "");
		var tw = GBtn(done, "TwitterButtonObject", bp.IssueCompleteTwitterButtonPressed);
		Label(tw, "TwitterButtonText", "Twitter");
		var twReward = G(tw, "TwitterRewardObject");
		Img(twReward, "TwitterRewardIcon", null);
		Label(twReward, "TwitterRewardText", "");
		var yes = Btn(done, "YesButton", null, bp.YesButtonPressed).gameObject;
		// The key continueMess ties this YES label to its text entry; both panels add one of
		// these.
		labels.Add(new TextDataCreator.TextLabel { text = Label(yes, "YesButtonText", "YES"), key = "continueMess" });

		// Credits, notices, the Google Play buttons
		GText(p, "CreditsObject");
		var notices = G(p, "NoticesObject");
		T(notices, "NoticesTopMess");
		T(notices, "NoticesVersion");
		GBtn(p, "GamesCentre", bp.gameCentreButtonPress);
		GBtn(p, "GamesCentreAndroid", bp.gameCentreButtonPress);
		GBtn(p, "GamesCentreGoogle", bp.GameCentreGoogle);
		GBtn(p, "GamesCentreGoogleSign", bp.GameCentreGoogleSignIn);

		// The sale and offer popups: their texts, "take me" (to the store) and a close button
		var sale = G(p, "SaleObject");
		GText(sale, "SaleText1Object");
		GText(sale, "SaleText2Object");
		GText(sale, "SaleText3Object");
		Label(GImg(sale, "SaleSunburstObject", "Sunburst"), "SaleSunburstText", "");
		// The "take me" button goes through YesButtonPressed, like the other store routes in the
		// popup.
		var saleButton = Btn(sale, "SaleButton", null, bp.YesButtonPressed).gameObject;
		GText(saleButton, "SaleButtonTextObject");
		Btn(sale, "SaleXButton", null, bp.menuXButtonPressed);
		GText(p, "SaleTimeRemainingTextObject");

		// Audio: two sliders
		var audio = G(p, "AudioSlidersObject");
		var musicSlider = G(audio, "MusicVolumeObject");
		Label(musicSlider, "MusicVolumeText", "");
		// Each slider reports changes to the shared Popup, not to the panel's own component.
		Slide(musicSlider, popup.musicSliderChange);
		var sfxSlider = G(audio, "SFXVolumeObject");
		Label(sfxSlider, "SFXVolumeText", "");
		Slide(sfxSlider, popup.sfxSliderChange);

		// The stores: six buttons (0..2 packs, 4 the offer wall, 5 a video), each with its parts
		var store = G(p, "StoreObject");
		// Packs 0..3 have the pack parts; 4 (the offer wall) and 5 (the video) have their own.
		var pb = Arr("PurchaseButton", 6);
		// The pack arrays hold four entries. Buttons 4 and 5 skip out of the loop before touching
		// them, so no index goes out of range.
		var pbSprite = Arr("PurchaseButtonSprite", 4);
		var pbTitle = Arr("PurchaseButtonTitleText", 4);
		var pbRight = Arr("PurchaseButtonRightAmountText", 4);
		var pbLeft = Arr("PurchaseButtonLeftAmountText", 4);
		var pbStrike = Arr("PurchaseButtonStrikeThrough", 4);
		var pbCost = Arr("PurchaseButtonCost", 4);
		for (int i = 0; i < 6; i++)
		{
			// The copy gives each purchase lambda its own 0 to 5 index.
			int num = i;
			pb[i] = Obj("PurchaseButton", store);
			Img(pb[i], "PurchaseButton");
			Btn(pb[i], () => bp.purchaseButtonPressed(num));
			if (i == 4)
			{
				// The offer-wall button has fixed text and its own image instead of the pack
				// parts.
				GText(pb[i], "TapjoyText").GetComponent<Text>().text = "Free coins from offers";
				GImg(pb[i], "TapjoyImage", "Tapjoy");
				continue;
			}
			if (i == 5)
			{
				GText(pb[i], "FreeCoinsAdText");
				GImg(pb[i], "FreeCoinsAdImage", null);
				continue;
			}
			pbTitle[i] = Label(pb[i], "PurchaseButtonTitleText", "").gameObject;
			pbSprite[i] = Img(pb[i], "PurchaseButtonSprite", null).gameObject;
			pbRight[i] = Label(pb[i], "PurchaseButtonRightAmountText", "").gameObject;
			pbLeft[i] = Label(pb[i], "PurchaseButtonLeftAmountText", "").gameObject;
			pbStrike[i] = Img(pb[i], "PurchaseButtonStrikeThrough", "StrikeThrough").gameObject;
			pbCost[i] = Img(pb[i], "PurchaseButtonCost", "PriceTag").gameObject;
			Label(pbCost[i], "PurchaseButtonCostText", "");
		}
		var removeAds = G(p, "RemoveAdsTextBar");
		// The two-argument Label puts the text on the bar object itself rather than on a named
		// child.
		Label(removeAds, "Any purchase removes the ads");
		Label(GImg(p, "SalesTextBar", "SalesTextBar"), "SalesTextBarText", "");
		Label(GImg(p, "SalesClockBar", "SalesClockBar"), "SalesClockBarText", "");

		var bought = G(p, "PurchasedItem");
		GImg(bought, "PurchasedItemSprite", null);
		GText(bought, "PurchasedItemTitleText");
		GText(bought, "PurchasedItemAmountText");

		// The settings and store menus: six items
		var menu = G(p, "MenuObject");
		var item = Arr("MenuItemObject", 6);
		var itemText = Arr("MenuItemTextObject", 6);
		var itemSprite = Arr("MenuItemSpriteObject", 6);
		for (int i = 0; i < 6; i++)
		{
			int num = i;
			item[i] = Obj("MenuItemObject", menu);
			Img(item[i], "MenuItem");
			// This is the int overload of menuSettingsButtonPressed; the top bar's settings button
			// uses the parameterless one.
			Btn(item[i], () => bp.menuSettingsButtonPressed(num));
			itemText[i] = Label(item[i], "MenuItemTextObject", "").gameObject;
			itemSprite[i] = Img(item[i], "MenuItemSpriteObject", null).gameObject;
		}

		// The achievement and daily-reward tables: ten rows
		var table = G(p, "AchievementObject");
		// Ten table rows with title, text, percent badge and reward texts. The rows are not
		// buttons.
		var row = Arr("AchievementItemObject", 10);
		var rowTitle = Arr("AchievementTitleObject", 10);
		var rowText = Arr("AchievementTextObject", 10);
		var rowPercent = Arr("AchievementPercentObject", 10);
		var rowReward = Arr("RewardTextObject", 10);
		for (int i = 0; i < 10; i++)
		{
			row[i] = Obj("AchievementItemObject", table);
			rowTitle[i] = Label(row[i], "AchievementTitleObject", "").gameObject;
			rowText[i] = Label(row[i], "AchievementTextObject", "").gameObject;
			rowPercent[i] = Img(row[i], "AchievementPercentObject", "PercentBadge").gameObject;
			Label(rowPercent[i], "AchievementPercentText", "");
			rowReward[i] = Label(row[i], "RewardTextObject", "").gameObject;
		}
		GImg(table, "AchievementFlashingImageObject", null);

		// The unlock-issue popup: not enough stars; YES goes to the star store
		var unlock = G(p, "UnlockIssueObject");
		// The key notenoughstarsMess ties this text to the creator's table; the literal is only
		// the initial text.
		labels.Add(new TextDataCreator.TextLabel { text = Label(unlock, "UnlockIssueText", "Not enough stars to open this issue. Get more?"), key = "notenoughstarsMess" });
		// Here the third argument is the label text, so these buttons show YES and NO; NO closes
		// like the X buttons.
		Btn(unlock, "YesButton", "YES", bp.YesButtonPressed);
		Btn(unlock, "NoButton", "NO", bp.menuXButtonPressed);

		// Fill runs after every PopupMisc field and array has been assigned.
		Fill(pm);
		return p;
	}
}
