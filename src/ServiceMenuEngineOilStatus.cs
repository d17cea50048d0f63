/*
 * Sets a light sprite from TruckManager.engineOil, only when the value changes: below 10 is red,
 * below 66 is yellow, and anything else is green.
 */
using UnityEngine;


public class ServiceMenuEngineOilStatus : MonoBehaviour
{
	public UISprite lightSprite;
	
	private int lastValue = -1;
	
	
	
	void Update ()
	{
		if (TruckManager.engineOil != lastValue)
		{
			if (TruckManager.engineOil < 10)
			{
				lightSprite.spriteName = "Red_Light";
			}
			else if (TruckManager.engineOil < 66)
			{
				lightSprite.spriteName = "Yellow_Light";
			}
			else
			{
				lightSprite.spriteName = "Green_Light";
			}
			
			
			lastValue = TruckManager.engineOil;
		}
	}
}
