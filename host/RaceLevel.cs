/*
 * Builds the race level: track points, a race controller given the shadow, smoke and flame
 * templates from Prefabs, a follow camera with three views, the countdown, gauges, on-screen
 * controls and the end screen. The controls sit under one panel object that the end screen holds,
 * and the end screen's navigation buttons each name the menu to return to.
 */
using UnityEngine;
using static Make;

/// <summary>Level 1, the race, with the scripts and the inspector values that they read.</summary>
static class RaceLevel
{
	public static void Build()
	{
		GameObject track = Obj("Track");
		RaceController race = Obj("Race Controller").AddComponent<RaceController>();
		race.shadowPlanePrefab = Prefabs.shadowPlane;
		race.smokeObjectPrefab = Prefabs.smoke;
		race.flameObjectPrefab = Prefabs.flame;
		race.playerStartPoint = Point("Player Start", track, 0f, 0f, 0f);
		// The AI truck starts 6 units to the side along z, level with the player.
		race.aiStartPoint = Point("AI Start", track, 0f, 0f, 6f);
		// Trucks spawn facing -x; a quarter mile down the track.
		race.playerEndPoint = Point("Finish Line", track, -402f, 0f, 0f);

		CarFollowCamera follow = Obj("Main Camera").AddComponent<CarFollowCamera>();
		follow.gameObject.AddComponent<Camera>();
		// View takes offset x, y, z, then pitch and yaw: the first view sits at (8, 3, 0) with
		// rotation (10, 270, 0).
		follow.cameraPositions = new[] {
			View(8f, 3f, 0f, 10f, 270f), View(4f, 2f, -6f, 5f, 320f), View(-10f, 4f, -4f, 15f, 70f),
		};

		CountDownManager countdown = Obj("Countdown").AddComponent<CountDownManager>();
		// The countdown plays its beep and go clips through this AudioSource.
		countdown.gameObject.AddComponent<AudioSource>();
		countdown.countdownSound = new AudioClip("Countdown Beep");
		countdown.goSound = new AudioClip("Go");
		Label("Countdown Label", countdown.gameObject);

		GaugeManager gauges = Obj("Gauges").AddComponent<GaugeManager>();
		gauges.rpmDial = Dial("RPM Dial", gauges.gameObject);
		gauges.boostDial = Dial("Boost Dial", gauges.gameObject);

		GameObject controls = Obj("Game Controls");
		controls.AddComponent<UIPanel>();
		// The gas pedal is a UISlider with a sprite and a collider; "slide Gas Pedal 0.5" sets
		// sliderValue, which sends OnSliderChange to this object, where SliderHandler sits.
		UISlider gas = Button<UISlider>("Gas Pedal", controls);
		gas.gameObject.AddComponent<SliderHandler>();
		Button<FallingSliderThumb>("Gas Pedal Thumb", gas.gameObject);
		NitrousButton nitrous = Button<NitrousButton>("Nitrous Button", controls);
		nitrous.buttonImage = nitrous.GetComponent<UISprite>();
		// normalSprite copies the sprite name that Button set, "Nitrous Button".
		nitrous.gameObject.AddComponent<UIImageButton>().normalSprite = nitrous.buttonImage.spriteName;
		// The brake's sprite is renamed from the default "Brake Pedal" to "Pedal".
		Button<BrakePedalButton>("Brake Pedal", controls).GetComponent<UISprite>().spriteName = "Pedal";
		Button<CameraAngleToggleButton>("Camera Button", controls);
		Button<ExitGameButton>("Exit Button", controls);
		DistanceIndicator distance = Obj("Distance", controls).AddComponent<DistanceIndicator>();
		distance.distanceLabel = Label("Distance Label", distance.gameObject);

		RaceEndScreen end = Obj("Race End Screen").AddComponent<RaceEndScreen>();
		end.gameControlsObject = controls;
		end.backgroundOverlaySprite = Sprite("Overlay", end.gameObject, "Overlay");
		end.backgroundSprite = Sprite("Background", end.gameObject, "Time_Slip");
		end.timeDisplayLabel = Label("Time Label", end.gameObject);
		end.mphDisplayLabel = Label("Speed Label", end.gameObject);
		end.awardDisplayLabel = Label("Reward Label", end.gameObject);
		end.winLoseLabel = Label("Result Label", end.gameObject);
		end.navigationControlsObject = Obj("End Navigation", end.gameObject);
		// Each end-screen button carries the menu that it returns to: Main, Pull or Service.
		Button<RaceEndScreenNavigationButton>("Main Menu Button", end.navigationControlsObject).menuToReturnTo = NavigationMenuType.Main;
		Button<RaceEndScreenNavigationButton>("Race Again Button", end.navigationControlsObject).menuToReturnTo = NavigationMenuType.Pull;
		Button<RaceEndScreenNavigationButton>("Service Button", end.navigationControlsObject).menuToReturnTo = NavigationMenuType.Service;
		Button<ShareButton>("Share Button", end.navigationControlsObject);
		// The leaderboard button sits on the end screen itself, outside End Navigation, and is
		// flagged as the end-of-race button.
		LeaderboardButton leaderboard = Button<LeaderboardButton>("Leaderboard Button", end.gameObject);
		leaderboard.endOfRaceButton = true;
		end.leaderboardButtonObject = leaderboard.gameObject;
	}

	static CarFollowCameraPosition View(float x, float y, float z, float pitch, float yaw)
	{
		return new CarFollowCameraPosition { positionOffset = new Vector3(x, y, z), rotationOffset = new Vector3(pitch, yaw, 0f) };
	}
}
