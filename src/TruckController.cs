using UnityEngine;

/// <summary>
/// Drives one truck, player or AI, each frame from a smoothed pedal through rpm, gear and speed.
/// </summary>
public class TruckController : MonoBehaviour 
{
	[Header("Setup")]
	public Transform smokePoint;
	public Transform flamePoint;
	public ScoreCentralScoreboard scoreboardName;

	[Header("Runtime Variables")]
	public float nitrous;
	public bool isAi;
	public bool canDrive;
	public bool raceFinished;
	public bool truckHasMoved;
	public bool turboSoundPlayed;
	public bool nitrousButtonPressed;
	public float usedNitrous;
	public float totalHp;
	
	private WheelManager wheelManager;
	private SmokeManager smokeManager;
	private FlameManager flameManager;
	private float targetSpeed;
	private float currentSpeed;
	private float targetGasPedalValue;
	private float currentGasPedalValue;
	private int currentGear;
	private float currentRpm;
	private float adjustedHp;
	private float adjustedNitrous;

	private void Awake()
	{
		wheelManager = GetComponent<WheelManager>();
	}

	private void Start() 
	{
		smokeManager = GetComponentInChildren<SmokeManager>();
		flameManager = GetComponentInChildren<FlameManager>();

		if(flameManager != null)
			flameManager.gameObject.SetActive(false);

		// Without hp values totalHp stays at its serialized value and the adjusted curves are
		// never evaluated.
		if(TruckManager.hpValues == null)
			return;

		totalHp = 0f;

		for(int i = 0; i < TruckManager.hpValues.Length; i++)
		{
			// Each hp entry gets all three consumable modifiers plus a random spread of -0.15 to
			// 0.3, so totalHp differs slightly every race.
			totalHp += TruckManager.hpValues[i] + (TruckManager.fuelHpModifier + TruckManager.engineOilHpModifier + TruckManager.gearOilHpModifier) + Random.Range(-0.15f, 0.3f);
		}

		if(isAi)
		{
			// Always makes an AI opponent beatable
			if(!PullMenu.isQuickPull)
				totalHp = TruckManager.totalOpponentHp;

			// Spread is -4% to +2%, so for 300 hp the opponent lands between 288 and 306.
			totalHp += Random.Range(-totalHp * 0.04f, totalHp * 0.02f);

			Debug.Log("Opponent HP: " + totalHp);

			// The AI always starts with a full tank of nitrous whatever the player has.
			nitrous = 100f;
		}
		else
		{
			Debug.Log("Player HP: " + totalHp);
		}

		// If the curves are missing adjustedHp and adjustedNitrous stay zero, so targetSpeed is
		// zero and the truck never moves.
		if(PullMenu.hpAdjustmentCurve != null)
			adjustedHp = PullMenu.hpAdjustmentCurve.Evaluate(totalHp);

		if(PullMenu.nitrousAdjustmentCurve != null)
			adjustedNitrous = PullMenu.nitrousAdjustmentCurve.Evaluate(totalHp);
	}

	/// <summary>
	/// Only sets the target; the actual pedal value is smoothed towards it in LateUpdate.
	/// </summary>
	public void SetGasPedal(float newPedalValue)
	{
		targetGasPedalValue = newPedalValue;
	}

	private void LateUpdate() 
	{
		// AI activates nitrous based on its own hp
		if(isAi)
		{
			// The AI always holds full throttle until it finishes.
			targetGasPedalValue = 1;

			// Distance to the finish line to inform strategies
			float distanceToFinishLine = Vector3.Distance(RaceController.instance.aiStartPoint.position, transform.position);

			// Lets the AI play with different race strategies
			if(totalHp > 400)
			{
				// Above 400 hp the flag is only ever set, never cleared, so nitrous stays
				// requested until the race ends.
				if(currentSpeed > 60f)
				{
					nitrousButtonPressed = true;
				}
			}
			else if(totalHp > 335)
			{
				// Smarter AI!
				if(distanceToFinishLine > RaceController.instance.raceDistance * 0.2f)
				{
					nitrousButtonPressed = true;
				}
			}
			else if(totalHp > 280)
			{
				// Nitrous is used out a bit faster
				if(distanceToFinishLine > RaceController.instance.raceDistance * 0.5f)
				{
					nitrousButtonPressed = true;
				}
			}
			else if(totalHp > 210)
			{
				// Spreads nitrous use more evenly
				if(currentSpeed > 60f && usedNitrous < totalHp * 0.2f)
				{
					nitrousButtonPressed = true;
				}
				else
				{
					nitrousButtonPressed = false;
				}
			}
			else
			{
				// Hoards nitrous using it only when up to the desired top speed
				if(currentSpeed > 60f && usedNitrous < totalHp * 0.1f)
				{
					nitrousButtonPressed = true;
				}
				else
				{
					nitrousButtonPressed = false;
				}
			}
			
			// Checks for race completion
			if(!raceFinished)
			{
				// Distance is measured from the AI start point, so the AI finishes once it has
				// travelled raceDistance.
				if(distanceToFinishLine >= RaceController.instance.raceDistance)
				{
					// We multiply the race time by an estimated multiplier
					// as the AI appears to finish faster than it should.
					// We therefore show a time that is closer to what it should be
					float multiplier = 1.5f;
					RaceController.instance.aiFinishTime = (Time.realtimeSinceStartup - RaceController.instance.raceStartTime) * multiplier;
					Debug.Log("AI Finished in " + RaceController.instance.aiFinishTime + " virtual seconds");
					raceFinished = true;
				}
			}
		}

		// Slow down after finish line
		if(raceFinished)
		{
			// Applies to both player and AI, so the truck coasts to a stop after finishing.
			targetGasPedalValue = 0;
			nitrousButtonPressed = false;
		}

		// Our current gas pedal value is interpolated towards the target for smoother transition
		currentGasPedalValue = Mathf.Lerp(currentGasPedalValue, targetGasPedalValue, Time.deltaTime * 3);

		// Sets the smoke value according to our pedal's current value
		if(smokeManager != null)
			smokeManager.SetNormalisedSmoke(currentGasPedalValue);

		// Our target RPM is affected by our current gas pedal value, but restricted to 8000 RPM
		float targetRpm = Mathf.Clamp(8000f * currentGasPedalValue, 0f, 8000f);

		// Sets a holding RPM if the race has finished. The higher currentGear is the longer it takes to reach the target RPM.
		if(raceFinished)
			currentRpm = Mathf.Lerp(currentRpm, targetRpm, Time.deltaTime * 5f);
		else
			currentRpm = Mathf.Lerp(currentRpm, targetRpm, Time.deltaTime / ((1 + currentGear) * 0.6f));

		// Gear up if we've reached the target rpm
		if(canDrive && currentGear < 5 && currentRpm > 6500f)
		{
			// Dropping rpm to 5000 on upshift leaves a 1500 rpm gap, so each gear must rev up
			// again before the next shift.
			currentGear++;
			currentRpm = 5000f;
		}

		// Change down if we're going too slow
		if(canDrive && currentGear > 0 && currentRpm < 800f)
		{
			// Setting 1000 keeps rpm above the 800 threshold, so only one downshift happens per
			// frame.
			currentGear--;
			currentRpm = 1000f;
		}

		if(canDrive)
		{
			// Our target speed is based on our RPM, multiplied by our cached HP value
			targetSpeed = (currentRpm / 1000f) * adjustedHp;

			// Change target speed depending on whether nitrous is activated or not
			if(nitrousButtonPressed)
			{
				// Make sure we're above our min speed, have enough nitrous, and haven't used up our nitrous allowance
				if(currentSpeed > 50f && nitrous > 0 && usedNitrous < 100)
				{
					targetSpeed = targetSpeed + adjustedNitrous;
					nitrous = nitrous - Time.deltaTime / 3f * 100f;
					usedNitrous = usedNitrous + Time.deltaTime / 3f * 100f;

					// Show the flames if we're using nitrous
					if(flameManager != null && !flameManager.gameObject.activeSelf)
						flameManager.gameObject.SetActive(true);
				}
				else if(flameManager != null && flameManager.gameObject.activeSelf)
				{
					// No boost without speed, nitrous or allowance, so no flames either
					flameManager.gameObject.SetActive(false);
				}
			}
			else
			{
				// Hide the flames
				if(flameManager != null && flameManager.gameObject.activeSelf)
					flameManager.gameObject.SetActive(false);
			}
			
			// To make our movement smooth...
			currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, Time.deltaTime * 3f);
			
			// We slowly move our truck forwards by the currentSpeed value in metres per second
			transform.Translate(0, -currentSpeed * Time.deltaTime, 0);

			// Set the wheel movement speed relative to our current speed.
			// Assuming a 38"/0.9652m diameter tire, the formula dist / (PI*diameter) * 360 gives us the degree
			// to rotate per second to see how the tire would roll for given speed in meters per second
			wheelManager.wheelMovementSpeed = currentSpeed * 9.240247f;
		}

		// Play turbo sound effect if the truck isn't AI driven and has surpassed 4000 RPM
		if(!isAi && !turboSoundPlayed && currentRpm >= 4000)
		{
			// Plays once per truck lifetime because turboSoundPlayed is never reset.
			SoundManager.instance.PlaySoundEffect(3);
			turboSoundPlayed = true;
		}

		// Update our dials and sounds if not AI, and if our dials exist
		if(!isAi && GaugeManager.instance != null)
		{
			SoundManager.instance.PlayEngineAtRpm(currentRpm);

			GaugeManager.instance.rpmDial.normalisedValue = currentRpm / 8000f;
			// Boost reaches its maximum reading of 0.40625 at 4000 rpm and stays there above it.
			GaugeManager.instance.boostDial.normalisedValue = 0.40625f * Mathf.Clamp01(currentRpm/4000f);
		}
	}
}
