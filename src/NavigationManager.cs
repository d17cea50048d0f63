/*
 * Shows one menu at a time: items matching currentMenu are activated with their tab sprite hidden,
 * and all others are deactivated with their sprite shown. Because currentMenu is static, it
 * outlives scene loads, so Start reopens the menu chosen last. Back closes the shop carousel's
 * submenu when one is open, and otherwise returns to Main.
 */
using UnityEngine;

public class NavigationManager : MonoBehaviour
{
	public static NavigationManager instance;
	public static NavigationMenuType currentMenu = NavigationMenuType.Main;
	public UIGrid menuButtonGrid;
	public NavigationMenuItem[] menuItems;

	private void Awake()
	{
		instance = this;

		Debug.Log("Menu is " + currentMenu.ToString());
		
		// Open shop to force-load atlas
		NavigationMenuType targetMenu = currentMenu;
		// SwitchMenu overwrites currentMenu, so the saved value is put back for Start to apply.
		SwitchMenu(NavigationMenuType.Shop);
		currentMenu = targetMenu;
	}

	private void Start()
	{
		SwitchMenu(currentMenu);
	}

	public void SwitchMenu(NavigationMenuType menuToSwitchTo)
	{
		if(menuToSwitchTo == NavigationMenuType.Back)
		{
			Back();
		}
		else
		{
			currentMenu = menuToSwitchTo;

			// The menu button grid is hidden only on the Main menu.
			if(currentMenu == NavigationMenuType.Main)
				menuButtonGrid.gameObject.SetActive(false);
			else
				menuButtonGrid.gameObject.SetActive(true);

			// Every item whose type matches is shown, so two items with the same type would both
			// appear.
			for(int i = 0; i < menuItems.Length; i++)
			{
				if(menuItems[i].menuType == menuToSwitchTo)
				{
					menuItems[i].menuObject.SetActive(true);

					// Items may have no button sprite, and those are skipped.
					if(menuItems[i].menuButtonSprite != null)
						menuItems[i].menuButtonSprite.gameObject.SetActive(false);
				}
				else
				{
					menuItems[i].menuObject.SetActive(false);
					
					if(menuItems[i].menuButtonSprite != null)
						menuItems[i].menuButtonSprite.gameObject.SetActive(true);
				}
			}
		}
	}

	private void Back()
	{
		// If we're currently focused on a submenu via the carousel, go back to main
		if(currentMenu == NavigationMenuType.Shop && ShopMenu.instance != null && ShopMenu.instance.buttonCarousel.isInSubmenu)
		{
			ShopMenu.instance.Back();
		}
		else
		{
			// If we're in a sub menu, go back to the main menu
			SwitchMenu(NavigationMenuType.Main);
		}
	}
}
