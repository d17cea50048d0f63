/*
 * Exposes an inspector-assigned distance label through a static instance.
 */
using UnityEngine;

public class DistanceIndicator : MonoBehaviour
{
	public static DistanceIndicator instance;
	
	public UILabel distanceLabel;
	
	void Awake()
	{
		instance = this;	
	}
}
