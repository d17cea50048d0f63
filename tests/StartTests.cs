/*
 * Starts the game through the Run harness and checks start-up. The stub analytics server's reply
 * decides whether the game quits, managers survive a scene reload without duplicates, and a low
 * balance brings up the points dialog once a run. Saved credits, parts and fluids carry over to a
 * fresh run.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void Start_brings_up_each_manager_once_reports_to_analytics_and_shows_the_main_menu()
	{
		using Run run = new Run(Run.Prefs());
		Assert.Contains("Analytics OK", run.WaitFor("Analytics OK"));
		// The stub server keeps the last request line, and its path must end at the Android
		// analytics endpoint.
		Assert.EndsWith("/Android/analytics.php HTTP/1.1", AnalyticsServer.lastRequest);
		Assert.True(run.Active("Main Menu"));
		Assert.True(run.Active("Navigation Bar"));
		Assert.False(run.Active("Menu Tabs"));
		Assert.Contains("Balance: 500", run.Do("show"));

		// Reloading scene 0 must not duplicate the managers: each is counted exactly once
		// afterwards.
		run.Call("UnityEngine.Application", "LoadLevel", 0);
		run.Do("wait 0.5");
		foreach (string manager in new[] { "Sound Manager", "Fade Manager", "Adverts Manager", "Purchase Manager", "Score Central", "Review Manager", "Tapjoy Central", "Plugins Central" })
			Assert.Equal(1, run.Count(manager));
		Assert.True(run.Active("Main Menu"));
	}

	[Fact]
	public void A_reply_of_exactly_NO_quits_and_other_replies_or_errors_keep_the_game_running()
	{
		// The server's reply and status are static, so the finally block puts back OK and 200 for
		// the other tests.
		try
		{
			AnalyticsServer.reply = "NO";
			using (Run run = new Run(Run.Prefs()))
			{
				run.WaitFor("Analytics Error");
				// Only the exact reply NO ends the run; a trailing space or a 500 status keeps it
				// going.
				Assert.True(run.ended);
			}
			AnalyticsServer.reply = "NO ";
			using (Run run = new Run(Run.Prefs()))
				Assert.Contains("Analytics OK", run.WaitFor("Analytics OK"));
			AnalyticsServer.status = 500;
			using (Run run = new Run(Run.Prefs()))
			{
				run.Do("wait 3");
				Assert.False(run.ended);
			}
		}
		finally
		{
			AnalyticsServer.reply = "OK";
			AnalyticsServer.status = 200;
		}
	}

	[Fact]
	public void Under_50_credits_the_points_dialog_tops_them_up_to_50_once_a_run()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{\"Credits\":30}}"));
		Assert.True(run.Active("Points Dialog"));
		Assert.False(run.Active("Main Menu"));
		Assert.False(run.Active("Navigation Bar"));
		// 30 credits are raised to 50 when the dialog closes.
		Assert.Contains("Balance: 50", run.Do("click Close Points Button", "show"));
		Assert.True(run.Active("Main Menu"));
		Assert.True(run.Active("Navigation Bar"));
		Assert.False(run.Active("Points Dialog"));

		// After a reload in the same run, 10 credits stay at 10 and no dialog appears.
		run.Call("UnityEngine.PlayerPrefs", "SetInt", "Credits", 10);
		run.Call("UnityEngine.Application", "LoadLevel", 0);
		run.Do("wait 0.5");
		Assert.False(run.Active("Points Dialog"));
		Assert.Equal(10, run.Get("ShopMenu.instance.credits"));
	}
}

public class SavingTests
{
	[Fact]
	public void Credits_trucks_parts_and_fluids_survive_a_restart()
	{
		// Both runs use the same prefs value, so the second run starts from what the first saved
		// before quitting.
		string prefs = Run.Prefs();
		using (Run run = new Run(prefs))
			run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Back Button", "wait 0.5", "click Engine Button", "wait 0.5", "click Action Button", "click Action Button", "click Race Tab", "click Action Button", "quit");
		using (Run run = new Run(prefs))
		{
			string shown = run.Do("show");
			// 500 less the 300 truck and the 100 injectors leaves 100. After the race the balance
			// reads 90, and fuel, gear oil and engine oil are down to 94, 96 and 97.
			Assert.Contains("Balance: 90", shown);
			Assert.Contains("Truck Name: LIGHT TRUCKS", shown);
			Assert.True((bool)run.Get("ShopMenu.instance.shopCategories[1].subCategories[0].items[0].isInstalled"));
			Assert.Equal(new[] { 52, 52, 53, 53, 52, 52 }, run.Get("TruckManager.hpValues"));
			Assert.Equal(94, run.Get("TruckManager.fuel"));
			Assert.Equal(96, run.Get("TruckManager.gearOil"));
			Assert.Equal(97, run.Get("TruckManager.engineOil"));
		}
	}
}
