/*
 * Builds the menu level's object tree and fills in the references and values its scripts read.
 * Build first makes the manager objects (sound, fade, adverts, purchases, scores and others), then
 * UI Root with the navigation bar, five menus that start inactive, one shared item carousel, and
 * the options, free-coins and points dialogs. BuildPull, BuildShop and BuildService fill in their
 * menus, each sharing the carousel and attaching category data made by small helpers such as Race,
 * Item and Fluid. Prefabs.Build has to run first, since the carousel and the shop read fields of
 * Prefabs; Session builds the prefabs before it loads level 0.
 */
using UnityEngine;
using Reign.Tools;
using static Make;

/// <summary>Level 0, the menu, with the scripts and the inspector values that they read.</summary>
static class MenuLevel
{
	public static void Build()
	{
		GameObject sound = Obj("Sound Manager");
		// Three AudioSources share this object, one each for music, effects and the truck engine,
		// and each goes to its own field.
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.musicSource = sound.AddComponent<AudioSource>();
		soundManager.musicSource.clip = new AudioClip("Menu Music");
		soundManager.musicSource.loop = true;
		soundManager.soundEffectSource = sound.AddComponent<AudioSource>();
		soundManager.truckEngineSource = sound.AddComponent<AudioSource>();
		// Order matters: SoundEffectType.EngineRunning is 6, which is "Engine Running", the
		// seventh clip, while other callers pass 0 to 5 directly, so inserting a clip here would
		// shift what those numbers play.
		soundManager.soundEffectClips = Clips("Purchase", "Tick", "Install", "Turbo", "Finish", "Win", "Engine Running");
		soundManager.truckEngineClips = Clips("Engine Low", "Engine High");
		Obj("Fade Manager").AddComponent<FadeManager>().loadingFont = new Font();
		Obj("Adverts Manager").AddComponent<AdvertsManager>();
		Obj("Purchase Manager").AddComponent<PurchaseManager>();
		Obj("Score Central").AddComponent<ScoreCentral>();
		Obj("Review Manager").AddComponent<ReviewManager>();
		Obj("Tapjoy Central").AddComponent<TapjoyCentral>();
		Obj("Plugins Central").AddComponent<PluginsCentral>();
		Obj("Analytics Manager").AddComponent<AnalyticsManager>();

		// The navigation bar is created active and stays outside the five menus, so its labels and
		// tabs exist whichever menu is on.
		GameObject ui = Obj("UI Root");
		NavigationManager navigation = Obj("Navigation Manager", ui).AddComponent<NavigationManager>();
		GameObject bar = Obj("Navigation Bar", ui);
		Label("Balance", bar).gameObject.AddComponent<ShopMenuBalanceLabel>();
		Label("Truck Name", bar).gameObject.AddComponent<ShopMenuTruckLabel>();
		navigation.menuButtonGrid = Add<UIGrid>("Menu Tabs", bar);
		GameObject tabs = navigation.menuButtonGrid.gameObject;
		// The Back tab gets no NavigationMenuItem entry below; only its buttonType marks it.
		Nav("Back Button", tabs, NavigationMenuType.Back);

		// The menus start inactive, and GameObject.Find reaches only active objects, so a typed
		// tap on a menu's button fails with "No active object named" until that menu is shown.
		GameObject main = Obj("Main Menu", ui, false);
		GameObject pull = Obj("Pull Menu", ui, false);
		GameObject shop = Obj("Shop Menu", ui, false);
		GameObject service = Obj("Service Menu", ui, false);
		GameObject leaderboards = Obj("Leaderboards Menu", ui, false);
		// One entry per menu type; Main has a null tab sprite because no tab opens it, and each
		// other entry links its menu to the sprite of the tab that Nav creates inline, so the tabs
		// follow Back in the order Race, Shop, Service, Leaderboards.
		navigation.menuItems = new[] {
			Menu(NavigationMenuType.Main, main, null),
			Menu(NavigationMenuType.Pull, pull, Nav("Race Tab", tabs, NavigationMenuType.Pull)),
			Menu(NavigationMenuType.Shop, shop, Nav("Shop Tab", tabs, NavigationMenuType.Shop)),
			Menu(NavigationMenuType.Service, service, Nav("Service Tab", tabs, NavigationMenuType.Service)),
			Menu(NavigationMenuType.Leaderboards, leaderboards, Nav("Leaderboards Tab", tabs, NavigationMenuType.Leaderboards)),
		};
		// The main menu's buttons use the same NavigationButton types as the tabs, so either route
		// asks for the same menu.
		Nav("Race Button", main, NavigationMenuType.Pull);
		Nav("Shop Button", main, NavigationMenuType.Shop);
		Nav("Service Button", main, NavigationMenuType.Service);
		Nav("Leaderboards Button", main, NavigationMenuType.Leaderboards);

		// The carousel sits directly under UI Root rather than inside a menu, so it stays active
		// while menus switch; the pull, shop and service menus and their action buttons all get
		// this one instance.
		ItemCarousel carousel = Obj("Item Carousel", ui).AddComponent<ItemCarousel>();
		carousel.itemGrid = Add<UIGrid>("Item Grid", carousel.gameObject);
		carousel.itemPreviewPrefab = Prefabs.itemPreview;
		// Only the right arrow sets moveRight; the left arrow leaves it unset.
		Button<ItemCarouselNavigationButton>("Left Arrow", ui).carousel = carousel;
		ItemCarouselNavigationButton right = Button<ItemCarouselNavigationButton>("Right Arrow", ui);
		right.carousel = carousel;
		right.moveRight = true;

		BuildPull(pull, carousel);
		BuildShop(shop, carousel);
		BuildService(service, carousel);
		Button<LeaderboardButton>("Leaderboard Button", leaderboards);
		Button<AchievementsButton>("Achievements Button", leaderboards);

		GameObject options = Obj("Options Menu", ui, false);
		// Open and close are separate scripts that share the options object; the close button also
		// holds the navigation bar and the main menu.
		Button<OptionsMenuOpenButton>("Options Button", main).optionsMenuObject = options;
		OptionsMenuCloseButton closeOptions = Button<OptionsMenuCloseButton>("Close Options Button", options);
		closeOptions.optionsMenuObject = options;
		closeOptions.navigationBarObject = bar;
		closeOptions.mainMenuObject = main;
		OptionsMenuToggleMusic music = Button<OptionsMenuToggleMusic>("Music Toggle", options);
		// Each tick texture is a child of its toggle, and the toggle script holds it.
		music.tickBoxTexture = Add<UITexture>("Music Tick", music.gameObject);
		OptionsMenuToggleSoundFx soundFx = Button<OptionsMenuToggleSoundFx>("Sound FX Toggle", options);
		soundFx.tickBoxTexture = Add<UITexture>("Sound FX Tick", soundFx.gameObject);
		Button<OptionsMenuRestorePurchasesButton>("Restore Purchases Button", options);

		GameObject coins = Obj("Free Coins Menu", ui, false);
		// Mirrors the options menu: separate open and close scripts, with the close button holding
		// the bar and the main menu.
		Button<FreeCoinsMenuOpenButton>("Free Coins Button", main).coinsMenuObject = coins;
		FreeCoinsMenuCloseButton closeCoins = Button<FreeCoinsMenuCloseButton>("Close Free Coins Button", coins);
		closeCoins.coinsMenuObject = coins;
		closeCoins.navigationBarObject = bar;
		closeCoins.mainMenuObject = main;
		AdvertsManagerWatchVideoButton video = Button<AdvertsManagerWatchVideoButton>("Watch Video Button", coins);
		video.videoButtonLabel = Label("Video Label", video.gameObject);
		Button<TapjoyOfferWallButton>("Offer Wall Button", coins);

		// The points dialog is created active, unlike the menus, and holds the main menu and the
		// bar as the close buttons do.
		PointsDialog points = Obj("Points Dialog", ui).AddComponent<PointsDialog>();
		points.mainMenuObject = main;
		points.navigationBarObject = bar;
		Label("Points Message", points.gameObject, "FREE POINTS TO GET YOU RACING");
		Button<PointsDialogCloseButton>("Close Points Button", points.gameObject);

		InputMapper mapper = Obj("Input Mapper", ui).AddComponent<InputMapper>();
		// InputMapper writes to a Unity UI Text, not an NGUI label; Session.Show lists both kinds.
		mapper.InputText = mapper.gameObject.AddComponent<UnityEngine.UI.Text>();
	}

	/// <summary>
	/// Makes a NavigationButton of the given type and returns its sprite, which Menu stores as
	/// menuButtonSprite; callers that ignore the result still get the button in the hierarchy.
	/// </summary>
	static UISprite Nav(string name, GameObject parent, NavigationMenuType type)
	{
		NavigationButton button = Button<NavigationButton>(name, parent);
		button.buttonType = type;
		return button.GetComponent<UISprite>();
	}

	static NavigationMenuItem Menu(NavigationMenuType type, GameObject menu, UISprite tab)
	{
		return new NavigationMenuItem { menuType = type, menuObject = menu, menuButtonSprite = tab };
	}

	static void BuildPull(GameObject pull, ItemCarousel carousel)
	{
		// The PullMenu goes on the inactive Pull Menu object, and every panel it references is a
		// child of that object.
		PullMenu menu = pull.AddComponent<PullMenu>();
		menu.pullItemsAtlas = new UIAtlas { name = "Pull Atlas" };
		menu.itemCarousel = carousel;
		menu.infoPanelObject = Obj("Race Info", pull);
		menu.raceNameLabel = Label("Race Name", menu.infoPanelObject);
		menu.raceEntryLabel = Label("Race Entry", menu.infoPanelObject);
		menu.racePayoutLabel = Label("Race Payout", menu.infoPanelObject);
		menu.selectionPanelObject = Obj("Race Selection", pull);
		menu.raceLockedObject = Sprite("Padlock", menu.selectionPanelObject, "Padlock").gameObject;
		menu.raceLockedLabel = Label("Locked Label", menu.selectionPanelObject);
		menu.trophyObject = Sprite("Trophy", menu.selectionPanelObject, "Trophy").gameObject;
		menu.buttonsObject = Obj("Race Buttons", pull);
		// Quick Race is the only category button marked isDefault.
		PullButton("Quick Race Button", menu.buttonsObject, PullMenuCategoryType.QuickRace).isDefault = true;
		PullButton("Rookie Button", menu.buttonsObject, PullMenuCategoryType.Rookie);
		PullButton("Novice Button", menu.buttonsObject, PullMenuCategoryType.Novice);
		// The action button shares the carousel, while its label is stored on the menu, not on the
		// button.
		PullMenuActionButton action = Button<PullMenuActionButton>("Action Button", menu.buttonsObject);
		action.carousel = carousel;
		menu.raceActionButtonLabel = Label("Action Label", action.gameObject);
		menu.buyTruckPopupObject = Obj("Buy Truck Popup", pull);
		Label("Buy Truck Message", menu.buyTruckPopupObject, "BUY A TRUCK IN THE SHOP TO RACE");

		// 300 HP drives at about 10 m/s for each 1000 rpm.
		menu.hpCurve = AnimationCurve.Linear(0f, 0f, 600f, 20f);
		// Nitrous uses the same line as HP, 0 at 0 and 20 at 600, so an input of 300 reads 10 on
		// either curve.
		menu.nitrousCurve = AnimationCurve.Linear(0f, 0f, 600f, 20f);
		// Race arguments are name, entry cost, payout, time target, opponent HP and scoreboard;
		// both Quick Races have opponent HP 0, and the Novice races use the AmateurBigSpeed and
		// ClubBigSpeed scoreboards.
		menu.pullCategories = new[] {
			Races("Quick Race", PullMenuCategoryType.QuickRace,
				Race("Hurricane", "10", "30", 30f, 0f, ScoreCentralScoreboard.QuickRaceHurricane),
				Race("Thunder", "10", "30", 30f, 0f, ScoreCentralScoreboard.QuickRaceThunder)),
			Races("Rookie", PullMenuCategoryType.Rookie,
				Race("Fast Truck", "20", "60", 30f, 150f, ScoreCentralScoreboard.RookieFastTruck),
				Race("Smokey Truck", "30", "80", 30f, 200f, ScoreCentralScoreboard.RookieSmokeyTruck)),
			Races("Novice", PullMenuCategoryType.Novice,
				Race("Big Speed", "50", "150", 25f, 280f, ScoreCentralScoreboard.AmateurBigSpeed),
				Race("Club Speed", "60", "200", 25f, 320f, ScoreCentralScoreboard.ClubBigSpeed)),
		};
	}

	/// <summary>
	/// Returns the button so that BuildPull can set isDefault on the Quick Race button.
	/// </summary>
	static PullMenuCategoryButton PullButton(string name, GameObject parent, PullMenuCategoryType category)
	{
		PullMenuCategoryButton button = Button<PullMenuCategoryButton>(name, parent);
		button.category = category;
		return button;
	}

	static PullMenuCategory Races(string name, PullMenuCategoryType type, params PullMenuItem[] items)
	{
		return new PullMenuCategory { name = name, categoryType = type, items = items };
	}

	/// <summary>
	/// Entry and payout stay strings, and spriteName is set to the race name.
	/// </summary>
	static PullMenuItem Race(string name, string entry, string payout, float timeTarget, float opponentHp, ScoreCentralScoreboard scoreboard)
	{
		return new PullMenuItem { name = name, raceEntry = entry, racePayout = payout, raceTimeTarget = timeTarget, spriteName = name, totalOpponentHp = opponentHp, scoreboard = scoreboard };
	}

	static void BuildShop(GameObject shop, ItemCarousel carousel)
	{
		ShopMenu menu = shop.AddComponent<ShopMenu>();
		menu.shopItemsAtlas = new UIAtlas { name = "Shop Atlas" };
		menu.itemCarousel = carousel;

		GameObject buttons = Obj("Shop Buttons", shop);
		// The button carousel moves the Shop Buttons object itself, and the submenu grid is a
		// child of it, so the grid moves with it.
		menu.buttonCarousel = buttons.AddComponent<ButtonCarousel>();
		menu.buttonCarousel.movingTransform = buttons.transform;
		menu.buttonCarousel.buttonGrid = Add<UIGrid>("Submenu Grid", buttons);
		// The prefab is the ShopMenuCategoryButton with a label that Prefabs builds, under its
		// inactive root.
		menu.buttonCarousel.buttonPrefab = Prefabs.subMenuButton;
		ShopButton("Trucks Button", buttons, ShopMenuCategoryType.Trucks);
		ShopButton("Engine Button", buttons, ShopMenuCategoryType.Engine);
		ShopButton("Turbo Button", buttons, ShopMenuCategoryType.Turbo);
		ShopButton("Points Button", buttons, ShopMenuCategoryType.Points);

		menu.itemGraph = Obj("HP Graph", shop).AddComponent<HPGraph>();
		// Six bars, "HP Bar 1 Low" to "HP Bar 6 High", matching the six deltaHpValues that each
		// truck and engine item below carries, for example Smokey's six 50s.
		menu.itemGraph.bars = new HPGraphBar[6];
		for (int i = 0; i < 6; i++)
			menu.itemGraph.bars[i] = new HPGraphBar {
				lowBarTransform = Sprite("HP Bar " + (i + 1) + " Low", menu.itemGraph.gameObject, "Bar_Low").transform,
				highBarTransform = Sprite("HP Bar " + (i + 1) + " High", menu.itemGraph.gameObject, "Bar_High").transform,
			};

		menu.selectionPanelObject = Obj("Shop Selection", shop);
		menu.itemNameLabel = Label("Item Name", menu.selectionPanelObject);
		menu.itemCostLabel = Label("Item Cost", menu.selectionPanelObject);
		ShopMenuActionButton action = Button<ShopMenuActionButton>("Action Button", menu.selectionPanelObject);
		action.carousel = carousel;
		menu.shopActionButtonLabel = Label("Action Label", action.gameObject);

		menu.iapNotificationWindowObject = Obj("IAP Window", shop);
		Label("IAP Message", menu.iapNotificationWindowObject);
		// The IAP close button holds the selection panel.
		Button<IapNotificationWindow>("IAP Close Button", menu.iapNotificationWindowObject).selectionPanelObject = menu.selectionPanelObject;

		// In ShopMenuCategoryType order; the categories without items have no button.
		menu.shopCategories = new[] {
			Category("Trucks", ShopMenuCategoryType.Trucks,
				Sub("Light Trucks", Item("Smokey", "300", 50f, 50f, 50f, 50f, 50f, 50f).With(Prefabs.smokey)),
				Sub("Heavy Trucks", Item("Big Rig", "800", 70f, 70f, 70f, 70f, 70f, 70f).With(Prefabs.bigRig))),
			Category("Engine", ShopMenuCategoryType.Engine,
				Sub("Injectors", Item("Stage 1 Injectors", "100", 2f, 2f, 3f, 3f, 2f, 2f), Item("Stage 2 Injectors", "250", 4f, 5f, 6f, 6f, 5f, 4f)),
				Sub("Tuning", Item("Race Chip", "150", 3f, 3f, 3f, 3f, 3f, 3f), Item("Free Tune", "0", 1f, 1f, 1f, 1f, 1f, 1f).Ad(), Item("Meth Injection", "2.99", 6f, 6f, 6f, 6f, 6f, 6f).Iap("methddr"))),
			Category("Turbo", ShopMenuCategoryType.Turbo,
				Sub("Turbos", Item("Bat Turbo", "1.99", 8f, 8f, 8f, 8f, 8f, 8f).Iap("batturboddr"))),
			Category("Fuel", ShopMenuCategoryType.Fuel),
			Category("Drive Train", ShopMenuCategoryType.DriveTrain),
			Category("Transmission", ShopMenuCategoryType.Transmission),
			Category("Suspension", ShopMenuCategoryType.Suspension),
			Category("Points", ShopMenuCategoryType.Points,
				Sub("Point Packs", Item("250 Points", "0.99").Points("points250ddr", 250), Item("520 Points", "1.99").Points("points520ddr", 520))),
		};
	}

	/// <summary>
	/// Only these fixed buttons set subCategoryIndex to -1; the submenu button prefab in Prefabs
	/// leaves it unset.
	/// </summary>
	static void ShopButton(string name, GameObject parent, ShopMenuCategoryType category)
	{
		ShopMenuCategoryButton button = Button<ShopMenuCategoryButton>(name, parent);
		button.category = category;
		button.subCategoryIndex = -1;
	}

	static ShopMenuCategory Category(string name, ShopMenuCategoryType type, params ShopMenuSubCategory[] subCategories)
	{
		return new ShopMenuCategory { name = name, categoryType = type, subCategories = subCategories };
	}

	static ShopMenuSubCategory Sub(string name, params ShopMenuItem[] items)
	{
		return new ShopMenuSubCategory { name = name, items = items };
	}

	/// <summary>
	/// deltaHpValues is a params array, so the point packs, which pass no values, get an empty
	/// array rather than null.
	/// </summary>
	static ShopMenuItem Item(string name, string cost, params float[] deltaHpValues)
	{
		// Cost stays a string, so coin prices such as "300" and store prices such as "2.99" share
		// the field.
		return new ShopMenuItem { name = name, spriteName = name, cost = cost, deltaHpValues = deltaHpValues };
	}

	/// <summary>
	/// These extensions change the item and return it, so a flag can be chained onto Item in the
	/// category tables.
	/// </summary>
	static ShopMenuItem With(this ShopMenuItem item, GameObject prefab) { item.gameObjectReference = prefab; return item; }
	/// <summary>
	/// Ad only sets isAdItem; the item keeps its cost, "0" for Free Tune.
	/// </summary>
	static ShopMenuItem Ad(this ShopMenuItem item) { item.isAdItem = true; return item; }
	static ShopMenuItem Iap(this ShopMenuItem item, string id) { item.isIap = true; item.iapIdentifier = id; return item; }
	/// <summary>
	/// Points sets its own flags and then calls Iap, so a point pack is also an IAP: "250 Points"
	/// ends with isIap and isPointsIap true, pointsIapAmount 250 and the id passed in.
	/// </summary>
	static ShopMenuItem Points(this ShopMenuItem item, string id, int amount) { item.isPointsIap = true; item.pointsIapAmount = amount; return item.Iap(id); }

	static void BuildService(GameObject service, ItemCarousel carousel)
	{
		ServiceMenu menu = service.AddComponent<ServiceMenu>();
		menu.serviceItemsAtlas = new UIAtlas { name = "Service Atlas" };
		menu.itemCarousel = carousel;
		// In the service menu the labels sit directly under the menu object, with no selection
		// panel.
		menu.itemNameLabel = Label("Item Name", service);
		menu.itemCostLabel = Label("Item Cost", service);
		ServiceMenuActionButton action = Button<ServiceMenuActionButton>("Action Button", service);
		action.carousel = carousel;
		menu.actionButtonObject = action.gameObject;
		menu.serviceActionButtonLabel = Label("Action Label", action.gameObject);
		// A second watch-video button, separate from the one in the free coins menu;
		// isInServiceMenu marks it, its label is made first, and it is then deactivated and held
		// as advertActionButtonObject next to actionButtonObject.
		AdvertsManagerWatchVideoButton video = Button<AdvertsManagerWatchVideoButton>("Watch Video Button", service);
		video.isInServiceMenu = true;
		video.videoButtonLabel = Label("Video Label", video.gameObject);
		video.gameObject.SetActive(false);
		menu.advertActionButtonObject = video.gameObject;

		// Diesel is the only service category button marked isDefault.
		ServiceButton("Diesel Button", service, ServiceMenuCategoryType.Diesel).isDefault = true;
		ServiceButton("Engine Oil Button", service, ServiceMenuCategoryType.EngineOil);
		ServiceButton("Gear Oil Button", service, ServiceMenuCategoryType.GearOil);
		ServiceButton("Nitrous Button", service, ServiceMenuCategoryType.Nitrous);

		// Each status script is given the sprite on its own object, and both lights start with the
		// Green_Light sprite.
		UISprite engineOilLight = Sprite("Engine Oil Light", service, "Green_Light");
		engineOilLight.gameObject.AddComponent<ServiceMenuEngineOilStatus>().lightSprite = engineOilLight;
		UISprite gearOilLight = Sprite("Gear Oil Light", service, "Green_Light");
		gearOilLight.gameObject.AddComponent<ServiceMenuGearOilStatus>().lightSprite = gearOilLight;
		// The fuel and nitrous gauges are RPMDials with needles, each carrying its status script.
		Dial("Fuel Gauge", service).gameObject.AddComponent<ServiceMenuFuelStatus>();
		Dial("Nitrous Gauge", service).gameObject.AddComponent<ServiceMenuNitrousStatus>();

		// Fluid arguments are name, cost, amount, hpModifier and isAdItem; Synthetic Oil is the
		// only ad item, at cost "0", Race Diesel has the largest modifier, 2, and only the nitrous
		// bottle has an amount of 400 rather than 100.
		menu.serviceCategories = new[] {
			Fluids("Diesel", ServiceMenuCategoryType.Diesel, Fluid("Diesel", "20", 100, 0), Fluid("Race Diesel", "60", 100, 2)),
			Fluids("Engine Oil", ServiceMenuCategoryType.EngineOil, Fluid("Engine Oil", "15", 100, 0), Fluid("Synthetic Oil", "0", 100, 1, true)),
			Fluids("Gear Oil", ServiceMenuCategoryType.GearOil, Fluid("Gear Oil", "15", 100, 0)),
			Fluids("Nitrous", ServiceMenuCategoryType.Nitrous, Fluid("Nitrous Bottle", "40", 400, 0)),
		};
	}

	static ServiceMenuCategoryButton ServiceButton(string name, GameObject parent, ServiceMenuCategoryType category)
	{
		ServiceMenuCategoryButton button = Button<ServiceMenuCategoryButton>(name, parent);
		button.category = category;
		return button;
	}

	static ServiceMenuCategory Fluids(string name, ServiceMenuCategoryType type, params ServiceMenuItem[] items)
	{
		return new ServiceMenuCategory { name = name, categoryType = type, items = items };
	}

	/// <summary>
	/// isAdItem defaults to false, so only Synthetic Oil passes it.
	/// </summary>
	static ServiceMenuItem Fluid(string name, string cost, int amount, int hpModifier, bool isAdItem = false)
	{
		return new ServiceMenuItem { name = name, spriteName = name, cost = cost, amount = amount, hpModifier = hpModifier, isAdItem = isAdItem };
	}
}
