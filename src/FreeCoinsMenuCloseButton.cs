/*
 * While this component is enabled, the main menu and navigation bar stay hidden; disabling it
 * shows them again, and a click deactivates the coins menu.
 */
using UnityEngine;

public class FreeCoinsMenuCloseButton : MonoBehaviour
{
	public GameObject coinsMenuObject;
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
		coinsMenuObject.SetActive(false);
	}
}
