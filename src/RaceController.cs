/*
 * Runs one drag race. Awake spawns the player and AI trucks with their smoke and flame effects and
 * points the camera at the player. Start starts the countdown, whose end calls CountDownFinished
 * to enable driving and poll for the finish line. RaceFinished hands the timing to RaceEndScreen,
 * whose sequence later calls AwardCredits to pay out and post the score. Static fields carry the
 * payout and time target set before this scene loads, and credits persist through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class RaceController : MonoBehaviour
{
	public static int currentRacePayout;
	/// <summary>
	/// Seconds the reported race duration must not exceed to win; compared in AwardCredits.
	/// </summary>
	public static float currentTimeTarget;

	[Header("Setup")]
	public GameObject shadowPlanePrefab;
	public GameObject smokeObjectPrefab;
	public GameObject flameObjectPrefab;
	
	public Transform aiStartPoint;
	public Transform playerStartPoint;
	public Transform playerEndPoint;
	
	[Header("Runtime Variables")]
	public TruckController playerTruck;
	public TruckController aiTruck;
	public float raceDistance;
	public float aiFinishTime;
	public float raceStartTime;
	public bool reachedTarget;
	
	/// <summary>
	/// creditsAwarded and scorePosted make payout and score posting one-shot even if AwardCredits
	/// runs again.
	/// </summary>
	bool creditsAwarded;
	bool scorePosted;
	
	public static RaceController instance = null;
	
	int _credits;
	/// <summary>
	/// Each read reloads from PlayerPrefs with 500 as the default, so "credits += n" reads the
	/// stored value, adds and saves it at once.
	/// </summary>
	public int credits{
		get{
			_credits = PlayerPrefs.GetInt("Credits", 500);
			return _credits;
		}
		set{
			_credits = value;
		    PlayerPrefs.SetInt("Credits", _credits);	
			PlayerPrefs.Save();
		}
	}
	
	void Awake()
	{
		instance = this;
		
		// Without a chosen truck, the scene returns to level 0 and skips all spawning.
		if(TruckManager.truckPrefab==null){
			Application.LoadLevel(0);
			return;
		}
		
		GameObject truckObject = GameObject.Instantiate(TruckManager.truckPrefab) as GameObject;
		truckObject.transform.position = playerStartPoint.position;
		// Both trucks get this same fixed orientation at their start points.
		truckObject.transform.rotation = Quaternion.Euler(270.0f, 270.0f, 0.0f);
		playerTruck = truckObject.GetComponent<TruckController>();
		playerTruck.isAi = false;
		playerTruck.nitrous = TruckManager.nitrous;
		
		GameObject smokeObject = GameObject.Instantiate(smokeObjectPrefab) as GameObject;
		// The effects are parented to the truck so they travel with it, and are placed at its own
		// smoke and flame points.
		smokeObject.transform.parent = truckObject.transform;
		smokeObject.transform.position = playerTruck.smokePoint.position;
		smokeObject.transform.rotation = playerTruck.smokePoint.rotation;
		
		GameObject flameObject = GameObject.Instantiate(flameObjectPrefab) as GameObject;
		flameObject.transform.parent = truckObject.transform;
		flameObject.transform.position = playerTruck.flamePoint.position;
		flameObject.transform.rotation = playerTruck.flamePoint.rotation;
		
		// AI truck spawning
		GameObject opponentTruckObject = GameObject.Instantiate(TruckManager.opponentTruckPrefab) as GameObject;
		opponentTruckObject.transform.position = aiStartPoint.position;
		opponentTruckObject.transform.rotation = Quaternion.Euler(270.0f, 270.0f, 0.0f);
		aiTruck = opponentTruckObject.GetComponent<TruckController>();
		aiTruck.isAi = true;	
		
		GameObject smokeObjectAi = GameObject.Instantiate(smokeObjectPrefab) as GameObject;
		smokeObjectAi.transform.parent = opponentTruckObject.transform;
		smokeObjectAi.transform.position = aiTruck.smokePoint.position;
		smokeObjectAi.transform.rotation = aiTruck.smokePoint.rotation;
		
		GameObject flameObjectAi = GameObject.Instantiate(flameObjectPrefab) as GameObject;
		flameObjectAi.transform.parent = opponentTruckObject.transform;
		flameObjectAi.transform.position = aiTruck.flamePoint.position;
		flameObjectAi.transform.rotation = aiTruck.flamePoint.rotation;
		
		// Straight-line distance, matched by the straight-line check in CheckForRaceEnd.
		raceDistance = Vector3.Distance(playerStartPoint.position, playerEndPoint.position);
		
		// This runs before CarFollowCamera.Start, which needs followTransform.
		Camera.main.GetComponent<CarFollowCamera>().followTransform = truckObject.transform;
	}
	
	IEnumerator Start()
	{
		// The one-second pause runs before the countdown appears.
		yield return new WaitForSeconds(1.0f);
		
		CountDownManager.instance.StartCountDown();
	}
	
	public void CountDownFinished()
	{
		playerTruck.canDrive = true;
		aiTruck.canDrive = true;
		// Real time is used because the game clock now runs at timeScaleModifier. RaceFinished
		// scales the difference back.
		raceStartTime = Time.realtimeSinceStartup;
		StartCoroutine(CheckForRaceEnd());
	}
	
	void RaceFinished()
	{
		// The player truck's raceFinished flag makes this run only once.
		if(!playerTruck.raceFinished){
		
			Time.timeScale = 1.0f;
			playerTruck.raceFinished = true;
			// Keeps remaining nitrous for the next race, and saves it under a key only when
			// TruckManager supplies one.
			TruckManager.nitrous = playerTruck.nitrous;	
			if(!string.IsNullOrEmpty(TruckManager.nitrousSavebackValue)){
				PlayerPrefs.SetFloat(TruckManager.nitrousSavebackValue, TruckManager.nitrous);
			}
			SoundManager.instance.PlaySoundEffect(4);
			// Ten real seconds at a modifier of 1.5 report as 15 s.
			RaceEndScreen.instance.raceDuration = (Time.realtimeSinceStartup - raceStartTime) * CountDownManager.timeScaleModifier;
			RaceEndScreen.instance.ExecuteRaceEndSequence();
			
		}
	}
	
	/// <summary>
	/// Checks once per frame and stops after the player passes raceDistance from the start point.
	/// </summary>
	IEnumerator CheckForRaceEnd()
	{
		while(true){
			float calculatedDistance = Vector3.Distance(playerStartPoint.position, playerTruck.transform.position);
			if(calculatedDistance>=raceDistance){		
				RaceFinished();		
				yield break;						
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void AwardCredits()
	{		
		// A win needs the duration within the time target, and either an AI truck not yet finished
		// or a time no worse than aiFinishTime.
		bool wonRace = RaceEndScreen.instance.raceDuration<=RaceController.currentTimeTarget &&
			(!instance.aiTruck.raceFinished || RaceEndScreen.instance.raceDuration<=instance.aiFinishTime);
		
		if(wonRace){
			
			if(!creditsAwarded){
				// Winning pays currentRacePayout and marks the pull complete. Losing pays a flat
				// 5, and RaceEndScreen shows the same amounts from reachedTarget.
				credits += currentRacePayout;
				reachedTarget = true;
				PullMenu.SetCurrentPullCompletion(true);
				creditsAwarded = true;
			}
			
		}
		else{
			
			if(!creditsAwarded){
				credits += 5;
				reachedTarget = false;
				creditsAwarded = true;
			}
			
		}
		
		// Posted whether the race was won or lost.
		if(!scorePosted){
			PostScoreToLeaderboard();
			scorePosted = true;
		}
	}
	
	void PostScoreToLeaderboard()
	{
		// A quick pull posts to the truck's own scoreboard, otherwise to the scoreboard PullMenu
		// selected.
		if(PullMenu.isQuickPull){
			ScoreCentral.instance.SendScore(RaceEndScreen.instance.raceDuration, playerTruck.scoreboardName);
		}
		else{
			ScoreCentral.instance.SendScore(RaceEndScreen.instance.raceDuration, PullMenu.currentScoreboard);
		}
	}
}
