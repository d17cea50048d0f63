using UnityEngine;

public class RaceEndScreenNavigationButton : MonoBehaviour
{
	// Hook this up with the inspector per button to determine where
	// it should be going
	public NavigationMenuType menuToReturnTo = NavigationMenuType.Main;
	
	void OnClick()
	{
		// Clicks are ignored while the controls fade out. Loads scene 0 with the chosen menu.
		if(!RaceEndScreen.instance.fadingOutGameControls){	
			if(AdvertsManager.instance!=null){
				AdvertsManager.instance.HideAdvert();
			}
			NavigationManager.currentMenu = menuToReturnTo;
			FadeManager.instance.SwitchLevel(0);
		}
	}
}
