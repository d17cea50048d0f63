/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;


public class CarRotator : MonoBehaviour
{
	
	
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
		
	}
}
