using UnityEngine;

// This script keeps the balance label updated

public class ShopMenuBalanceLabel : MonoBehaviour {
	//Label that we're updating
	UILabel labelScript;
	
	//Last value of money
	int lastValue = -1;
	
	void Awake() {
		//Get the label from the UI
		labelScript = GetComponent<UILabel>();
	}
	
	void Update() {
		//Just update the lable with the value of the money property
		if (ShopMenu.instance.credits != lastValue) {
			labelScript.text = ShopMenu.instance.credits.ToString();
			
			lastValue = ShopMenu.instance.credits;
		}
	}
}
