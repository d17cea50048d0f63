using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class RaceTests
{
	const string smokey = "\"strings\":{\"Truck States\":\"True?True><False?False><=\"}";

	/// <summary>From the menu with the first truck, into the race until the countdown is over.</summary>
	static Run Racing(string categoryButton, string prefs = "")
	{
		Run run = new Run(Run.Prefs("{" + prefs + smokey + "}"));
		run.Do("click Race Button", "click " + categoryButton, "click Action Button", "wait 6");
		return run;
	}

	static string Drive(Run run, string throttle = "1", bool nitrous = true)
	{
		return run.Do("press Gas Pedal Thumb", "slide Gas Pedal " + throttle, nitrous ? "press Nitrous Button" : "", "wait 30", "show");
	}

	[Fact]
	public void The_race_starts_both_trucks_with_smoke_and_flames_counts_down_and_speeds_up_time()
	{
		using Run run = new Run(Run.Prefs("{" + smokey + "}"));
		run.Do("click Race Button", "click Rookie Button", "click Action Button", "wait 1");
		object player = run.Get("RaceController.instance.playerTruck"), ai = run.Get("RaceController.instance.aiTruck");
		Assert.Equal("Smokey(Clone)", Run.Of(player, "name"));
		Assert.Equal(6f, (float)Run.Of(ai, "transform.position.z"), 3);
		Assert.Equal(0f, (float)Run.Of(player, "transform.position.x"), 3);
		Assert.Equal(2, run.Count("Smoke(Clone)"));
		Assert.Equal(2, run.Count("Flames(Clone)"));
		Assert.Equal((float)Run.Of(player, "smokePoint.position.z"), (float)Run.Of(player, "smokeManager.transform.position.z"), 3);
		Assert.False((bool)Run.Of(player, "flameManager.gameObject.activeSelf"));
		Assert.Same(Run.Of(player, "transform"), run.Get("CarFollowCamera.instance.followTransform"));

		string counted = string.Concat(Enumerable.Range(0, 50).Select(i => run.Do("wait 0.1", "show")));
		Assert.Equal(new[] { "3", "2", "1" }, Regex.Matches(counted, "Countdown Label: (\\d)").Select(m => m.Groups[1].Value).Distinct());
		Assert.Equal("Go", run.Get("CountDownManager.instance.ownSource.clip.name"));
		Assert.True((bool)run.Get("CountDownManager.instance.ownSource.isPlaying"));
		Assert.Equal(1.5f, run.Get("UnityEngine.Time.timeScale"));
		Assert.True((bool)Run.Of(player, "canDrive"));
		Assert.True((bool)Run.Of(ai, "canDrive"));
	}

	[Fact]
	public void With_no_truck_the_race_goes_straight_back_to_the_menu()
	{
		using Run run = new Run(Run.Prefs());
		run.Call("UnityEngine.Application", "LoadLevel", 1);
		run.Do("wait 0.5");
		Assert.Equal(0, run.Get("UnityEngine.Application.loadedLevel"));
		Assert.True(run.Active("Main Menu"));
	}

	[Fact]
	public void Driving_follows_the_pedal_through_rpm_gears_speed_dials_wheels_smoke_and_nitrous()
	{
		using Run run = Racing("Rookie Button");
		object player = run.Get("RaceController.instance.playerTruck");
		run.Do("slide Gas Pedal 1", "wait 1");
		Assert.Equal(0f, run.Get("RaceController.instance.playerTruck.targetGasPedalValue"));

		run.Do("press Gas Pedal Thumb", "slide Gas Pedal 1", "wait 2");
		Assert.Equal(1f, Run.Of(player, "targetGasPedalValue"));
		Assert.True((int)Run.Of(player, "currentGear") >= 1);
		Assert.True((float)Run.Of(player, "currentSpeed") > 20f);
		Assert.True((float)Run.Of(player, "transform.position.x") < -20f);
		Assert.True((float)run.Get("GaugeManager.instance.rpmDial.normalisedValue") > 0.5f);
		Assert.Equal(0.40625f, (float)run.Get("GaugeManager.instance.boostDial.normalisedValue"), 3);
		Assert.True((float)run.Get("SoundManager.instance.truckEngineSource.pitch") > 1f);
		Assert.True((float)Run.Of(player, "wheelManager.wheelMovementSpeed") > 100f);
		Assert.True((float)Run.Of(player, "smokeManager.localParticleSystem.emissionRate") > 20f);
		Assert.True((bool)Run.Of(player, "turboSoundPlayed"));

		run.Do("press Nitrous Button", "wait 0.3");
		Assert.True((bool)Run.Of(player, "flameManager.gameObject.activeSelf"));
		Assert.True((float)Run.Of(player, "nitrous") < 400f);
		run.Do("wait 2.5");
		Assert.True((float)Run.Of(player, "usedNitrous") >= 100f);
		Assert.False((bool)Run.Of(player, "nitrousButtonPressed"));
		Assert.Equal(0.5f, (float)Run.Of(run.Script("Nitrous Button", "UISprite"), "color.r"));
		Assert.False((bool)Run.Of(run.Script("Nitrous Button", "UIImageButton"), "enabled"));

		run.Do("press Brake Pedal");
		Assert.Equal("PedalPressed", Run.Of(run.Script("Brake Pedal", "UISprite"), "spriteName"));
		run.Do("release Brake Pedal");
		Assert.Equal("Pedal", Run.Of(run.Script("Brake Pedal", "UISprite"), "spriteName"));

		// A truck without flames drives on.
		player.GetType().GetField("flameManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, null);
		Assert.DoesNotContain("Exception", run.Do("wait 1"));
	}

	[Fact]
	public void The_AI_drives_flat_out_uses_nitrous_by_its_strategy_and_records_its_time()
	{
		using Run run = Racing("Quick Race Button");
		object ai = run.Get("RaceController.instance.aiTruck");
		Assert.Equal(1f, Run.Of(ai, "targetGasPedalValue"));
		Assert.True((float)Run.Of(ai, "totalHp") > 280f);
		Assert.False((bool)Run.Of(ai, "nitrousButtonPressed"));
		run.Do("wait 13");
		Assert.True((bool)Run.Of(ai, "raceFinished"));
		Assert.True((float)Run.Of(ai, "usedNitrous") > 0f);
		Assert.InRange((float)run.Get("RaceController.instance.aiFinishTime"), 5f, 20f);
	}

	[Fact]
	public void A_win_pays_the_payout_marks_the_race_won_posts_the_time_and_saves_the_nitrous()
	{
		using Run run = Racing("Rookie Button");
		string shown = Drive(run);
		Assert.Contains("Result Label: YOU WON!", shown);
		Assert.Contains("Reward Label: Reward : 60 Pts", shown);
		Assert.Matches("Time Label: Time : \\d+\\.\\d\\d s", shown);
		Assert.Matches("Speed Label: Speed: \\d+ mph", shown);
		Assert.False(run.Active("Game Controls"));
		Assert.Equal(540, run.Get("RaceController.instance.credits"));
		Assert.Equal("True", run.Call("UnityEngine.PlayerPrefs", "GetString", "Pull 1 0 Completed", ""));
		Assert.True((bool)run.Get("AdvertsManager.instance.isShowingAd"));
		float nitrous = (float)run.Call("UnityEngine.PlayerPrefs", "GetFloat", "Light Trucks Nitrous", 0f);
		Assert.InRange(nitrous, 290f, 310f);
		Assert.Matches("\\[Leaderboard RookieFastTruck\\] 1\\. \\d+\\.\\d\\d s$", run.Do("click Leaderboard Button").Trim());

		run.Do("click Race Again Button", "wait 1", "click Rookie Button");
		Assert.True(run.Active("Trophy"));
		Assert.Equal(nitrous, run.Get("TruckManager.nitrous"));
	}

	[Fact]
	public void A_loss_pays_5_and_a_quick_race_posts_to_the_trucks_board()
	{
		using Run run = Racing("Quick Race Button");
		string shown = Drive(run, "0.3", false);
		Assert.Contains("Result Label: YOU LOST", shown);
		Assert.Contains("Reward Label: Reward : 5 Pts", shown);
		Assert.Equal(495, run.Get("ShopMenu.instance.credits"));
		Assert.Equal("", run.Call("UnityEngine.PlayerPrefs", "GetString", "Pull 0 0 Completed", ""));
		Assert.StartsWith("[Leaderboard QuickRaceHurricane] 1.", run.Do("click Leaderboard Button"));
	}

	[Fact]
	public void The_review_request_comes_at_the_2nd_race_and_OK_pays_25_and_opens_the_store()
	{
		using Run run = Racing("Rookie Button", "\"ints\":{\"Played Sessions\":1},");
		Assert.Contains("[Message box] Like this game? Rate us for 25 free coins! (OK / Cancel)", Drive(run));
		Assert.Contains("[Store page]", run.Do("answer ok"));
		Assert.Equal(565, run.Get("ShopMenu.instance.credits"));
		Assert.Equal("True", run.Call("UnityEngine.PlayerPrefs", "GetString", "Has Reviewed", ""));
	}

	[Fact]
	public void Cancel_leaves_the_game_unreviewed_and_only_the_listed_counts_ask()
	{
		using Run run = Racing("Rookie Button", "\"ints\":{\"Played Sessions\":6},");
		Assert.Contains("[Message box]", Drive(run));
		run.Do("answer cancel");
		Assert.Equal(540, run.Get("ShopMenu.instance.credits"));
		Assert.Equal("False", run.Call("UnityEngine.PlayerPrefs", "GetString", "Has Reviewed", ""));
		run.Do("click Race Again Button", "wait 1", "click Action Button", "wait 6");
		Assert.DoesNotContain("[Message box]", Drive(run));
		Assert.Equal(8, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Played Sessions", 0));
	}

	[Fact]
	public void End_screen_buttons_go_back_to_their_menus_and_share_the_time_slip()
	{
		using Run run = Racing("Rookie Button");
		Drive(run);
		Assert.StartsWith("[Share] Time Slip: ", run.Do("click Share Button"));
		Assert.Contains("[Ads] banner hidden", run.Do("click Service Button"));
		run.Do("wait 1");
		Assert.Equal(0, run.Get("UnityEngine.Application.loadedLevel"));
		Assert.True(run.Active("Service Menu"));
		Assert.False((bool)run.Get("AdvertsManager.instance.isShowingAd"));

		run.Do("click Race Tab", "click Action Button", "wait 6");
		Drive(run);
		run.Do("click Main Menu Button", "wait 1");
		Assert.True(run.Active("Main Menu"));
	}

	[Fact]
	public void Exit_mid_race_restores_the_time_scale_and_the_camera_angle_is_kept_for_the_next_race()
	{
		using Run run = Racing("Quick Race Button");
		run.Do("click Camera Button");
		Assert.Equal(1, run.Get("CarFollowCamera.instance.currentCameraPosition"));
		run.Do("click Exit Button");
		Assert.Equal(1f, run.Get("UnityEngine.Time.timeScale"));
		run.Do("wait 1");
		Assert.Equal(0, run.Get("UnityEngine.Application.loadedLevel"));
		Assert.True(run.Active("Pull Menu"));

		run.Do("click Action Button", "wait 2");
		Assert.Equal(1, run.Get("CarFollowCamera.instance.currentCameraPosition"));
		run.Do("click Camera Button", "click Camera Button");
		Assert.Equal(0, run.Get("CarFollowCamera.instance.currentCameraPosition"));
	}

	[Fact]
	public void The_trucks_colour_controller_paints_its_own_body_material()
	{
		using Run run = Racing("Rookie Button");
		object colours = run.Script("Smokey(Clone)", "ColourController");
		object material = Run.Of(colours, "truckBodyRenderer.material");
		object paint = material.GetType().GetMethod("GetColor").Invoke(material, new object[] { "_Color" });
		Assert.Equal(0.8f, (float)Run.Of(paint, "b"));
		Assert.Equal(1f, (float)Run.Of(material.GetType().GetMethod("GetColor").Invoke(material, new object[] { "_SpecColor" }), "g"));
		Assert.Equal(0.8f, (float)Run.Of(material.GetType().GetMethod("GetColor").Invoke(material, new object[] { "_paintColor2" }), "b"));
		Assert.NotSame(Run.Of(colours, "truckBodyRenderer"), run.Get("Prefabs.smokey"));
	}
}
