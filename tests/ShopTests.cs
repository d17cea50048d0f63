/*
 * Walks the shop through the Run harness by clicking buttons, waiting out transitions and reading
 * the shown labels, then inspects ShopMenu and TruckManager state through reflection paths. The
 * tests cover browsing and carousel layout, buying and switching trucks with per-truck saved parts
 * and fluids, and installing parts and their HP gains. They also cover the HP comparison graph,
 * store purchases marked paid through the in-app API, and rewarded videos. Most tests first buy
 * the 300-point light truck, because parts need an owned truck.
 */
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Red channel of a button's sprite tint, which these tests read as 1 for the selected button
	/// and 0.5 for the others.
	/// </summary>
	static float Shade(Run run, string name) { return (float)Run.Of(run.Script(name, "UISprite"), "color.r"); }

	/// <summary>
	/// Category 0 holds the truck sub-categories, and the first sub-category of category 1 holds
	/// the injector items checked for isInstalled.
	/// </summary>
	const string truckCategory = "ShopMenu.instance.shopCategories[0].subCategories";
	const string injectors = "ShopMenu.instance.shopCategories[1].subCategories[0].items";

	[Fact]
	public void Browsing_lists_sub_categories_fills_the_carousel_and_labels_each_item()
	{
		using Run run = new Run(Run.Prefs());
		string shown = run.Do("click Shop Button", "click Engine Button", "wait 0.5", "show");
		Assert.Contains("Submenu Label: INJECTORS", shown);
		Assert.Contains("Submenu Label: TUNING", shown);
		Assert.Equal(1f, Shade(run, "Submenu Button 0"));
		Assert.Equal(0.5f, Shade(run, "Submenu Button 1"));
		Assert.Contains("Item Name: STAGE 1 INJECTORS", shown);
		// No truck is owned yet, so the action button asks for one instead of offering a purchase.
		Assert.Contains("Action Label: SELECT TRUCK", shown);

		shown = run.Do("click Submenu Button 1", "show");
		Assert.Equal(0.5f, Shade(run, "Submenu Button 0"));
		Assert.Equal(1f, Shade(run, "Submenu Button 1"));
		Assert.Equal(3, run.Get("ShopMenu.instance.itemCarousel.numberOfItems"));
		Assert.Contains("Item Cost: 150 PTS", shown);
		Assert.Contains("Item Cost: FREE", run.Do("click Right Arrow", "show"));
		Assert.Contains("Item Cost: $2.99", run.Do("click Right Arrow", "show"));
		Assert.Contains("Item Cost: $2.99", run.Do("click Right Arrow", "show"));
		Assert.True((bool)Run.Of(run.Script("Right Arrow", "UISprite"), "enabled"));

		shown = run.Do("click Back Button", "wait 0.5", "click Turbo Button", "wait 0.5", "show");
		Assert.Contains("Item Name: BAT TURBO", shown);
		Assert.False((bool)Run.Of(run.Script("Right Arrow", "UISprite"), "enabled"));
		Assert.False((bool)Run.Of(run.Script("Left Arrow", "UISprite"), "enabled"));

		// Eleven items or more still sit on the grid in index order.
		object carousel = run.Get("ShopMenu.instance.itemCarousel");
		run.Call("ShopMenu.instance.itemCarousel", "ClearItems");
		run.Do("wait 0.1");
		for (int i = 0; i < 11; i++) run.Call("ShopMenu.instance.itemCarousel", "AddItem", "Bat Turbo");
		run.Call("ShopMenu.instance.itemCarousel", "ApplyAddedCarouselItems");
		// Items are spaced 200 apart starting from 0, so the eleventh (index 10) sits at x 2000.
		for (int i = 0; i < 11; i++) Assert.Equal(i * 200f, (float)Run.Of(carousel, "carouselItems[" + i + "].transform.localPosition.x"));
	}

	[Fact]
	public void Buying_a_truck_takes_its_cost_and_selecting_another_swaps_the_saved_parts_and_fluids()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{\"Credits\":2000,\"Heavy Trucks Fuel\":40}}"));
		string shown = run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "show");
		Assert.Contains("Action Label: PURCHASE", shown);
		Assert.Contains("Truck Name: NONE", shown);
		shown = run.Do("click Action Button", "show");
		Assert.Contains("Balance: 1700", shown);
		Assert.Contains("Action Label: SELECTED", shown);
		Assert.Contains("Truck Name: LIGHT TRUCKS", shown);
		Assert.Equal("True?True><False?False><=", run.Call("UnityEngine.PlayerPrefs", "GetString", "Truck States", ""));

		run.Do("click Back Button", "wait 0.5", "click Engine Button", "wait 0.5", "click Action Button", "click Action Button");
		run.Do("click Back Button", "wait 0.5", "click Trucks Button", "wait 0.5");
		// Selecting the heavy truck saves the light truck's parts and fluids under its own
		// PlayerPrefs keys. It also loads the heavy truck's seeded fuel of 40, with no injectors
		// installed.
		shown = run.Do("click Submenu Button 1", "click Action Button", "show");
		Assert.Contains("Balance: 800", shown);
		Assert.Contains("Truck Name: HEAVY TRUCKS", shown);
		Assert.StartsWith("True?True>", (string)run.Call("UnityEngine.PlayerPrefs", "GetString", "Light Trucks Item States", ""));
		Assert.Equal(100, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Fuel", 0));
		Assert.Equal(40, run.Get("TruckManager.fuel"));
		Assert.False((bool)run.Get(injectors + "[0].isInstalled"));
		Assert.Same(run.Get(truckCategory + "[1].items[0]"), run.Get("ShopMenu.instance.currentTruck"));

		shown = run.Do("click Submenu Button 0", "show");
		Assert.Contains("Action Label: SELECT", shown);
		// Switching back to an owned truck costs nothing and brings back its installed injectors
		// and full fuel.
		shown = run.Do("click Action Button", "show");
		Assert.Contains("Truck Name: LIGHT TRUCKS", shown);
		Assert.Contains("Balance: 800", shown);
		Assert.True((bool)run.Get(injectors + "[0].isInstalled"));
		Assert.Equal(100, run.Get("TruckManager.fuel"));
	}

	[Fact]
	public void Parts_are_bought_and_installed_one_a_sub_category_and_their_HP_goes_to_the_truck()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{\"Credits\":1000}}"));
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Back Button", "wait 0.5", "click Engine Button", "wait 0.5");
		// Every HP value starts at 50. Stage 1 injectors add 2, 2, 3, 3, 2, 2.
		Assert.Equal(new[] { 50, 50, 50, 50, 50, 50 }, run.Get("TruckManager.hpValues"));
		Assert.Contains("Action Label: INSTALL", run.Do("click Action Button", "show"));
		Assert.Contains("Action Label: INSTALLED", run.Do("click Action Button", "show"));
		Assert.Equal(new[] { 52, 52, 53, 53, 52, 52 }, run.Get("TruckManager.hpValues"));

		string shown = run.Do("click Right Arrow", "wait 0.5", "show");
		Assert.Contains("Item Name: STAGE 2 INJECTORS", shown);
		// Compared to three decimal places because the bar target is a float.
		Assert.Equal(0.2f, (float)run.Get("ShopMenu.instance.itemGraph.bars[0].targetValue"), 3);
		// Installing stage 2 uninstalls stage 1 in the same sub-category. The values become base
		// plus 4, 5, 6, 6, 5, 4, not stage 1's gains plus more.
		run.Do("click Action Button", "click Action Button");
		Assert.False((bool)run.Get(injectors + "[0].isInstalled"));
		Assert.True((bool)run.Get(injectors + "[1].isInstalled"));
		Assert.Equal(new[] { 54, 55, 56, 56, 55, 54 }, run.Get("TruckManager.hpValues"));
		Assert.Contains("Action Label: INSTALL", run.Do("click Left Arrow", "wait 0.5", "show"));

		// The tuning part stacks on the injectors, adding 3 to each value. 1000 less 300 for the
		// truck and 500 for the three parts leaves 200.
		run.Do("click Submenu Button 1", "click Action Button", "click Action Button");
		Assert.Equal(new[] { 57, 58, 59, 59, 58, 57 }, run.Get("TruckManager.hpValues"));
		Assert.Contains("Balance: 200", run.Do("show"));
	}

	[Fact]
	public void The_HP_graph_compares_a_truck_with_the_current_one_and_shows_the_shortfall()
	{
		using Run run = new Run(Run.Prefs());
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5");
		// Before any truck is owned, the light truck's bar is full. Once it is the current truck
		// it is compared with itself, so it drops to 0 and neither marker shows.
		Assert.Equal(1f, (float)run.Get("ShopMenu.instance.itemGraph.bars[0].targetValue"));
		run.Do("wait 0.5");
		Assert.True(run.Active("HP Bar 1 High"));
		Assert.False(run.Active("HP Bar 1 Low"));
		run.Do("click Action Button", "wait 0.5");
		Assert.Equal(0f, (float)run.Get("ShopMenu.instance.itemGraph.bars[0].targetValue"));
		Assert.False(run.Active("HP Bar 1 High"));
		Assert.False(run.Active("HP Bar 1 Low"));
		// With 200 left, the 800 heavy truck shows a shortfall of 600 and a full bar against the
		// light truck.
		Assert.Contains("Action Label: -600", run.Do("click Submenu Button 1", "wait 0.5", "show"));
		Assert.Equal(1f, (float)run.Get("ShopMenu.instance.itemGraph.bars[0].targetValue"));
		Assert.True(run.Active("HP Bar 1 High"));
	}

	[Fact]
	public void Unpaid_purchases_fail_in_the_notification_window_and_paid_ones_award_the_item()
	{
		using Run run = new Run(Run.Prefs());
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Back Button", "wait 0.5", "click Turbo Button", "wait 0.5");
		// Nothing is marked paid, so the turbo's store purchase fails, and the notification window
		// hides the shop selection until it is closed.
		string shown = run.Do("click Action Button", "show");
		Assert.Contains("IAP Message: Purchase failed", shown);
		Assert.False(run.Active("Shop Selection"));
		run.Do("click IAP Close Button");
		Assert.False(run.Active("IAP Window"));
		Assert.True(run.Active("Shop Selection"));

		run.Do("click Back Button", "wait 0.5", "click Back Button", "click Options Button", "click Restore Purchases Button", "click Close Options Button");
		Assert.False((bool)run.Get("ShopMenu.instance.shopCategories[2].subCategories[0].items[0].isPurchased"));

		// MarkPaid flags store product ids as paid. The points pack adds 250 to the 200 balance,
		// and a second click adds nothing more.
		run.Call("Reign.InAppPurchaseManager.MainInAppAPI", "MarkPaid", "batturboddr");
		run.Call("Reign.InAppPurchaseManager.MainInAppAPI", "MarkPaid", "points250ddr");
		Assert.Contains("Action Label: INSTALL", run.Do("click Shop Button", "click Turbo Button", "wait 0.5", "click Action Button", "show"));
		Assert.Contains("Balance: 450", run.Do("click Back Button", "wait 0.5", "click Points Button", "wait 0.5", "click Action Button", "show"));
		Assert.Contains("Balance: 450", run.Do("click Action Button", "show"));
	}

	[Fact]
	public void A_part_bought_in_the_store_costs_150_points_on_other_trucks_until_restored_for_them()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{\"Credits\":2000}}"));
		// The turbo is paid once and installed on the light truck. On the heavy truck it is
		// offered for 150 points until a restore covers that truck too. 2000 less the 300 and 800
		// trucks leaves 900.
		run.Call("Reign.InAppPurchaseManager.MainInAppAPI", "MarkPaid", "batturboddr");
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Back Button", "wait 0.5", "click Turbo Button", "wait 0.5", "click Action Button");
		run.Do("click Back Button", "wait 0.5", "click Trucks Button", "wait 0.5", "click Submenu Button 1", "click Action Button");
		string shown = run.Do("click Back Button", "wait 0.5", "click Turbo Button", "wait 0.5", "show");
		Assert.Contains("Item Cost: 150 PTS", shown);
		Assert.Contains("Action Label: PURCHASE", shown);

		run.Do("click Back Button", "wait 0.5", "click Back Button", "click Options Button", "click Restore Purchases Button", "click Close Options Button");
		Assert.Contains("Action Label: INSTALL", run.Do("click Shop Button", "click Turbo Button", "wait 0.5", "show"));
		Assert.Equal(900, run.Get("ShopMenu.instance.credits"));
	}

	[Fact]
	public void Rewarded_videos_add_25_credits_from_the_shop_and_the_free_coins_menu()
	{
		using Run run = new Run(Run.Prefs());
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Back Button", "wait 0.5", "click Engine Button", "wait 0.5");
		string shown = run.Do("click Submenu Button 1", "click Right Arrow", "wait 0.5", "show");
		Assert.Contains("Action Label: CASH IN", shown);
		// Do returns the rewarded video's log line. The video adds 25 to the 200 left after the
		// truck, and the free coins menu adds another 25.
		Assert.Contains("[Ads] rewarded video watched to the end", run.Do("click Action Button"));
		Assert.Equal(225, run.Get("ShopMenu.instance.credits"));

		run.Do("click Back Button", "wait 0.5", "click Back Button", "click Free Coins Button");
		Assert.Contains("Video Label: Watch a Video", run.Do("show"));
		run.Do("click Watch Video Button");
		Assert.Equal(250, run.Get("ShopMenu.instance.credits"));
	}
}
