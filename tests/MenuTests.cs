using Xunit;

public class MenuTests
{
	[Fact]
	public void Each_button_opens_its_menu_and_hides_its_own_tab_and_Back_goes_back()
	{
		using Run run = new Run(Run.Prefs());
		foreach ((string button, string menu, string tab) in new[] { ("Race", "Pull Menu", "Race Tab"), ("Shop", "Shop Menu", "Shop Tab"), ("Service", "Service Menu", "Service Tab"), ("Leaderboards", "Leaderboards Menu", "Leaderboards Tab") })
		{
			run.Do("click " + button + " Button");
			Assert.True(run.Active(menu));
			Assert.False(run.Active("Main Menu"));
			Assert.False(run.Active(tab));
			Assert.True(run.Active("Menu Tabs"));
			run.Do("click Back Button");
			Assert.True(run.Active("Main Menu"));
			Assert.False(run.Active(menu));
		}

		run.Do("click Shop Button", "click Race Tab");
		Assert.True(run.Active("Pull Menu"));
		Assert.True(run.Active("Shop Tab"));
		run.Do("click Shop Tab", "click Engine Button", "wait 0.5");
		Assert.True((bool)run.Get("ShopMenu.instance.buttonCarousel.isInSubmenu"));
		run.Do("click Back Button", "wait 0.5");
		Assert.True(run.Active("Shop Menu"));
		Assert.False((bool)run.Get("ShopMenu.instance.buttonCarousel.isInSubmenu"));
		run.Do("click Back Button");
		Assert.True(run.Active("Main Menu"));
	}

	[Fact]
	public void Options_toggles_flip_their_ticks_and_sources_and_are_read_at_the_next_start()
	{
		string prefs = Run.Prefs();
		using (Run run = new Run(prefs))
		{
			run.Do("click Options Button");
			Assert.True(run.Active("Options Menu"));
			Assert.False(run.Active("Main Menu"));
			Assert.False(run.Active("Navigation Bar"));
			Assert.True(run.Active("Music Tick"));
			Assert.True(run.Active("Sound FX Tick"));
			run.Do("click Music Toggle", "click Sound FX Toggle");
			Assert.False(run.Active("Music Tick"));
			Assert.False(run.Active("Sound FX Tick"));
			Assert.False((bool)run.Get("SoundManager.instance.musicSource.isPlaying"));
			Assert.False((bool)run.Get("SoundManager.instance.soundEffectSource.enabled"));
			Assert.False((bool)run.Get("SoundManager.instance.truckEngineSource.enabled"));
			run.Do("click Close Options Button");
			Assert.False(run.Active("Options Menu"));
			Assert.True(run.Active("Main Menu"));
			Assert.True(run.Active("Navigation Bar"));
			run.Do("quit");
			Assert.True(run.ended);
		}
		using (Run run = new Run(prefs))
		{
			Assert.False((bool)run.Get("SoundManager.instance.musicEnabled"));
			run.Do("click Options Button", "click Music Toggle");
			Assert.True(run.Active("Music Tick"));
			Assert.False(run.Active("Sound FX Tick"));
			Assert.True((bool)run.Get("SoundManager.instance.musicSource.isPlaying"));
		}
	}

	[Fact]
	public void Free_coins_opens_and_closes_shows_the_offer_wall_and_adds_earned_currency_once()
	{
		using Run run = new Run(Run.Prefs());
		run.Do("click Free Coins Button");
		Assert.True(run.Active("Free Coins Menu"));
		Assert.False(run.Active("Main Menu"));
		Assert.False(run.Active("Navigation Bar"));
		Assert.Contains("[Tapjoy] OfferWall shown", run.Do("click Offer Wall Button"));
		run.Call("Prime31.Tapjoy", "Earn", 120);
		run.Do("wait 2");
		Assert.Equal(620, run.Get("ShopMenu.instance.credits"));
		Assert.Contains("[Tapjoy] OfferWall shown", run.Do("click Offer Wall Button"));
		Assert.Equal(620, run.Get("ShopMenu.instance.credits"));
		run.Do("click Close Free Coins Button");
		Assert.False(run.Active("Free Coins Menu"));
		Assert.True(run.Active("Main Menu"));
		Assert.True(run.Active("Navigation Bar"));
	}

	[Fact]
	public void Leaderboards_menu_opens_the_current_trucks_board_and_the_achievements()
	{
		string prefs = Run.Prefs("{\"strings\":{\"Truck States\":\"True?True><False?False><=\"}}");
		using (Run run = new Run(Run.Prefs()))
		{
			run.Do("click Leaderboards Button", "wait 0.1");
			Assert.False(run.Active("Leaderboard Button"));
			Assert.Contains("[Achievements] none yet", run.Do("click Achievements Button"));
		}
		using (Run run = new Run(prefs))
		{
			run.Do("click Leaderboards Button", "wait 0.1");
			Assert.Contains("[Leaderboard QuickRaceHurricane] no times yet", run.Do("click Leaderboard Button"));
		}
	}

	[Fact]
	public void Input_mapper_shows_the_key_or_axis_pressed()
	{
		using Run run = new Run(Run.Prefs());
		Assert.Contains("Input Mapper: Key/Button pressed A", run.Do("key A", "show"));
		Assert.Contains("Input Mapper: Axis 3 of value 0.8", run.Do("axis Axis3 0.8", "show"));
		Assert.Contains("Input Mapper: Axis 3 of value 0.8", run.Do("axis Axis3 0.2", "show"));
	}
}
