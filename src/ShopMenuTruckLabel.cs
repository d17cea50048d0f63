using UnityEngine;

// This script is part of a hiearchy of scripts that controls the customisation menu.
// This script labels the mods page with the name of the current truck

public class ShopMenuTruckLabel : MonoBehaviour {
	string lastValue;
	UILabel labelScript;
	
	void Awake() {
		labelScript = GetComponent<UILabel>();
	}
	
	void Update() {
		// Label changes only when the truck subcategory changes, which UpdateTruckManager sets.
		if (ShopMenu.instance.currentTruckSubcategory != lastValue) {
			labelScript.text = ShopMenu.instance.currentTruckSubcategory.ToUpper();
			
			lastValue = ShopMenu.instance.currentTruckSubcategory;
		}
	}
}
