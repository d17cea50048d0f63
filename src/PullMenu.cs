using UnityEngine;

public class PullMenu : MonoBehaviour 
{
	public static PullMenu instance;

	public static int currentPullCategoryNumber;
	public static int currentPullItemNumber;
	public static ScoreCentralScoreboard currentScoreboard = ScoreCentralScoreboard.QuickRaceHurricane;
	public static bool isQuickPull;
	public static bool currentRaceLocked;

	[Header("Setup")]
	public UIAtlas pullItemsAtlas;
	public ItemCarousel itemCarousel;
	public UILabel raceNameLabel;
	public UILabel raceEntryLabel;
	public UILabel racePayoutLabel;
	public UILabel raceActionButtonLabel;
	public UILabel raceLockedLabel;
	public GameObject raceLockedObject;
	public GameObject trophyObject;
	public GameObject buttonsObject;
	public GameObject infoPanelObject;
	public GameObject selectionPanelObject;
	public GameObject buyTruckPopupObject;

	[Header("Races")]
	public PullMenuCategory[] pullCategories;

	[Header("HP Adjustment")]
	public AnimationCurve hpCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public Vector4 curveValues = Vector4.zero;

	[Header("Nitrous Adjustment")]
	public AnimationCurve nitrousCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public Vector4 nitrousCurveValues = Vector4.zero;

	public static AnimationCurve hpAdjustmentCurve;
	public static AnimationCurve nitrousAdjustmentCurve;

	public bool applyCurveValues;
	public bool applyNitrousCurveValues;

	private int currentCategoryIndex;
	private int lastItemIndex = -1;

	/// <summary>
	/// Statics set here carry race settings into the race scene.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

	private void OnEnable() 
	{
		// Without a truck only the buy popup is shown and racing is blocked.
		if(ShopMenu.instance.currentTruck == null)
		{
			// Hide all gui
			buttonsObject.SetActive(false);
			infoPanelObject.SetActive(false);
			selectionPanelObject.SetActive(false);
			trophyObject.SetActive(false);

			// Show buy popup
			buyTruckPopupObject.SetActive(true);
		}
		else
		{
			// Hide buy popup
			buyTruckPopupObject.SetActive(false);

			// Show main gui
			buttonsObject.SetActive(true);
			infoPanelObject.SetActive(true);
			selectionPanelObject.SetActive(true);

			// Set new item carousel atlas with the pull atlas
			itemCarousel.carouselItemsAtlas = pullItemsAtlas;

			// Display everything last
			UpdatePullMenu();
		}
	}

	private void OnDisable()
	{
		// The lock is for the race on show here; the other menus share the carousel arrows.
		currentRaceLocked = false;
	}
	
	private void Update() 
	{
		if(itemCarousel.currentItem != lastItemIndex)
		{
			// currentItem must be in range of this category's items.
			var pullItem = pullCategories[currentCategoryIndex].items[itemCarousel.currentItem];
			currentPullCategoryNumber = currentCategoryIndex;
			currentPullItemNumber = itemCarousel.currentItem;
			trophyObject.SetActive(IsPullCompleted(currentPullCategoryNumber, currentPullItemNumber));
			raceNameLabel.text = pullItem.name.ToUpper();
			raceEntryLabel.text = pullItem.raceEntry + " PTS";
			racePayoutLabel.text = pullItem.racePayout + " PTS";

			if(IsCurrentPullUnlocked())
			{
				// These thresholds must match the amounts deducted when a race starts.
				if(TruckManager.gearOil < 4 || TruckManager.engineOil < 3 || TruckManager.fuel < 6)
					raceActionButtonLabel.text = "SERVICE";
				else if(ShopMenu.instance.credits < int.Parse(pullItem.raceEntry))
					raceActionButtonLabel.text = (ShopMenu.instance.credits - int.Parse(pullItem.raceEntry)).ToString();
				else
					raceActionButtonLabel.text = "RACE";
				
				currentRaceLocked = false;
				raceLockedObject.SetActive(false);
				raceLockedLabel.gameObject.SetActive(false);
			}
			else
			{
				raceActionButtonLabel.text = string.Empty;
				raceNameLabel.text = "LOCKED";
				// Only reached for category index 2 or more, so index - 1 is valid.
				raceLockedLabel.text = "Complete " + pullCategories[currentCategoryIndex-1].name + " Races To Unlock";
				currentRaceLocked = true;
				raceLockedObject.SetActive(true);
				raceLockedLabel.gameObject.SetActive(true);
			}

			lastItemIndex = itemCarousel.currentItem;
		}
	}

	private bool IsCurrentPullUnlocked()
	{
		// Quick pull categories
		if(currentCategoryIndex <= 1)
		{
			return true;
		}
		else
		{
			// Determine if we've completed all pulls in the previous category
			bool unlocked = true;
			int categoryIndex = currentCategoryIndex - 1;

			for(int i = 0; i < pullCategories[categoryIndex].items.Length; i++)
			{
				if(!IsPullCompleted(categoryIndex, i))
				{
					unlocked = false;
					break;
				}
			}

			return unlocked;
		}
	}

	// Gets whether the race was a win or not
	public static bool IsPullCompleted(int categoryIndex, int itemIndex)
	{
		// Unset keys default to "False", so unplayed races count as not completed.
		return bool.Parse(PlayerPrefs.GetString("Pull " + categoryIndex + " " + itemIndex + " Completed", bool.FalseString));
	}
	
	// Sets whether the race was a win or not
	public static void SetCurrentPullCompletion(bool state)
	{
		// Uses the statics set in Update, so it marks whichever race was last selected.
		PlayerPrefs.SetString("Pull " + currentPullCategoryNumber + " " + currentPullItemNumber + " Completed", state.ToString());
		PlayerPrefs.Save();
	}
	
	public void PerformButtonAction() 
	{
		// Return early if we don't have a truck
		if(ShopMenu.instance.currentTruck == null)
			return;

		// Do nothing if we don't have enough fuel, gear oil, or engine oil
		if(TruckManager.gearOil < 4 || TruckManager.engineOil < 3 || TruckManager.fuel < 6)
		{
		}
		else
		{
			var pullItem = pullCategories[currentCategoryIndex].items[itemCarousel.currentItem];

			// Return early when we don't have enough money
			if(ShopMenu.instance.credits < int.Parse(pullItem.raceEntry))
				return;
			
			// Deduct
			ShopMenu.instance.credits -= int.Parse(pullItem.raceEntry);
			
			// Set raceparams
			RaceController.currentRacePayout = int.Parse(pullItem.racePayout);

			// Fallback for timer malfunction
			if(pullItem.raceTimeTarget <= 0)
				pullItem.raceTimeTarget = 30;

			RaceController.currentTimeTarget = pullItem.raceTimeTarget;

			// Deduct trackside
			TruckManager.fuel -= 6;
			TruckManager.gearOil -= 4;
			TruckManager.engineOil -= 3;

			// Set nitrous amount
			TruckManager.nitrousSavebackValue = ShopMenu.instance.GetSubCategoryForCurrentTruck() + " Nitrous";

			// Save engine state
			ShopMenu.instance.SaveTruckEngineState();
			
			// Set random opponent model
			TruckManager.opponentTruckPrefab = ShopMenu.instance.GetRandomTruckPrefab();
			TruckManager.totalOpponentHp = pullItem.totalOpponentHp;
			currentScoreboard = pullItem.scoreboard;

			// Determine if this race is a quick race
			isQuickPull = currentCategoryIndex == 0;

			// Load level
			hpAdjustmentCurve = hpCurve;
			nitrousAdjustmentCurve = nitrousCurve;
			FadeManager.instance.SwitchLevel(Scenes.Race);
		}
	}

	public void ChangeCategory(PullMenuCategoryType newCategory)
	{
		// Category type values must match indexes into pullCategories.
		currentCategoryIndex = (int)newCategory;
		
		// Force change of item
		lastItemIndex = -1;
		
		// Update menu
		UpdatePullMenu();
	}

	private void UpdatePullMenu()
	{
		// Rebuilds the carousel from scratch and returns to the first item.
		itemCarousel.ClearItems();
		
		for(int i = 0; i < pullCategories[currentCategoryIndex].items.Length; i++)
		{
			itemCarousel.AddItem(pullCategories[currentCategoryIndex].items[i].spriteName);
		}
		
		// Update created visuals
		itemCarousel.ApplyAddedCarouselItems();
		
		// Resets index and causes change in next update
		lastItemIndex = -1;
	}
}
