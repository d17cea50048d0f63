/*
 * Drives the truck service tab through the Run harness. The first test buys the first truck with
 * seeded fluid levels, then checks item labels, button shading, warning lights and gauges. It then
 * buys fluids and confirms that the balance, gauges and saved PlayerPrefs follow. The second test
 * seeds too few credits and checks that a purchase only shows the shortfall.
 */
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Seeded levels: fuel 50 reads as a half-full gauge, engine oil 5 gives the red light and gear
	/// oil 40 the yellow one.
	/// </summary>
	const string levels = "\"Light Trucks Fuel\":50,\"Light Trucks Engine Oil\":5,\"Light Trucks Gear Oil\":40";

	static string Light(Run run, string name) { return (string)Run.Of(run.Script(name, "UISprite"), "spriteName"); }

	static float Dial(Run run, string name) { return (float)Run.Of(run.Script(name, "RPMDial"), "normalisedValue"); }

	[Fact]
	public void Service_sells_fluids_for_the_truck_and_its_lights_and_dials_follow_the_levels()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{" + levels + "},\"floats\":{\"Light Trucks Nitrous\":100}}"));
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Service Tab");
		string shown = run.Do("show");
		Assert.Contains("Item Name: DIESEL", shown);
		Assert.Contains("Item Cost: 20 PTS", shown);
		Assert.Contains("Action Label: PURCHASE", shown);
		Assert.Equal(1f, (float)Run.Of(run.Script("Diesel Button", "UISprite"), "color.r"));
		Assert.Equal(0.5f, (float)Run.Of(run.Script("Nitrous Button", "UISprite"), "color.r"));
		Assert.Equal("Red_Light", Light(run, "Engine Oil Light"));
		Assert.Equal("Yellow_Light", Light(run, "Gear Oil Light"));
		Assert.Equal(0.5f, Dial(run, "Fuel Gauge"));
		// Nitrous 100 reads as 0.25, a quarter of the 400 that the second test finds when no
		// nitrous is seeded.
		Assert.Equal(0.25f, Dial(run, "Nitrous Gauge"));

		// The default 500 less the 300 truck leaves 200, and the 20-point diesel brings it to 180.
		shown = run.Do("click Action Button", "show");
		Assert.Contains("Balance: 180", shown);
		Assert.Contains("Action Label: FULL", shown);
		Assert.Equal(1f, Dial(run, "Fuel Gauge"));
		Assert.Equal(100, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Fuel", 0));
		Assert.Contains("Action Label: FULL", run.Do("click Right Arrow", "wait 0.5", "show"));

		run.Do("click Gear Oil Button", "click Action Button");
		Assert.Equal("Green_Light", Light(run, "Gear Oil Light"));
		Assert.Equal(1f, (float)Run.Of(run.Script("Gear Oil Button", "UISprite"), "color.r"));
		Assert.Equal(0.5f, (float)Run.Of(run.Script("Diesel Button", "UISprite"), "color.r"));

		shown = run.Do("click Engine Oil Button", "click Right Arrow", "wait 0.5", "show");
		Assert.Contains("Item Name: SYNTHETIC OIL", shown);
		Assert.Contains("Video Label: Watch Video", shown);
		Assert.False(run.Active("Action Button"));
		run.Do("click Watch Video Button");
		Assert.Equal(100, run.Get("TruckManager.engineOil"));
		Assert.Equal(1, run.Get("TruckManager.engineOilHpModifier"));
		Assert.Equal("Green_Light", Light(run, "Engine Oil Light"));
		// 180 less the gear oil bought above gives 165, so the synthetic oil paid for by the video
		// cost no points.
		Assert.Contains("Balance: 165", run.Do("show"));
		Assert.Equal(1, run.Call("UnityEngine.PlayerPrefs", "GetInt", "Light Trucks Engine Oil HP", 0));
	}

	[Fact]
	public void An_unaffordable_service_shows_the_shortfall_and_sells_nothing()
	{
		using Run run = new Run(Run.Prefs("{\"ints\":{\"Credits\":320," + levels + "}}"));
		run.Do("click Shop Button", "click Trucks Button", "wait 0.5", "click Action Button", "click Service Tab", "click Nitrous Button");
		string shown = run.Do("click Action Button", "show");
		// 320 less the 300 truck leaves 20, and a shortfall of 20 means the nitrous costs 40; the
		// nitrous level stays unchanged.
		Assert.Contains("Action Label: -20", shown);
		Assert.Contains("Balance: 20", shown);
		Assert.Equal(400f, run.Get("TruckManager.nitrous"));
		Assert.Contains("Action Label: PURCHASE", run.Do("click Diesel Button", "show"));
	}
}
