using UnityEngine;

//This script handles all of the shop and truck data for the whole game, 
// including truck state, engine, and part selection and level, and saving in playerprefs

public class ShopMenu : MonoBehaviour {
	//
	//Instance
	//
	public static ShopMenu instance;
	
	public UIAtlas shopItemsAtlas; //Sprite atlas containing the images of all the shop items
	
	public ItemCarousel itemCarousel; //The 3D carousel that the shop items go on
	public ButtonCarousel buttonCarousel; //The 2D menu that has the buttons on
	public HPGraph itemGraph; //Graph of each item's worth in HP added to your engine
	
	public UILabel itemNameLabel; //Name of the item
	public UILabel itemCostLabel; //Cost of the item
	public UILabel shopActionButtonLabel; //The action button's label, i.e. INSTALL/INSTALLED/SELECT/SELECTED/PURCHASE
	
	public GameObject iapNotificationWindowObject; //The iap notification window; put a label with your error message in as a child
	public GameObject selectionPanelObject; //The item selection panel (this gets hidden when the iap window pops up)
	
	public ShopMenuCategory[] shopCategories; //All the shop categories and subcategories. Fill this in in the inspector.
	
	private int currentSubCategoryIndex; //The subcategory that we're selecting from at the moment
	
	//
	//Truck data
	//
	[HideInInspector]
	public string currentTruckName = "NONE"; //The name of the currently selected truck
	[HideInInspector]
	public string currentTruckSubcategory = "NONE"; //The type/subcategory of the currently selected truck
	
	ShopMenuItem _currentTruck; //The shop item for the currently selected truck

	/// <summary>
	/// Setting this is the only place that swaps per-truck state: the outgoing truck's parts and
	/// engine state are saved under its subcategory before the new one's are loaded, so the order
	/// below matters. Assigning null saves the old truck and loads nothing.
	/// </summary>
	public ShopMenuItem currentTruck {
		get {
			return _currentTruck;
		}
		set {
			// Saving must run while _currentTruck still points at the old truck, because the save
			// keys come from GetSubCategoryForCurrentTruck.
			if (_currentTruck != null) { //If we're setting a new truck, we should save the part selection and engine state for the old one
				SaveItemStatesForCurrentTruck();
				SaveEngineStateForCurrentTruck();
				// Only one truck is installed at a time; the flag is cleared here and set on the
				// new truck below.
				_currentTruck.isInstalled = false;
			}
			
			_currentTruck = value;
			
			if (_currentTruck != null) { //If we're selecting a new truck, we should load the part selection and engine state associated with that subcategory
				// Set before loading so the truck counts as installed when UpdateTruckManager sums
				// installed items' HP.
				_currentTruck.isInstalled = true;
				LoadItemStatesForCurrentTruck();
				LoadEngineStateForCurrentTruck();
			}
			
			// Runs on every assignment, including null, so the truck purchased and installed flags
			// in PlayerPrefs follow the selection.
			SaveTruckStates(); //Since we know states have changed, save
		}
	}
	
	int _credits;
	/// <summary>
	/// Reads through to PlayerPrefs on every get, so it shares the "Credits" key with
	/// AdvertsManager.credits and sees changes made there. A new player starts with 500.
	/// </summary>
	public int credits {
		get {
			_credits = PlayerPrefs.GetInt("Credits",500);
			return _credits;
		}
		// Negative totals clamp to 0, so subtracting more than the balance leaves 0 rather than a
		// debt.
		set {
			_credits = value;
			if (_credits < 0) _credits = 0;
			
			PlayerPrefs.SetInt("Credits",_credits);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// -1 never matches a carousel index, so setting it forces Update to refresh the labels and
	/// graph on the next frame.
	/// </summary>
	int lastItemIndex = -1; //The last index of the currently selected item in the carousel, to decide when to update the panel and HP graph
	int currentCategoryIndex = -1; //Index of the the shop category that we're at the moment
	
	void Awake() {
		instance = this;
		
		// Resets the time scale in case the previous scene left the game paused or slowed.
		Time.timeScale = 1.0f;
		
		//Run through the shop items and look for missing HP values
		for (int i = 0; i < shopCategories.Length; i++) {
			for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					// Points IAP items only add credits and never change the engine, so they are
					// allowed to have no HP values.
					if (!shopCategories[i].subCategories[j].items[k].isPointsIap) {
						if (shopCategories[i].subCategories[j].items[k].deltaHpValues == null ||
							shopCategories[i].subCategories[j].items[k].deltaHpValues.Length == 0) {
							//Item has no HP values, so create blank ones and raise an error
							shopCategories[i].subCategories[j].items[k].deltaHpValues = new float[6];
							// Six blank values keep the graph and HP sums from going out of range;
							// the loops assume every item has six values.
							Debug.LogError("Item "+shopCategories[i].subCategories[j].items[k].name+" is missing HP values");
						}
					}
				}
			}
		}
		
		// Awake and OnEnable both initialise, so the state is reloaded from PlayerPrefs whenever
		// the shop is shown again.
		Initialise();
	}
	
	void OnEnable() {
		//Copy atlas to carousel
		itemCarousel.carouselItemsAtlas = shopItemsAtlas;
		
		Initialise();
		UpdateShopMenu();
	}
		
	void Update() {
		// The labels are cleared on every frame while no category is open.
		if (currentCategoryIndex == -1) { //If we don't have a selected category, there's nothing to do
			itemCostLabel.text = string.Empty;
			itemNameLabel.text = string.Empty;
			return;
		}
		
		if (itemCarousel.currentItem != lastItemIndex) { //If the currently selected item has changed, we must change a bunch of information
			// Assumes the carousel index is inside the current subcategory's items; UpdateShopMenu
			// fills the carousel from that same array.
			ShopMenuItem item = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[itemCarousel.currentItem];
			
			itemNameLabel.text = item.name.ToUpper(); //Update name label
			
			//Update cost label
			if (item.isIap) { //Prefix with $ for IAP
				itemCostLabel.text = "$"+item.cost;
			}
			else if (item.isAdItem) { //Just write FREE for ad item
				itemCostLabel.text = "FREE";
			}
			else {
				itemCostLabel.text = item.cost+" PTS";
			}
			
			//Update action button label
			if (item.isPurchased) {
				//Installed or not installed
				if (item.isInstalled) {
					// Category 0 is the truck category throughout this class; trucks are selected,
					// parts are installed.
					if (currentCategoryIndex == 0) {
						shopActionButtonLabel.text = "SELECTED";
					}
					else {
						shopActionButtonLabel.text = "INSTALLED";
					}
				}
				else {
					if (currentCategoryIndex == 0) {
						shopActionButtonLabel.text = "SELECT";
					}
					else {
						shopActionButtonLabel.text = "INSTALL";
					}
				}
			}
			else {
				//Not purchased
				if (currentCategoryIndex != 0 && currentTruck == null) {
					//Currently trying to buy something that isn't a truck, with no truck installed
					shopActionButtonLabel.text = "SELECT TRUCK";
				}
				else if (item.isIap) {
					//Iap
					shopActionButtonLabel.text = "PURCHASE";
				}
				else if (item.isAdItem) {
					//Free item that depends on an ad to be shown
					if (AdvertsManager.instance.fullScreenAdvertReady) {
						// Ad items are earned by watching a rewarded video, so the button only
						// offers them while a video is ready.
						shopActionButtonLabel.text = "CASH IN";
					}
					else {
						shopActionButtonLabel.text = "UNAVAILABLE";
					}
				}
				else {
					//Not enough funds (it will display the missing amount then) or purchasable
					int itemValue = int.Parse(item.cost);
					
					if (itemValue > credits) {
						// Shows the shortfall as a negative number, e.g. cost 800 with 500 credits
						// shows -300.
						shopActionButtonLabel.text = (credits - itemValue).ToString();
					}
					else {
						shopActionButtonLabel.text = "PURCHASE";
					}
				}
			}
			
			//Update graph
			ShopMenuItem installedItem = GetInstalledPartInCurrentSubCategory();
			
			if (currentCategoryIndex == 0) {
				//Buying a truck
				if (currentTruck == null) {
					//There's no truck installed, so show the effect of the truck with respect to stock
					itemGraph.SetGraphValues(item.deltaHpValues,10.0f);
				}
				else {
					//There is a truck installed, so show the difference in the new truck and the current truck
					float[] graphValues = new float[6];
					
					// Graph shows the change against the current truck, e.g. 120 on the new truck
					// and 100 on the current one gives +20. Both arrays need at least as many
					// entries as the new item.
					for (int i = 0; i < item.deltaHpValues.Length; i++) {
						graphValues[i] = item.deltaHpValues[i] - currentTruck.deltaHpValues[i];
					}
					
					itemGraph.SetGraphValues(graphValues,10.0f);
				}
			}
			else {
				//This function will return null if there's no installed item in this subcategory
				if (installedItem == null) {
					//No installed item, so display the HP added by this item
					itemGraph.SetGraphValues(item.deltaHpValues,10.0f);
				}
				else {
					//Otherwise, display the difference in HP between this item and the currently installed part
					float[] graphValues = new float[6];
				
					// Shows the gain over the part already installed in this subcategory, so
					// selecting the installed part shows all zeros.
					for (int i = 0; i < item.deltaHpValues.Length; i++) {
						graphValues[i] = item.deltaHpValues[i] - installedItem.deltaHpValues[i];
					}

					itemGraph.SetGraphValues(graphValues,10.0f);
				}
			}
			
			lastItemIndex = itemCarousel.currentItem;
		}
	}
	
	//Returns the installed part in the currently selected subcategory
	ShopMenuItem GetInstalledPartInCurrentSubCategory() {
		// If several items are flagged installed, the last one in the array wins.
		ShopMenuItem item = null;
		
		// Needs a category to be open; with currentCategoryIndex at -1 this indexes out of range.
		for (int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
			if (shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].isInstalled) {
				item = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i];
			}
		}
		
		return item;
	}
	
	//Uninstalls all items in the currently selected subcategory
	void UninstallAllItemsInCurrentSubCategory() {
		for (int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
			shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].isInstalled = false;
		}
	}
	
	//Returns the subcategory of the currently selected truck
	public string GetSubCategoryForCurrentTruck() {
		// "none" doubles as the save key prefix, so engine state saved without a truck goes under
		// "none" keys.
		if (currentTruck == null) {
			return "none";
		}
		else {
			//Iterate through the trucks until we find the current truck
			for (int i = 0; i < 1; i++) {
				for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
					for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
						if (shopCategories[i].subCategories[j].items[k] == currentTruck) {
							return shopCategories[i].subCategories[j].name;
						}
					}
				}
			}
			
			//The current truck wasn't found in any truck subcategory
			return "none";
		}
	}
	
	//This methods returns true if there is an installed item in the chosen subcategory, using indexes
	public bool isInstalledItemInCategory(int categoryIndex, int subcategoryIndex) {
		// With no truck selected nothing counts as installed, even if parts carry stale flags.
		if (currentTruck == null) return false;
		
		for (int i = 0; i < shopCategories[categoryIndex].subCategories[subcategoryIndex].items.Length; i++) {
			if (shopCategories[categoryIndex].subCategories[subcategoryIndex].items[i].isInstalled) {
				return true;
			}
		}
		
		return false;
	}
	
	//This methods returns true if there is an installed item in the chosen subcategory, using a search string
	//It's used for the 'driveable trucks' - the search term is 'truck'
	public bool isInstalledItemContaining(string searchString) {
		if (currentTruck == null) return false;
		
		// Case-insensitive substring match against item names across every category.
		searchString = searchString.ToLower();
		
		for (int i = 0; i < shopCategories.Length; i++) {
			for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					if (shopCategories[i].subCategories[j].items[k].name.ToLower().Contains(searchString) &&
						shopCategories[i].subCategories[j].items[k].isInstalled) {
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	//This is used to force saving of the engine oil state without changing trucks
	public void SaveTruckEngineState() {
		SaveEngineStateForCurrentTruck();
	}
	
	//
	//Important functions
	//
	
	//Changes the category (i.e. Carburation) that we're looking at
	public void ChangeCategory(ShopMenuCategoryType newCategory, int subCategoryIndex) {
		// The enum value is used directly as the index into shopCategories, so the inspector order
		// must match ShopMenuCategoryType.
		currentCategoryIndex = (int)newCategory;
		// Passing -1 makes UpdateShopMenu rebuild the subcategory buttons and start from the first
		// subcategory.
		currentSubCategoryIndex = subCategoryIndex;
		
		lastItemIndex = -1;
		
		UpdateShopMenu();
	}
	
	//Returns to the main menu
	public void Back() {
		// -1 marks that no category is open; Update and UpdateShopMenu both check for it.
		currentCategoryIndex = -1;
		
		UpdateShopMenu();
		
		buttonCarousel.MoveToMainMenu();
	}
	
	//Perform an action for the currently selected button
	public void PerformButtonAction() {
		// Only valid while a category is open.
		ShopMenuItem item = shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[itemCarousel.currentItem];
		
		if (item.isPurchased) {
			//Play and install
			if (item.isInstalled) {
				//Already installed, nothing to do
			}
			else {
				if (currentCategoryIndex == 0) { //If it's a truck
					currentTruck = item; //Select
					SoundManager.instance.PlaySoundEffect(2);
				}
				else {
					// A subcategory holds at most one installed part, so the others are cleared
					// first.
					UninstallAllItemsInCurrentSubCategory(); //Remove the previous part we had on, if any
					item.isInstalled = true; //Install
					
					// Saving also pushes the new HP totals to TruckManager.
					SaveItemStatesForCurrentTruck();
					SoundManager.instance.PlaySoundEffect(2);
				}
			}
		}
		else {
			// Parts are stored per truck subcategory, so nothing but a truck can be bought with no
			// truck selected.
			if (currentTruck == null && currentCategoryIndex != 0) {
				//We can't install anything until we buy a truck (or select one if we already have one)
				return;
			}
			
			//Buy and install
			if (item.isIap) {
				if (PurchaseManager.canPurchase) {
					// The purchase finishes later, when PurchaseManager calls SetIAPItemPurchased.
					PurchaseManager.instance.PurchaseItem(item.iapIdentifier);
				}
				else {
					ShowIAPError("App Store connection failed, please restart the app and try again.");
				}
			}
			else if (item.isAdItem) {
				if (AdvertsManager.instance.fullScreenAdvertReady) {
					// The reward comes from the ad result callback in AdvertsManager; nothing is
					// unlocked here.
					AdvertsManager.instance.ShowInterstitialAdvert();
				}
				else {
					return;
				}
				

				SoundManager.instance.PlaySoundEffect(0);
			}
			else {
				int itemValue = int.Parse(item.cost);
				
				// Too few credits does nothing here; the button label already shows the shortfall.
				if (itemValue <= credits) {
					credits -= itemValue;
					item.isPurchased = true;
					
					// A bought truck is selected at once, which saves the old truck and loads this
					// one's parts.
					if (currentCategoryIndex == 0) {
						currentTruck = item;
					}
					
					// Truck flags and part flags are stored under separate keys, so both are
					// saved.
					SaveTruckStates();
										
					SaveItemStatesForCurrentTruck();
					
					SoundManager.instance.PlaySoundEffect(0);
				}
			}
		}
		
		// Forces the labels to refresh with the new purchased or installed state.
		lastItemIndex = -1;
	}
	
	//Shows an IAP error in the item selection panel
	public void ShowIAPError(string errorMessage) {
		// Inactive shops show no error, so the panel is never hidden while the shop is not on
		// screen.
		if (!gameObject.activeSelf)
			return;
		
		selectionPanelObject.SetActive(false);
		
		iapNotificationWindowObject.SetActive(true);
		// Expects a UILabel somewhere under the notification window.
		iapNotificationWindowObject.GetComponentInChildren<UILabel>().text = errorMessage;
	}
	
	//Called by the PurchaseManager to notify that an item has been purchased
	public void SetIAPItemPurchased(string purchasedIapIdentifier) {
		//The identifier is compared in lower case, so the items' IAP identifiers must be lower case too
		purchasedIapIdentifier = purchasedIapIdentifier.ToLower();
		
		for (int i = 0; i < shopCategories.Length; i++) {
			for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					ShopMenuItem item = shopCategories[i].subCategories[j].items[k];
					
					// Stops at the first item with a matching identifier.
					if (item.iapIdentifier == purchasedIapIdentifier) {
						if (item.isPointsIap) {
							//Add some points
							credits += item.pointsIapAmount;
						}
						else {
							//Set the item to purchased
							item.isPurchased = true;
							
							// Part purchases are kept per truck subcategory, so an IAP part counts
							// as bought only for the current truck's subcategory.
							SaveItemStatesForCurrentTruck(); 
							
							lastItemIndex = -1;
						}
						
						return;
					}
				}
			}
		}
	}
	
	//Called by PurchaseManager when it inits, to state which items have already been bought
	public void UpdateIapStatus() {
		//Update the state of each IAP item
		for (int i = 0; i < shopCategories.Length; i++) {
			for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					ShopMenuItem item = shopCategories[i].subCategories[j].items[k];
					
					if (item.isIap && !item.isPointsIap) { //We don't want to do this for points IAPs
						//Already bought IAP items become regular items costing 150 points
						if (PurchaseManager.instance.HasPurchasedItem(item.iapIdentifier)) {
							// Once bought through IAP, the item becomes a 150-point points item
							// for the other trucks.
							item.cost = "150";
							item.isIap = false;
						}
						else {
							// Not yet bought IAP items are reset so stale saved flags can't unlock
							// them.
							item.isPurchased = false;
						}
					}
				}
			}
		}
	}
	
	/*
	 * Returns a random truck prefab (NOT game object!) for other scripts to use
	 * Must instantiate prefab before use!
	 */
	public GameObject GetRandomTruckPrefab() {
		// Picks a subcategory first, then an item in it, so each subcategory has the same chance
		// whatever its size.
		int subcatIndex = Random.Range(0,shopCategories[0].subCategories.Length);
		int itemIndex = Random.Range(0,shopCategories[0].subCategories[subcatIndex].items.Length);
		
		return shopCategories[0].subCategories[subcatIndex].items[itemIndex].gameObjectReference;
	}
	
	/*
	 * Updates the truck manager script (which other scripts can access statically) to give these values to other scripts
	 * HP values take into consideration the upgraded items, plus all other performance stuffs
	 */
	void UpdateTruckManager() {
		// With no truck, TruckManager keeps whatever it held last.
		if (currentTruck == null)
			return;
		
		//First of all, calculate horsepower contribution
		int[] hp = new int[6];
		// Six slots, matching the six HP values per item.
		for (int i = 0; i < hp.Length; i++) {
			hp[i] = 0;
		}
		
		for (int i = 0; i < shopCategories.Length; i++) {
			for (int j = 0; j < shopCategories[i].subCategories.Length; j++) {
				for (int k = 0; k < shopCategories[i].subCategories[j].items.Length; k++) {
					// Trucks are items too, so the selected truck's own HP values go into the
					// total.
					if (shopCategories[i].subCategories[j].items[k].isInstalled) {
						//Just add this item's hp changes to the total
						for (int l = 0; l < hp.Length; l++) {
							//Remember to cast to int
							hp[l] += (int)shopCategories[i].subCategories[j].items[k].deltaHpValues[l];
						}
					}
				}
			}
		}
		
		// Gauge HP modifiers (fuel, oils) are not included; they are kept separately in
		// TruckManager.
		TruckManager.hpValues = hp;
		
		//Next up, send the state of the truck
		TruckManager.truckPrefab = currentTruck.gameObjectReference;
		
		//Change the readable vars too
		currentTruckName = currentTruck.name;
		currentTruckSubcategory = GetSubCategoryForCurrentTruck();
	}
	
	//Function to update the current truck and part loadout, and the overall initialisation for this script
	void Initialise() {
		// Loads the truck flags first; the first truck found installed then becomes current.
		LoadTruckStates();
		
		//Find if we have any item in the truck category we've bought, and select it
		bool truckSelected = false;
		
		for (int j = 0; j < shopCategories[0].subCategories.Length; j++) {
			for (int k = 0; k < shopCategories[0].subCategories[j].items.Length; k++) {
				if (truckSelected) {
					//Already selected the item we needed to, so un-install all the others, just to be sure
					shopCategories[0].subCategories[j].items[k].isInstalled = false;
				}
				else {
					if (shopCategories[0].subCategories[j].items[k].isInstalled) { //If this truck is installed, use it as the current truck
						// Assigning through the property loads that truck's parts and engine
						// state.
						currentTruck = shopCategories[0].subCategories[j].items[k];
						truckSelected = true;
					}
				}
			}
		}
		
		//If no item was installed, set currentTruck to null
		if (!truckSelected) {
			// Going through the property still saves any previously selected truck before clearing
			// it.
			currentTruck = null;
		}
		
		iapNotificationWindowObject.SetActive(false);
		
		Debug.Log("Initialised truck data");
	}
	
	void SaveEngineStateForCurrentTruck() {
		// Keys are per truck subcategory, so trucks in the same subcategory share engine state.
		string subcategory = GetSubCategoryForCurrentTruck();
		
		//Save all the engine state (but not horsepower contribution from guages!)
		//Save with the truck's subcategory
		PlayerPrefs.SetInt(subcategory+" Fuel",TruckManager.fuel);
		PlayerPrefs.SetInt(subcategory+" Engine Oil",TruckManager.engineOil);
		PlayerPrefs.SetInt(subcategory+" Gear Oil",TruckManager.gearOil);
		PlayerPrefs.SetFloat(subcategory+" Nitrous",TruckManager.nitrous);
		
		PlayerPrefs.SetInt(subcategory+" Fuel HP",TruckManager.fuelHpModifier);
		PlayerPrefs.SetInt(subcategory+" Engine Oil HP",TruckManager.engineOilHpModifier);
		PlayerPrefs.SetInt(subcategory+" Gear Oil HP",TruckManager.gearOilHpModifier);
		
		PlayerPrefs.Save();
	}
	
	void LoadEngineStateForCurrentTruck() {
		string subcategory = GetSubCategoryForCurrentTruck();
		
		//Load all the engine state (but not horsepower contribution from guages!)
		//Load with the truck's subcategory
		//Default to 100/400 for full stat
		TruckManager.fuel = PlayerPrefs.GetInt(subcategory+" Fuel",100);
		TruckManager.engineOil = PlayerPrefs.GetInt(subcategory+" Engine Oil",100);
		TruckManager.gearOil = PlayerPrefs.GetInt(subcategory+" Gear Oil",100);
		// Nitrous defaults to 400; the other gauges default to 100.
		TruckManager.nitrous = PlayerPrefs.GetFloat(subcategory+" Nitrous",400);
		
		TruckManager.fuelHpModifier = PlayerPrefs.GetInt(subcategory+" Fuel HP",0);
		TruckManager.engineOilHpModifier = PlayerPrefs.GetInt(subcategory+" Engine Oil HP",0);
		TruckManager.gearOilHpModifier = PlayerPrefs.GetInt(subcategory+" Gear Oil HP",0);
	}
	
	void SaveItemStatesForCurrentTruck() {
		if (currentTruck == null)
			return;
		
		//Save with the truck's subcategory
		PlayerPrefs.SetString(GetSubCategoryForCurrentTruck()+" Item States",SaveCurrentItemStatesToString());
		
		PlayerPrefs.Save();
		
		UpdateTruckManager();
	}
	
	void LoadItemStatesForCurrentTruck() {
		if (currentTruck == null)
			return;
		
		//Load with the truck's subcategory
		LoadItemStatesFromString(PlayerPrefs.GetString(GetSubCategoryForCurrentTruck()+" Item States",null));
		
		//Update to resource IAPs
		UpdateIapStatus();
		
		UpdateTruckManager();
	}
	
	void SaveTruckStates() {
		// Format: each item "purchased?installed>", each subcategory ends "<", the category ends
		// "=". E.g. one subcategory of two trucks gives "True?True>False?False><=".
		string dataString = string.Empty;
		
		//For each truck
		for (int j = 0; j < 1; j++) {
			for (int k = 0; k < shopCategories[j].subCategories.Length; k++) {
				for (int i = 0; i < shopCategories[j].subCategories[k].items.Length; i++) {
					dataString += shopCategories[j].subCategories[k].items[i].isPurchased.ToString();
					dataString += SEPARATOR_A;
					dataString += shopCategories[j].subCategories[k].items[i].isInstalled.ToString();
					dataString += SEPARATOR_B;
				}
				
				dataString += SEPARATOR_C;
			}
			
			dataString += SEPARATOR_D;
		}
		
		PlayerPrefs.SetString("Truck States",dataString);
		PlayerPrefs.Save();
	}
	
	void LoadTruckStates() {
		// Saved positions map to array indexes, so reordering trucks in the inspector moves saved
		// flags to other trucks.
		string dataString = PlayerPrefs.GetString("Truck States",null);
		
		if (string.IsNullOrEmpty(dataString)) {
			//For each truck
			for (int j = 0; j < 1; j++) {
				for (int k = 0; k < shopCategories[j].subCategories.Length; k++) {
					for (int i = 0; i < shopCategories[j].subCategories[k].items.Length; i++) {
						shopCategories[j].subCategories[k].items[i].isPurchased = false;
						shopCategories[j].subCategories[k].items[i].isInstalled = false;
					}
				}
			}
		}
		else {
			// Each split also yields a trailing empty string, which the empty checks below skip.
			string[] splitDataString = dataString.Split(SEPARATOR_D);
			
			for (int j = 0; j < 1; j++) {
				if (string.IsNullOrEmpty(splitDataString[j]))
					continue;
				
				string[] splitCategoryString = splitDataString[j].Split(SEPARATOR_C);
				
				for (int k = 0; k < splitCategoryString.Length; k++) {
					if (string.IsNullOrEmpty(splitCategoryString[k]))
						continue;
					
					string[] splitItemString = splitCategoryString[k].Split(SEPARATOR_B);
				
					for (int i = 0; i < splitItemString.Length; i++) {
						if (string.IsNullOrEmpty(splitItemString[i]))
							continue;
						
						string[] splitItemDataString = splitItemString[i].Split(SEPARATOR_A);
						
						// bool.Parse reads the text written by bool.ToString.
						shopCategories[j].subCategories[k].items[i].isPurchased = bool.Parse(splitItemDataString[0]);
						shopCategories[j].subCategories[k].items[i].isInstalled = bool.Parse(splitItemDataString[1]);
					}
				}
			}
		}
	}
	
	//Logic for updating the shop menu from the current category - creates the subcategory buttons, and loads the appropiate items in the carousel
	//Relies on the 'currentCategoryIndex' and 'currentSubCategoryIndex' fields
	void UpdateShopMenu() {
		//Without a selected category there is nothing to show
		if (currentCategoryIndex == -1) {
			itemCarousel.ClearItems();
			
			return;
		}
		
		// -1 means the category was just opened, so its subcategory buttons are rebuilt.
		if (currentSubCategoryIndex == -1) {			
			//Update the button's texts
			buttonCarousel.ClearSubMenuButtons();
			
			for (int i = 0; i < shopCategories[currentCategoryIndex].subCategories.Length; i++) {
				buttonCarousel.AddSubMenuButton(shopCategories[currentCategoryIndex].subCategories[i].name.ToUpper(),(ShopMenuCategoryType)currentCategoryIndex,i);
			}
			
			buttonCarousel.ApplyAddedButtons();
			
			buttonCarousel.MoveToSubMenu();
			
			// Set after building the buttons so the carousel below uses the first subcategory.
			currentSubCategoryIndex = 0; //Reset subcategory index to the first one
		}
		
		//Update the carousel items
		itemCarousel.ClearItems();
		
		for (int i = 0; i < shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items.Length; i++) {
			//Support both sprites and game objects
			if (shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].gameObjectReference == null) {
				// Items with no game object are shown as a sprite from the shop atlas.
				itemCarousel.AddItem(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].spriteName);
			}
			else {
				itemCarousel.AddItem(shopCategories[currentCategoryIndex].subCategories[currentSubCategoryIndex].items[i].gameObjectReference);
			}
		}
		
		itemCarousel.ApplyAddedCarouselItems();

		buttonCarousel.HighlightButton(currentSubCategoryIndex);
		
		// Forces Update to redraw the labels and graph for the new items.
		lastItemIndex = -1; //Sets the item to refresh in the update
	}
		
	//
	//Separation characters
	//
	const char SEPARATOR_A = '?';
	const char SEPARATOR_B = '>';
	const char SEPARATOR_C = '<';
	const char SEPARATOR_D = '=';
	
	//Save the states of all shop menu items for the current truck's subcategory
	string SaveCurrentItemStatesToString() {
		//Save item states (isPurchased and isInstalled)
		string dataString = string.Empty;
		
		//For each category
		for (int j = 1; j < shopCategories.Length; j++) {
			//For each subcategory
			for (int k = 0; k < shopCategories[j].subCategories.Length; k++) {
				//For each item
				for (int i = 0; i < shopCategories[j].subCategories[k].items.Length; i++) {
					dataString += shopCategories[j].subCategories[k].items[i].isPurchased.ToString();
					dataString += SEPARATOR_A;
					dataString += shopCategories[j].subCategories[k].items[i].isInstalled.ToString();
					dataString += SEPARATOR_B;
				}
				
				dataString += SEPARATOR_C;
			}
			
			dataString += SEPARATOR_D;
		}
		
		return dataString;
	}
	
	//Load the states of all shop menu items for the current truck's subcategory, from the result of the previous function
	void LoadItemStatesFromString(string savedItemData) {
		//Load item states (isPurchased and isInstalled)
		if (string.IsNullOrEmpty(savedItemData)) {
			//No saved data for this truck's subcategory, so create some blank data
			//For each category
			for (int j = 1; j < shopCategories.Length; j++) {
				//For each subcategory
				for (int k = 0; k < shopCategories[j].subCategories.Length; k++) {
					//For each item
					for (int i = 0; i < shopCategories[j].subCategories[k].items.Length; i++) {
						shopCategories[j].subCategories[k].items[i].isPurchased = false;
						shopCategories[j].subCategories[k].items[i].isInstalled = false;
						
						//We might as well initialise the HP change variables as well, if they're not there for some reason
						if (shopCategories[j].subCategories[k].items[i].deltaHpValues == null) {
							// Only null is replaced here; an empty array is replaced in Awake.
							shopCategories[j].subCategories[k].items[i].deltaHpValues = new float[6];
							Debug.LogError("Item "+shopCategories[j].subCategories[k].items[i].name+" is missing HP values");
						}
					}
				}
			}
		}
		else {
			//Otherwise, load all the data from the string
			string[] splitDataString = savedItemData.Split(SEPARATOR_D);
			
			//For each category
			for (int j = 0; j < splitDataString.Length; j++) {
				if (string.IsNullOrEmpty(splitDataString[j]))
					continue;
				
				string[] splitCategoryString = splitDataString[j].Split(SEPARATOR_C);
				
				//For each subcategory
				for (int k = 0; k < splitCategoryString.Length; k++) {
					if (string.IsNullOrEmpty(splitCategoryString[k]))
						continue;
					
					string[] splitItemString = splitCategoryString[k].Split(SEPARATOR_B);
					
					//For each item
					for (int i = 0; i < splitItemString.Length; i++) {
						if (string.IsNullOrEmpty(splitItemString[i]))
							continue;
						
						string[] splitItemDataString = splitItemString[i].Split(SEPARATOR_A);
						
						// Assumes the saved layout matches the current arrays; extra saved entries
						// would index out of range.
						shopCategories[j+1].subCategories[k].items[i].isPurchased = bool.Parse(splitItemDataString[0]);
						shopCategories[j+1].subCategories[k].items[i].isInstalled = bool.Parse(splitItemDataString[1]);
					}
				}
			}
		}
	}
}
