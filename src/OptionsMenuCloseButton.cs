/*
 * While this component is enabled, the main menu and navigation bar stay hidden; disabling it
 * shows them again, and a click deactivates the options menu.
 */
using UnityEngine;

public class OptionsMenuCloseButton : MonoBehaviour 
{
	public GameObject optionsMenuObject;
	public GameObject navigationBarObject;
	public GameObject mainMenuObject;

    private void OnEnable()
    {
        mainMenuObject.SetActive(false);
        navigationBarObject.SetActive(false);
    }

    private void OnDisable()
    {
        mainMenuObject.SetActive(true);
        navigationBarObject.SetActive(true);
    }

	private void OnClick() 
	{
		optionsMenuObject.SetActive(false);
	}
}
