/*
 * On click, asks the purchase manager to restore earlier purchases.
 */
using UnityEngine;

public class OptionsMenuRestorePurchasesButton : MonoBehaviour 
{
	private void OnClick()
	{
		PurchaseManager.instance.RestorePurchases();
	}
}
