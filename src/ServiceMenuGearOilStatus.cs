/*
 * Sets a light sprite from TruckManager.gearOil, only when the value changes: below 10 is red,
 * below 66 is yellow, and anything else is green.
 */
using UnityEngine;


public class ServiceMenuGearOilStatus : MonoBehaviour
{
	public UISprite lightSprite;
	
	private int lastValue = -1;
	
	
	
	void Update ()
	{
		if (TruckManager.gearOil != lastValue)
		{
			if (TruckManager.gearOil < 10)
			{
				lightSprite.spriteName = "Red_Light";
			}
			else if (TruckManager.gearOil < 66)
			{
				lightSprite.spriteName = "Yellow_Light";
			}
			else
			{
				lightSprite.spriteName = "Green_Light";
			}
			
			
			lastValue = TruckManager.gearOil;
		}
	}
}
