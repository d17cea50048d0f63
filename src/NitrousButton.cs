/*
 * Passes the nitrous button's held state to the player truck. It shuts the button off once nitrous
 * runs out.
 */
using UnityEngine;

public class NitrousButton : MonoBehaviour
{
	public UISprite buttonImage;
	
	void OnPress(bool isPressed)
	{
		RaceController.instance.playerTruck.nitrousButtonPressed = isPressed;	
	}
	
	void Update()
	{
		// Once nitrous is at or below zero or usedNitrous reaches 100, the flag is cleared so a
		// held button stops boosting. The button goes grey and shows its normal sprite, and this
		// script disables itself so the check runs only once.
		if((RaceController.instance.playerTruck.nitrous<=0) || (RaceController.instance.playerTruck.usedNitrous>=100.0f)){
			buttonImage.color = Color.gray;
			RaceController.instance.playerTruck.nitrousButtonPressed = false;
			UIImageButton button = GetComponent<UIImageButton>();
			button.enabled = false;
			GetComponentInChildren<UISprite>().spriteName = button.normalSprite;	
			this.enabled = false;
			
		}
	}
}
