/*
 * Drives the attached RPMDial from TruckManager.fuel on a 0 to 100 scale, so fuel 50 gives 0.5.
 */
using UnityEngine;


public class ServiceMenuFuelStatus : MonoBehaviour
{
	private RPMDial dialScript;
	
	private int lastValue = -1;
	
	
	
	void Awake ()
	{
		dialScript = GetComponent<RPMDial>();
	}
	
	
	
	void Update ()
	{
		if (TruckManager.fuel != lastValue)
		{
			dialScript.normalisedValue = (TruckManager.fuel / 100f);
			lastValue = TruckManager.fuel;
		}
	}
}
