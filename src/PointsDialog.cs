using UnityEngine;

public class PointsDialog : MonoBehaviour
{
	/// <summary>
	/// Static, so the dialog shows at most once per app session.
	/// </summary>
	public static bool hasChecked;

	public static PointsDialog instance = null;

	public GameObject mainMenuObject;
	public GameObject navigationBarObject;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		if(hasChecked)
		{
			// Already checked in entire session so we destroy the menu
			Destroy(base.gameObject);
		}
		else
		{
			// We've checked for this session, don't show to them again
			hasChecked = true;

			// If the player has less than 50 PTS, we show them this menu
			if(ShopMenu.instance.credits < 50)
			{
				// Tops the player up to exactly 50, so 30 becomes 50.
				int creditsToAdd = 50 - ShopMenu.instance.credits;
				ShopMenu.instance.credits += creditsToAdd;

				// Main menu and bar stay hidden until CloseDialog re-enables them.
				mainMenuObject.SetActive(false);
				navigationBarObject.SetActive(false);
			}
			else
			{
				// Destroy the menu after one time
				Destroy(base.gameObject);
			}
		}
	}

	public void CloseDialog()
	{
		// Re-enable menu objects
		mainMenuObject.SetActive(true);
		navigationBarObject.SetActive(true);

		// Finally close this dialog
		NGUITools.Destroy(base.gameObject);
	}
}
