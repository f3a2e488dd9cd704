/*
 * Builds every scene's objects in code instead of from a scene file. Start resets the host,
 * registers Build as the scene builder and PrintToasts as the after-frame hook, sets the platform
 * and a physics layer rule, then loads the lobby. Build always adds a main camera and then calls
 * the builder for the named scene. The small helpers create GameObjects under a parent and attach
 * components, and each scene builder wires those components to one another through their public
 * fields. SwordNames and SwordDegrees are parallel tables indexed by sword number; the sword data,
 * the sword list and the gacha result all read them.
 */
using System;
using EZObjectPools;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The host's part that a Unity scene file would hold: the game's four scenes built from its own
/// components, with their inspector values and wiring. Art and sounds are blank placeholders.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Build's switch matches exactly these four strings, so a name added here also needs a case
	/// there, or Build throws.
	/// </summary>
	public static readonly string[] Names = { "lobby", "InGame", "SelectMultiItem", "VerticalScroll" };

	static int collisionLayer, playerLayer;

	/// <summary>A fresh start: hands the builder to the engine and loads the lobby.</summary>
	public static void Start()
	{
		// Reset runs first; the lines after it set the host's scene list, the builder and the
		// per-frame toast printer.
		Host.Reset();
		Host.sceneNames = Names;
		Host.buildScene = Build;
		Host.afterFrame = Commands.PrintToasts;
		// Set before the lobby is built, so the lobby's two ActiveOn objects, which target Android
		// and IPhonePlayer, are compared against Android.
		Application.platform = RuntimePlatform.Android;
		collisionLayer = LayerMask.NameToLayer("Collision");
		playerLayer = LayerMask.NameToLayer("Player");
		// Objects on the Default layer and objects on the Player layer pass through each other in
		// 2D physics.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Default"), playerLayer);
		// The lobby is requested by a name that must be in Names, and the host is stepped twice
		// before Start returns and Program starts reading commands.
		Application.LoadLevel("lobby");
		Host.Step();
		Host.Step();
	}

	/// <summary>
	/// Called by the host with a scene name. The camera comes first for every scene, and an unknown
	/// name throws ArgumentException after the camera is already made.
	/// </summary>
	static void Build(string scene)
	{
		MainCamera();
		switch (scene)
		{
			case "lobby": Lobby(); break;
			case "InGame": InGame(); break;
			case "SelectMultiItem": Inventory(); break;
			case "VerticalScroll": Characters(); break;
			default: throw new ArgumentException("no scene " + scene);
		}
	}

	// ---- pieces ----

	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
	{
		// The object is parented and positioned before SetActive, so an object made inactive is
		// still fully placed and only starts hidden. Z is always 0.
		GameObject go = new GameObject(name);
		// Passing false keeps the values local, so x and y are offsets from the parent and not
		// world positions.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Each label is its own child object under parent, named as given; text defaults to empty.
	/// </summary>
	static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(Make(name, parent));
		label.text = text;
		return label;
	}

	static UISprite Sprite(Transform parent, string name, bool active = true)
	{
		return Add<UISprite>(Make(name, parent, active));
	}

	/// <summary>
	/// The caption is a child label always named "Caption", so a button's text is found one level
	/// below it.
	/// </summary>
	static UIButton Button(Transform parent, string name, string caption)
	{
		UIButton button = Add<UIButton>(Make(name, parent));
		Label(button.transform, "Caption", caption);
		return button;
	}

	/// <summary>
	/// Resources.Load returns null when no asset has this name, so the caller gets a null sprite
	/// instead of an exception.
	/// </summary>
	static Sprite Art(string name) { return Resources.Load<Sprite>(name); }

	/// <summary>
	/// The method is named by string, so it must match a method on target, such as DialogManager's
	/// "hide" and "show".
	/// </summary>
	static EventDelegate Call(MonoBehaviour target, string method) { return new EventDelegate(target, method); }

	/// <summary>
	/// Wraps one action in a new UnityEvent that has it as its only listener.
	/// </summary>
	static UnityEvent Event(UnityAction action)
	{
		UnityEvent e = new UnityEvent();
		e.AddListener(action);
		return e;
	}

	/// <summary>
	/// With the default playing = false the tween is added disabled and stays idle until something
	/// enables it. onFinished is appended only when one is given.
	/// </summary>
	static T Tween<T>(GameObject go, float duration, bool playing = false, EventDelegate onFinished = null) where T : UITweener
	{
		T tween = Add<T>(go);
		tween.duration = duration;
		tween.enabled = playing;
		if (onFinished != null) tween.onFinished.Add(onFinished);
		return tween;
	}

	/// <summary>Fades out after a while and hides, each time it is shown: toasts, sparks, numbers.</summary>
	static void FadeAndHide(GameObject go, float delay, float duration)
	{
		// DialogManager is the hider because its hide() deactivates the object, and the fade calls
		// it by name when it finishes. For a toast (delay 1.0, duration 0.5) the label stays for 1
		// s, fades to alpha 0 over 0.5 s, then is deactivated.
		DialogManager hider = Add<DialogManager>(go);
		TweenAlpha fade = Tween<TweenAlpha>(go, duration, true, Call(hider, "hide"));
		fade.delay = delay;
		fade.to = 0;
		Add<TweenReset>(go);
	}

	/// <summary>
	/// The pool gets its own child object under parent and takes template as its Template.
	/// </summary>
	static EZObjectPool Pool(Transform parent, string name, GameObject template)
	{
		EZObjectPool pool = Add<EZObjectPool>(Make(name, parent));
		pool.Template = template;
		return pool;
	}

	static void MainCamera()
	{
		// The camera has no parent and gets the "MainCamera" tag.
		GameObject go = Make("Main Camera", null, true, 0, 0);
		go.tag = "MainCamera";
		// Make put it at z 0. It is moved to z -10, in front of the z 0 plane where Make places
		// everything else, with an orthographic half-height of 12.
		go.transform.localPosition = new Vector3(0, 0, -10);
		Add<Camera>(go).orthographicSize = 12;
	}

	/// <summary>
	/// Twenty-eight names; the array position is the sword index used in prefs ("sword" + i), IAP
	/// ids and sprite names.
	/// </summary>
	static readonly string[] SwordNames = {
		"Default", "Nice Shot", "Blade", "Charles", "Bang", "Aporia", "Flower", "Hammer", "Rose", "Good",
		"Crosswalk", "Delicious", "Flame", "Aqua", "Light", "Dark", "Pinky", "Shuriken", "Ghost", "Wind",
		"Health", "Attack", "Izanami", "Sunwukong", "Sain", "YingYang", "Izanagi", "Hattori Hanzo" };
	/// <summary>
	/// Degrees in the same order as SwordNames, so both arrays must stay the same length.
	/// </summary>
	static readonly int[] SwordDegrees = {
		90, 90, 90, 90, 135, 135, 120, 135, 120, 100, 130, 130, 150, 150, 150, 150, 150, 150, 150, 150,
		150, 150, 160, 150, 160, 160, 200, 200 };

	/// <summary>
	/// The length grows 0.05 per index, rounded to two places: index 0 gives 1.00, index 10 gives
	/// 1.50, index 27 gives 2.35.
	/// </summary>
	static float Length(int i) { return (float)Math.Round(1.0 + i * 0.05, 2); }

	/// <summary>
	/// True for thirteen indices: 12 to 19, 22 to 25 and 27. Index 26 is not one.
	/// </summary>
	static bool IsSkillSword(int i) { return (i >= 12 && i <= 19) || (i >= 22 && i <= 25) || i == 27; }

	/// <summary>
	/// For each index, a skill sword gets the description "&lt;name&gt; skill" and skillInterval
	/// 0.6, and the others get "" and 0. Indices 22 and up cost 1000, index 20 adds 20 health and
	/// index 21 adds 20 attack. Index 22, "Izanami", gives length 2.10, degree 160 and price 1000.
	/// </summary>
	static void SwordData(GameObject go)
	{
		SwordItemInfo info = Add<SwordItemInfo>(go);
		info.swords = new SwordItemInfo.SwordInfo[SwordNames.Length];
		for (int i = 0; i < SwordNames.Length; i++)
		{
			info.swords[i] = new SwordItemInfo.SwordInfo {
				name = SwordNames[i], length = Length(i), degree = SwordDegrees[i],
				des = IsSkillSword(i) ? SwordNames[i] + " skill" : "", price = i >= 22 ? 1000 : 0,
				health = i == 20 ? 20 : 0, attack = i == 21 ? 20 : 0, skillInterval = IsSkillSword(i) ? 0.6f : 0 };
		}
	}

	/// <summary>Shows its messages on a pool of labels; kept across scenes.</summary>
	static void Toasts()
	{
		// The label template is inactive and is given to the pool as its Template, and every copy
		// fades and hides through FadeAndHide.
		GameObject go = Make("ToastMessenger");
		ToastMessenger messenger = Add<ToastMessenger>(go);
		GameObject template = Make("Toast", go.transform, false);
		Add<UILabel>(template);
		FadeAndHide(template, 1.0f, 0.5f);
		messenger.messagePool = Pool(go.transform, "MessagePool", template);
	}

	// ---- lobby ----

	static void Lobby()
	{
		Toasts();
		GameObject lobby = Make("Lobby");
		lobbyEventHandler handler = Add<lobbyEventHandler>(lobby);
		Add<Facebook>(lobby);
		Label(lobby.transform, "Title", "SLASH THE SHURIKEN");
		Button(lobby.transform, "PlayButton", "PLAY");
		Button(lobby.transform, "CharacterButton", "CHARACTER");
		Button(lobby.transform, "InventoryButton", "INVENTORY");

		// The coin manager gets a one-element label array holding the label built as its child.
		GameObject coins = Make("Coins", lobby.transform);
		Add<CoinManager>(coins).displayedLabels = new[] { Label(coins.transform, "CoinLabel") };

		GameObject achievements = Make("AchievementButton", lobby.transform);
		Add<ActiveOn>(achievements).target = RuntimePlatform.Android;
		Label(achievements.transform, "Caption", "ACHIEVEMENTS");
		GameObject gameCenter = Make("GameCenterButton", lobby.transform);
		Add<ActiveOn>(gameCenter).target = RuntimePlatform.IPhonePlayer;
		Label(gameCenter.transform, "Caption", "GAME CENTER");

		// The fade overlay starts inactive with a one-second alpha tween from 0 that is not
		// playing. It reaches the lobby handler only through the SceneAnimationManager.
		GameObject fade = Make("Fade", lobby.transform, false);
		Add<UISprite>(fade);
		TweenAlpha fadeOut = Tween<TweenAlpha>(fade, 1.0f);
		fadeOut.from = 0;
		handler.sceneAnim = Add<SceneAnimationManager>(Make("SceneAnimation", lobby.transform));
		handler.sceneAnim.fadeOut = fadeOut;

		// The handler and RateDialogEventHandler share one DialogManager, so both show and hide
		// the same inactive dialog object.
		GameObject rate = Make("RateDialog", lobby.transform, false);
		handler.rateDialog = Add<DialogManager>(rate);
		Add<RateDialogEventHandler>(rate).dialogManager = handler.rateDialog;
		Label(rate.transform, "Message", "Enjoying the game? Rate it!");

		GameObject quit = Make("QuitDialog", lobby.transform, false);
		DialogManager quitDialog = Add<DialogManager>(quit);
		Add<QuitDialogEventHandler>(quit).dialogManager = quitDialog;
		Label(quit.transform, "Message", "Quit the game?");
		// Pressing back calls show on the quit dialog's DialogManager, which activates the
		// QuitDialog object.
		Add<AndroidBackKeyHandler>(Make("BackKey", lobby.transform)).onPress = Call(quitDialog, "show");
	}

	// ---- inventory and shop ----

	static void Inventory()
	{
		// The sword data is built first. The sender gets the "UIEventSender" tag, and the same
		// sender is passed to every part built below.
		SwordData(Make("SwordItemInfo"));
		GameObject senderObject = Make("UIEventSender");
		senderObject.tag = "UIEventSender";
		EventSender sender = Add<EventSender>(senderObject);
		IapManager iap = Add<IapManager>(Make("IapManager"));
		iap.android = new IapManager.Product[28];
		// Product ids run from "item0" to "item27". Package later sets iapCode to "item" + index,
		// so packages 0, 1 and 2 use the first three ids.
		for (int i = 0; i < iap.android.Length; i++) iap.android[i] = new IapManager.Product { id = "item" + i };

		GameObject inventory = Make("Inventory");
		InventoryEventHandler handler = Add<InventoryEventHandler>(inventory);
		handler.scrollView = Add<UIScrollView>(Make("SwordList", inventory.transform));
		handler.loading = Make("Loading", inventory.transform, false);
		Label(handler.loading.transform, "Message", "Loading...");
		handler.tutorialWindow = Make("InventoryTutorialWindow", inventory.transform, false);
		Label(handler.tutorialWindow.transform, "Message", "Pick a sword, upgrade, and try the shop");
		handler.shopPopUp = Add<DialogManager>(Make("ShopPopUp", inventory.transform, false));
		Label(handler.shopPopUp.transform, "Message", "Stronger with a package?");
		handler.gachaPrice = 100;

		Add<RestoreVelvovan2>(Make("Restore", inventory.transform));
		ThreeLegendChecker threeLegends = Add<ThreeLegendChecker>(Make("ThreeLegendChecker", inventory.transform));
		FiveLegends(inventory.transform, sender);
		SwordList(handler.scrollView.transform, sender);
		Upgrades(inventory.transform, sender);
		handler.gacha = Gacha(inventory.transform, sender, threeLegends);
		handler.legend = LegendBundles(inventory.transform, sender);
		Packages(inventory.transform, sender);
	}

	/// <summary>
	/// Tagged "LegendChecker". Its five checks require prefs "sword22" to "sword26" to be at least
	/// 1.
	/// </summary>
	static void FiveLegends(Transform parent, EventSender sender)
	{
		GameObject go = Make("FiveLegendChecker", parent);
		go.tag = "LegendChecker";
		FiveLegendChecker checker = Add<FiveLegendChecker>(go);
		checker.uiEventSender = sender;
		checker.checks = new PrefsChecker.Check[5];
		for (int i = 0; i < 5; i++) checker.checks[i] = new PrefsChecker.Check { prefName = "sword" + (22 + i), minValue = 1 };
	}

	/// <summary>
	/// Index 25 gets a VelvovanSelector. Indices 22 to 24, 26 and 27 get a LegendSwordSelector and
	/// a BUY button. All lower indices get a SwordSelector.
	/// </summary>
	static void SwordList(Transform list, EventSender sender)
	{
		for (int i = 0; i < SwordNames.Length; i++)
		{
			GameObject item = Make("Sword" + i, list);
			CharacterSelector selector;
			GameObject buyButton = null;
			if (i == 25) selector = Add<VelvovanSelector>(item);
			else if (i >= 22)
			{
				selector = Add<LegendSwordSelector>(item);
				buyButton = Button(item.transform, "BuyButton", "BUY").gameObject;
			}
			else selector = Add<SwordSelector>(item);
			selector.index = i;
			selector.uiEventSender = sender;
			// Every item starts with a visible lock icon and hidden "Selected" balloon and select
			// light.
			GameObject lockIcon = Make("Lock", item.transform);
			Add<UISprite>(lockIcon).spriteName = "lock";
			GameObject balloon = Make("Selected", item.transform, false);
			Label(balloon.transform, "Caption", "SELECTED");
			GameObject light = Make("SelectLight", item.transform, false);
			SwordSpecBinder spec = Add<SwordSpecBinder>(item);
			spec.swordIndex = i;
			spec.swordName = Label(item.transform, "Name");
			spec.length = Label(item.transform, "Length");
			spec.degree = Label(item.transform, "Degree");
			spec.description = Label(item.transform, "Description");
			spec.price = Label(item.transform, "Price");
			// CharacterSelector itself declares only index, so the lock, balloon, light and
			// description are assigned per concrete type. Only legend swords get the buy button.
			if (selector is SwordSelector s)
			{
				s.lockIcon = new[] { lockIcon }; s.selectBalloon = balloon; s.selectLight = light; s.description = spec.description;
			}
			else if (selector is LegendSwordSelector l)
			{
				l.lockIcon = new[] { lockIcon }; l.selectBalloon = balloon; l.selectLight = light; l.description = spec.description;
				l.buyInappButton = buyButton;
			}
			else if (selector is VelvovanSelector v)
			{
				v.lockIcon = new[] { lockIcon }; v.selectBalloon = balloon; v.selectLight = light; v.description = spec.description;
			}
		}
	}

	static void Upgrades(Transform parent, EventSender sender)
	{
		// One checker watches both levels against a minimum of 10, and both upgraders hold it.
		// Each upgrader's prefName must match one of its checks.
		GameObject checkerObject = Make("LevelUpChecker", parent);
		LevelUpChecker checker = Add<LevelUpChecker>(checkerObject);
		checker.uiEventSender = sender;
		checker.checks = new[] {
			new PrefsChecker.Check { prefName = "healthLevel", minValue = 10 },
			new PrefsChecker.Check { prefName = "dragRangeLevel", minValue = 10 } };

		GameObject health = Make("HealthUpgrade", parent);
		HealthUIUpdater healthUI = Add<HealthUIUpdater>(health);
		healthUI.uiEventSender = sender;
		healthUI.valueLabel = Label(health.transform, "Value");
		healthUI.nextPriceLabel = Label(health.transform, "NextPrice");
		HealthUpgrader healthUpgrader = Add<HealthUpgrader>(health);
		healthUpgrader.uiEventSender = sender;
		healthUpgrader.prefName = "healthLevel";
		healthUpgrader.checker = checker;
		// The 0.3 s alpha tween is added idle, for the upgrader to play.
		healthUpgrader.anim = Tween<TweenAlpha>(health, 0.3f);

		GameObject range = Make("DragRangeUpgrade", parent);
		dragRangeUIUpdater rangeUI = Add<dragRangeUIUpdater>(range);
		rangeUI.uiEventSender = sender;
		rangeUI.valueLabel = Label(range.transform, "Value");
		rangeUI.nextPriceLabel = Label(range.transform, "NextPrice");
		DragRangeUpgrader rangeUpgrader = Add<DragRangeUpgrader>(range);
		rangeUpgrader.uiEventSender = sender;
		rangeUpgrader.prefName = "dragRangeLevel";
		rangeUpgrader.checker = checker;
		rangeUpgrader.anim = Tween<TweenAlpha>(range, 0.3f);
	}

	static GameObject Gacha(Transform parent, EventSender sender, ThreeLegendChecker threeLegends)
	{
		// The popup starts inactive. The price strings and colors are three tiers in matching
		// positions, and result.color at the result object repeats the same colors.
		GameObject popUp = Make("GachaPopUp", parent, false);
		GachaEventHandler events = Add<GachaEventHandler>(popUp);
		events.gachaSoundName = "gacha";
		SwordGacha gacha = Add<SwordGacha>(popUp);
		gacha.eventHandler = events;
		gacha.price = new[] { "100", "300", "500" };
		gacha.color = new[] { Color.white, new Color(0.35f, 0.5f, 1f), new Color(0.7f, 0.15f, 1f) };
		gacha.lightning = Sprite(popUp.transform, "Lightning");
		gacha.sword = Button(popUp.transform, "GachaSword", "DRAW");
		gacha.labelBG = Sprite(popUp.transform, "PriceBG");
		gacha.priceLabel = Label(popUp.transform, "Price");

		GameObject anim = Make("GachaResult", popUp.transform, false);
		events.gachaAnim = anim;
		// The result object is inactive. Its two-second alpha tween is enabled from the start and,
		// when finished, calls endGachaAnim on the popup's GachaEventHandler.
		Tween<TweenAlpha>(anim, 2.0f, true, Call(events, "endGachaAnim"));
		Add<TweenReset>(anim);
		GachaResult result = Add<GachaResult>(anim);
		events.gachaResult = result;
		result.evnetHandler = events;
		result.legendUnlockChecker = threeLegends;
		result.eventSender = sender;
		result.color = new[] { Color.white, new Color(0.35f, 0.5f, 1f), new Color(0.7f, 0.15f, 1f) };
		result.sprite = Sprite(anim.transform, "Sword");
		result.swordName = Label(anim.transform, "Name");
		result.degree = Label(anim.transform, "Degree");
		result.length = Label(anim.transform, "Length");
		result.sword = new GachaResult.SwordInfo[SwordNames.Length];
		for (int i = 0; i < SwordNames.Length; i++)
			result.sword[i] = new GachaResult.SwordInfo { spriteName = i + "_inven", name = SwordNames[i], degree = SwordDegrees[i] + "˚", length = Length(i).ToString("N2") + "M" };
		return popUp;
	}

	static GameObject LegendBundles(Transform parent, EventSender sender)
	{
		GameObject panel = Make("LegendPanel", parent);
		GameObject loading = Make("PurchaseLoading", panel.transform, false);
		Label(loading.transform, "Message", "Loading...");
		LegendPackageManager manager = Add<LegendPackageManager>(panel);
		manager.desLabel = Label(panel.transform, "Description", "Legend bundles: two legend swords each").gameObject;
		manager.countDownLabel = Make("CountDown", panel.transform);
		manager.countDownSprite = Sprite(panel.transform, "Clock").gameObject;
		manager.button = new GameObject[3];
		manager.sword1 = new UISprite[3]; manager.bg1 = new UISprite[3]; manager.sword2 = new UISprite[3]; manager.bg2 = new UISprite[3];
		// Each of the three bundle buttons has two items with add = 1 and no prefName set, and
		// shares one loading overlay and the sender. Their sprites go into the four parallel
		// arrays at the button's index.
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Make("Bundle" + i, panel.transform);
			InAppPackagePurchaserWithEvent purchaser = Add<InAppPackagePurchaserWithEvent>(button);
			purchaser.loading = loading;
			purchaser.updateUISender = sender;
			purchaser.package = new[] { new InAppPackageConsumablePurchaser.InAppItem { add = 1 }, new InAppPackageConsumablePurchaser.InAppItem { add = 1 } };
			manager.button[i] = button;
			manager.bg1[i] = Sprite(button.transform, "Background1");
			manager.sword1[i] = Sprite(button.transform, "Sword1");
			manager.bg2[i] = Sprite(button.transform, "Background2");
			manager.sword2[i] = Sprite(button.transform, "Sword2");
			Label(button.transform, "Caption", "LEGEND BUNDLE");
		}
		TimeCountDown countDown = Add<TimeCountDown>(manager.countDownLabel);
		countDown.display = Add<UILabel>(manager.countDownLabel);
		// 3 * 3600 is 10800 seconds. At zero the countdown calls refresh on the package manager by
		// name.
		countDown.timeSec = 3 * 3600;
		countDown.onMeetZero = Call(manager, "refresh");
		// The ticker sits on the same object, starts itself, and calls displayTime once a second.
		TimeTicker ticker = Add<TimeTicker>(manager.countDownLabel);
		ticker.TickInterval = 1.0f;
		ticker.startOnAwake = true;
		ticker.onTick = new[] { Event(countDown.displayTime) };
		return panel;
	}

	static void Packages(Transform parent, EventSender sender)
	{
		// All three packages share this one loading overlay.
		GameObject loading = Make("PackageLoading", parent, false);
		Label(loading.transform, "Message", "Loading...");
		Package<InAppPackageConsumablePurchaserWithEvent>(parent, "StarterPackage", 0, loading, sender,
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "sword13", add = 1 },
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "sword16", add = 1 },
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "sword19", add = 1 });
		Package<InAppPackageConsumablePurchaserWithEvent>(parent, "NoAdsPackage", 1, loading, sender,
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "noAds", add = 1 },
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "doubleCoin", add = 1 });
		// The level-up package adds 5 to both "attackLevel" and "healthLevel", and it alone gets a
		// "SOLD OUT" label.
		LevelUpInAppPackage levelUp = Package<LevelUpInAppPackage>(parent, "LevelUpPackage", 2, loading, sender,
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "attackLevel", add = 5 },
			new InAppPackageConsumablePurchaser.InAppItem { prefName = "healthLevel", add = 5 });
		levelUp.soldOut = Label(levelUp.transform, "SoldOut", "SOLD OUT").gameObject;
	}

	static T Package<T>(Transform parent, string name, int index, GameObject loading, EventSender sender, params InAppPackageConsumablePurchaser.InAppItem[] items) where T : InAppPackageConsumablePurchaserWithEvent
	{
		// The constraint lets LevelUpInAppPackage be built here too. index sets both the package
		// slot and its "item" + index IAP code.
		T package = Add<T>(Make(name, parent));
		package.index = index;
		package.iapCode = "item" + index;
		package.loading = loading;
		package.updateUISender = sender;
		package.package = items;
		Label(package.transform, "Caption", name);
		return package;
	}

	// ---- characters ----

	static readonly string[] CharacterNames = { "Samurai", "Ninja", "Ronin", "Shogun", "Oni" };
	/// <summary>
	/// Parallel to CharacterNames, so entry i types character i. Only the fifth is LEGEND.
	/// </summary>
	static readonly CharacterType[] CharacterTypes = { CharacterType.NORMAL, CharacterType.NORMAL, CharacterType.UNIQUE, CharacterType.UNIQUE, CharacterType.LEGEND };

	/// <summary>The characters' data, which the character screen and the stage both read.</summary>
	static void CharacterInfo()
	{
		// Sprites load by name from "character0" to "character4", and a missing asset leaves the
		// sprite null.
		CharacterData data = Add<CharacterData>(Make("CharacterData"));
		data.infos = new Character[CharacterNames.Length];
		for (int i = 0; i < CharacterNames.Length; i++)
			data.infos[i] = new Character { characterName = CharacterNames[i], sprite = Art("character" + i), type = CharacterTypes[i] };
	}

	static void Characters()
	{
		// The shared character data is built before the screen that reads it.
		CharacterInfo();
		GameObject screen = Make("CharacterScreen");
		ScrollViewManager manager = Add<ScrollViewManager>(screen);
		manager.chracterName = Label(screen.transform, "CharacterName");
		manager.chracterType = Label(screen.transform, "CharacterType");
		manager.selectButton = Button(screen.transform, "SelectButton", "SELECT");
		GameObject loading = Make("Loading", screen.transform, false);
		Label(loading.transform, "Message", "Loading...");
		CharacterChangeEventHandler handler = Add<CharacterChangeEventHandler>(screen);
		handler.scrollViewManager = manager;
		handler.loading = Add<Loading>(loading);

		GameObject scroll = Make("CharacterScroll", screen.transform);
		Add<UIScrollView>(scroll);
		manager.uiCenterOnChild = Add<UICenterOnChild>(scroll);
		manager.characterSprites = new UISprite[CharacterNames.Length];
		for (int i = 0; i < CharacterNames.Length; i++)
		{
			// Items stack 300 apart downward, so character 3 sits at y -900. Each item centers the
			// scroll view on itself when clicked.
			GameObject item = Make("Character" + i, scroll.transform, true, 0, -300 * i);
			Add<UICenterOnClick>(item);
			manager.characterSprites[i] = Sprite(item.transform, "Sprite");
			manager.characterSprites[i].spriteName = "character" + i;
			// Each sprite gets an idle one-second position tween toward (0, 10, 0).
			Tween<TweenPosition>(manager.characterSprites[i].gameObject, 1.0f).to = new Vector3(0, 10, 0);
		}
	}
}
