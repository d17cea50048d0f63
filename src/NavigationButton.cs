/*
 * On click, asks the navigation manager to switch to this button's menu type.
 */
using UnityEngine;

public class NavigationButton : MonoBehaviour 
{
	public NavigationMenuType buttonType;

	private void OnClick()
	{
		NavigationManager.instance.SwitchMenu(buttonType);
	}
}
