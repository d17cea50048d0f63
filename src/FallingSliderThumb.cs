/*
 * Makes a slider sink back toward zero whenever its thumb isn't held.
 */
using UnityEngine;

public class FallingSliderThumb : MonoBehaviour
{
	public float dropRate = 2.0f;
	
	bool isPressed = false;
	UISlider parentSlider;
	
	void Awake()
	{
		// The parent object must carry the UISlider.
		parentSlider = transform.parent.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isPressed && parentSlider.sliderValue>0){
			// At dropRate 2 a full slider at 1 empties in half a second.
			parentSlider.sliderValue -= dropRate * Time.deltaTime;
		}				
		
	}
	
	void OnPress(bool pressed)
	{
		isPressed = pressed;	
	}
}
