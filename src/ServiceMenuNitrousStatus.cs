/*
 * Drives the attached RPMDial from TruckManager.nitrous on a 0 to 400 scale, so nitrous 200 gives
 * 0.5.
 */
using UnityEngine;


public class ServiceMenuNitrousStatus : MonoBehaviour
{
	private RPMDial dialScript;
	
	private float lastValue = -1;
	
	
	
	void Awake ()
	{
		dialScript = GetComponent<RPMDial>();
	}
	
	
	
	void Update ()
	{
		if (TruckManager.nitrous != lastValue)
		{
			dialScript.normalisedValue = (TruckManager.nitrous / 400f);
			lastValue = TruckManager.nitrous;
		}
	}
}
