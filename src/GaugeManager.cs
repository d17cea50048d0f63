/*
 * Holds the RPM and boost dials for access through a static instance.
 */
using UnityEngine;

public class GaugeManager : MonoBehaviour
{
	public static GaugeManager instance;
	
	public RPMDial rpmDial;
	public RPMDial boostDial;
	
	void Awake()
	{
		instance = this;	
	}
}
