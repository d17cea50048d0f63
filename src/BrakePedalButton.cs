/*
 * Swaps this object's sprite between a pressed and a released pedal image as the pointer goes down
 * and up; it changes nothing else.
 */
using UnityEngine;

public class BrakePedalButton : MonoBehaviour
{
	public static BrakePedalButton instance;
	
	UISprite ownSprite;
	
	void Awake()
	{
		instance = this;
		ownSprite = GetComponent<UISprite>();
	}
	
	void OnPress(bool buttonIsDown)
	{
		if(buttonIsDown){
			ownSprite.spriteName = "PedalPressed";
		}
		else{
			ownSprite.spriteName = "Pedal";	
		}
	}
}
