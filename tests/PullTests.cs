using Xunit;

public class PullTests
{
	const string smokey = "\"strings\":{\"Truck States\":\"True?True><False?False><=\"";

	[Fact]
	public void Without_a_truck_the_pull_menu_shows_the_buy_truck_popup()
	{
		using Run run = new Run(Run.Prefs());
		run.Do("click Race Button");
		Assert.True(run.Active("Buy Truck Popup"));
		Assert.False(run.Active("Race Buttons"));
		Assert.False(run.Active("Race Info"));
		run.Do("wait 0.5");
		Assert.Equal(0, run.Get("UnityEngine.Application.loadedLevel"));
	}

	[Fact]
	public void The_pull_menu_lists_each_categorys_races_locks_Novice_until_Rookie_is_won_and_shows_trophies()
	{
		string prefs = Run.Prefs("{\"ints\":{\"Credits\":55,\"Light Trucks Fuel\":5}," + smokey + ",\"Pull 1 0 Completed\":\"True\"}}");
		using Run run = new Run(prefs);
		string shown = run.Do("click Race Button", "show");
		Assert.False(run.Active("Buy Truck Popup"));
		Assert.Contains("Race Name: HURRICANE", shown);
		Assert.Contains("Race Entry: 10 PTS", shown);
		Assert.Contains("Race Payout: 30 PTS", shown);
		Assert.Contains("Action Label: SERVICE", shown);
		Assert.Equal(1f, (float)Run.Of(run.Script("Quick Race Button", "UISprite"), "color.r"));
		Assert.Contains("Race Name: THUNDER", run.Do("click Right Arrow", "wait 0.5", "show"));

		shown = run.Do("click Novice Button", "show");
		Assert.Contains("Race Name: LOCKED", shown);
		Assert.Contains("Locked Label: Complete Rookie Races To Unlock", shown);
		Assert.True(run.Active("Padlock"));
		Assert.False((bool)Run.Of(run.Script("Right Arrow", "UISprite"), "enabled"));
		Assert.False((bool)Run.Of(run.Script("Action Label", "UILabel"), "enabled"));
		Assert.Equal(0.5f, (float)Run.Of(run.Script("Quick Race Button", "UISprite"), "color.r"));
		Assert.Contains("Item Name: STAGE 2 INJECTORS", run.Do("click Shop Tab", "click Engine Button", "click Right Arrow", "wait 0.5", "show"));

		run.Do("click Race Tab", "click Rookie Button");
		Assert.True(run.Active("Trophy"));
		run.Do("click Right Arrow", "wait 0.5");
		Assert.False(run.Active("Trophy"));
		run.Call("PullMenu", "SetCurrentPullCompletion", true);
		run.Do("click Service Tab", "click Action Button", "click Race Tab");
		shown = run.Do("click Novice Button", "show");
		Assert.Contains("Race Name: BIG SPEED", shown);
		Assert.Contains("Action Label: -15", shown);
		Assert.False(run.Active("Padlock"));
	}

	[Fact]
	public void RACE_takes_the_entry_and_the_fluids_saves_picks_an_opponent_and_loads_the_race()
	{
		using Run run = new Run(Run.Prefs("{" + smokey + "}}"));
		Assert.Contains("Action Label: RACE", run.Do("click Race Button", "click Rookie Button", "show"));
		run.Do("click Action Button");
		Assert.Equal(480, run.Get("ShopMenu.instance.credits"));
		Assert.Equal(94, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Fuel", 0));
		Assert.Equal(96, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Gear Oil", 0));
		Assert.Equal(97, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Engine Oil", 0));
		Assert.Equal(150f, run.Get("TruckManager.totalOpponentHp"));
		Assert.NotNull(run.Get("TruckManager.opponentTruckPrefab"));
		Assert.Equal(60, run.Get("RaceController.currentRacePayout"));
		Assert.Contains("GUI: Loading...", run.Do("wait 0.1", "show"));
		run.Do("wait 0.5");
		Assert.Equal(1, run.Get("UnityEngine.Application.loadedLevel"));
	}
}
