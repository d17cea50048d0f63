/*
 * Runs the service screen. It fills an item carousel with the sprites of the selected category,
 * shows the name, cost and action label of the current item, and applies purchases to the static
 * TruckManager levels. Category buttons call ChangeCategory, which sets the index and rebuilds the
 * carousel. Update redraws the labels only when the carousel index differs from lastItemIndex, so
 * setting that field to -1 forces a redraw. Indices 0 to 3 stand for fuel, engine oil, gear oil
 * and nitrous in both Update and PerformButtonAction, so serviceCategories must be ordered that
 * way.
 */
using UnityEngine;


public class ServiceMenu : MonoBehaviour
{
	public static ServiceMenu instance;
	
	public UIAtlas serviceItemsAtlas;
	
	public ItemCarousel itemCarousel;
	
	public UILabel itemNameLabel;
	public UILabel itemCostLabel;
	public UILabel serviceActionButtonLabel;
	
	public ServiceMenuCategory[] serviceCategories;
	
	
	// The GameObject which represents the purchase service
	public GameObject actionButtonObject;
	public GameObject advertActionButtonObject;
	
	
	private int currentCategoryIndex;
	
	
	// Keep track of when the item changes so we don't request a new label on every frame
	private int lastItemIndex = -1;
	
	
	
	
	
	void Awake ()
	{
		// Each instance that wakes overwrites the static; ServiceMenuCategoryButton reaches the
		// menu through it.
		instance = this;
	}
	
	
	
	void OnEnable ()
	{
		// The atlas is assigned before the carousel is refilled with sprite names.
		itemCarousel.carouselItemsAtlas = serviceItemsAtlas;
		
		UpdateServiceMenu();
	}
	
	
	
	void Update ()
	{
		if (itemCarousel.currentItem != lastItemIndex)
		{
			ServiceMenuItem item = serviceCategories[currentCategoryIndex].items[itemCarousel.currentItem];
			
			itemNameLabel.text = item.name.ToUpper();
			itemCostLabel.text = item.cost + " PTS";
			
			
			// cost is stored as text and must hold an integer, because int.Parse throws otherwise.
			int itemCost = int.Parse(item.cost);
			
			if (itemCost > ShopMenu.instance.credits)
			{
				// Shows the shortfall as a negative number: cost 250 with 100 credits gives
				// "-150". The button objects are left as they are.
				serviceActionButtonLabel.text = (ShopMenu.instance.credits - itemCost).ToString();
			}
			else
			{
				bool showDefaultButton = true;
				
				// Fluids count as full at 100 and nitrous at 400, the same scales the status dials
				// divide by.
				if (currentCategoryIndex == 0 && TruckManager.fuel >= 100)
				{
					serviceActionButtonLabel.text = "FULL";
				}
				else if (currentCategoryIndex == 1 && TruckManager.engineOil >= 100)
				{
					serviceActionButtonLabel.text = "FULL";
				}
				else if (currentCategoryIndex == 2 && TruckManager.gearOil >= 100)
				{
					serviceActionButtonLabel.text = "FULL";
				}
				else if (currentCategoryIndex == 3 && TruckManager.nitrous >= 400)
				{
					serviceActionButtonLabel.text = "FULL";
				}
				else
				{
					serviceActionButtonLabel.text = "PURCHASE";
					// Only a purchasable item whose level is not full reaches this branch, which
					// lets advert items show the advert button.
					showDefaultButton = false;
				}
				
				if (showDefaultButton)
				{
					if (!actionButtonObject.activeSelf)
						actionButtonObject.SetActive(true);
					
					if (advertActionButtonObject.activeSelf)
						advertActionButtonObject.SetActive(false);
				}
				else
				{
					if (item.isAdItem)
					{
						if (actionButtonObject.activeSelf)
							actionButtonObject.SetActive(false);
						
						if (!advertActionButtonObject.activeSelf)
							advertActionButtonObject.SetActive(true);
					}
					else
					{
						if (!actionButtonObject.activeSelf)
							actionButtonObject.SetActive(true);
						
						if (advertActionButtonObject.activeSelf)
							advertActionButtonObject.SetActive(false);
					}
				}
			}
			
			lastItemIndex = itemCarousel.currentItem;
		}
	}
	
	
	
	
	/// <summary>
	/// When fromAdvert is true, the credit check and the deduction are both skipped.
	/// </summary>
	public void PerformButtonAction (bool fromAdvert = false)
	{
		if (ShopMenu.instance.currentTruck == null)
			return;
		
		// Determine which item has been selected
		ServiceMenuItem item = serviceCategories[currentCategoryIndex].items[itemCarousel.currentItem];
		
		// The level is checked again inside each branch, so a full level returns before anything
		// is charged or saved.
		if (fromAdvert || int.Parse(item.cost) <= ShopMenu.instance.credits)
		{
			// The purchase button is now context sensitive depending on which
			// category is selected - this small block determines which ServiceType should
			// be applied, then adjusts the stats (if required) for the player and applies the
			// new values to the currently active player controller
			if (currentCategoryIndex == 0)
			{
				if (TruckManager.fuel >= 100)
					return;
				
				// The level is set to the item's amount, not added to it.
				TruckManager.fuel = item.amount;
				TruckManager.fuelHpModifier = item.hpModifier;
				
				if (!fromAdvert)
					ShopMenu.instance.credits -= int.Parse(item.cost);
			}
			else if (currentCategoryIndex == 1)
			{
				if (TruckManager.engineOil >= 100)
					return;
				
				TruckManager.engineOil = item.amount;
				TruckManager.engineOilHpModifier = item.hpModifier;
				
				if (!fromAdvert)
					ShopMenu.instance.credits -= int.Parse(item.cost);
			}
			else if (currentCategoryIndex == 2)
			{
				if (TruckManager.gearOil >= 100)
					return;
				
				TruckManager.gearOil = item.amount;
				TruckManager.gearOilHpModifier = item.hpModifier;
				
				if (!fromAdvert)
					ShopMenu.instance.credits -= int.Parse(item.cost);
			}
			else if (currentCategoryIndex == 3)
			{
				if (TruckManager.nitrous >= 400)
					return;
				
				// Nitrous has no HP modifier, unlike the three fluid categories.
				TruckManager.nitrous = item.amount;
				
				if (!fromAdvert)
					ShopMenu.instance.credits -= int.Parse(item.cost);
			}
			
			
			// Saves the state and plays the sound after an accepted purchase, including one for a
			// category index outside 0 to 3.
			ShopMenu.instance.SaveTruckEngineState();
			
			// Forces the next Update to redraw the labels, for example to show "FULL".
			lastItemIndex = -1;
			
			SoundManager.instance.PlaySoundEffect(SoundEffectType.EngineRunning);
		}
	}
	
	
	
	public void ChangeCategory (ServiceMenuCategoryType newCategory)
	{
		// The enum is cast straight to an array index, so its values must match the order of
		// serviceCategories.
		currentCategoryIndex = (int) newCategory;
		
		lastItemIndex = -1;
		
		UpdateServiceMenu();
	}
	
	
	
	void UpdateServiceMenu ()
	{
		itemCarousel.ClearItems();
		
		for (int i=0; i<serviceCategories[currentCategoryIndex].items.Length; i++)
		{
			itemCarousel.AddItem(serviceCategories[currentCategoryIndex].items[i].spriteName);
		}
		
		itemCarousel.ApplyAddedCarouselItems();
		
		lastItemIndex = -1;
	}
}
