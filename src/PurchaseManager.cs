/*
 * Wraps Reign's InAppPurchaseManager for nine products. The first instance's Awake registers the
 * product IDs and initialises the store. The init callback sets the static canPurchase flag and
 * replays interrupted purchases. Buying, restoring and checking purchases each turn a product ID
 * string into the store's index first. Successful callbacks record the item through
 * ShopMenu.SetIAPItemPurchased, and failed buys show ShopMenu.ShowIAPError when a ShopMenu exists.
 */
using UnityEngine;
using Reign;
public class PurchaseManager : MonoBehaviour
{
    public static PurchaseManager instance = null;
    /// <summary>
    /// False until InitialisedCallback reports a successful store start; RestorePurchases does
    /// nothing while it is false.
    /// </summary>
    public static bool canPurchase;

    #region Unity_Functions

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the surviving instance initialises the store, so one set of callbacks is
            // registered.
            Initialise();
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    #endregion

    #region Public_Functions

    public void PurchaseItem(string iapIdentifier)
    {
        // An index of -1 means the ID is not among the registered products, so the purchase is not
        // attempted and an error is logged.
        int inAppIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(iapIdentifier);

        if (inAppIndex != -1)
        {
            // Try to purchase the item
            InAppPurchaseManager.MainInAppAPI.Buy(inAppIndex, BuyIapCallback);
        }
        else
        {
            Debug.LogError("Error: Tried to buy non-existent IAP!");
        }
    }

    public void RestorePurchases()
    {
        if (canPurchase)
        {
            // Restore ("unlock") previous purchases if the device is new or has deleted the app
            InAppPurchaseManager.MainInAppAPI.Restore(RestoreIapCallback);
        }
    }

    /// <summary>
    /// Returns the store's own purchased flag for a known ID. An unknown ID logs an error and
    /// returns false.
    /// </summary>
    public bool HasPurchasedItem(string iapIdentifier)
    {
        int inAppIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(iapIdentifier);

        if (inAppIndex != -1)
        {
            // Check to see if the item has been purchased
            bool inAppPurchased = InAppPurchaseManager.MainInAppAPI.IsPurchased(inAppIndex);
            return inAppPurchased;
        }

        Debug.LogError("Error: Checking purchase status of non-existent IAP!");
        return false;
    }

    #endregion

    #region Private_Functions

    void Initialise()
    {
        // Five consumable point packs that can be bought repeatedly and four non-consumable items
        // owned once; the index order here is what GetAppIndexForAppID maps IDs to.
        InAppPurchaseID[] tempIapIdsEditor = new InAppPurchaseID[9];
        tempIapIdsEditor[0] = new InAppPurchaseID("points250ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsEditor[1] = new InAppPurchaseID("points520ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsEditor[2] = new InAppPurchaseID("points1400ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsEditor[3] = new InAppPurchaseID("points3000ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsEditor[4] = new InAppPurchaseID("points6500ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsEditor[5] = new InAppPurchaseID("batturboddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsEditor[6] = new InAppPurchaseID("methddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsEditor[7] = new InAppPurchaseID("rockddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsEditor[8] = new InAppPurchaseID("s2camddr", InAppPurchaseTypes.NonConsumable);

        // The Apple Store list repeats the same IDs and types in the same order.
        InAppPurchaseID[] tempIapIdsAppleStore = new InAppPurchaseID[9];
        tempIapIdsAppleStore[0] = new InAppPurchaseID("points250ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsAppleStore[1] = new InAppPurchaseID("points520ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsAppleStore[2] = new InAppPurchaseID("points1400ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsAppleStore[3] = new InAppPurchaseID("points3000ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsAppleStore[4] = new InAppPurchaseID("points6500ddr", InAppPurchaseTypes.Consumable);
        tempIapIdsAppleStore[5] = new InAppPurchaseID("batturboddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsAppleStore[6] = new InAppPurchaseID("methddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsAppleStore[7] = new InAppPurchaseID("rockddr", InAppPurchaseTypes.NonConsumable);
        tempIapIdsAppleStore[8] = new InAppPurchaseID("s2camddr", InAppPurchaseTypes.NonConsumable);

        // Testing and ClearNativeCache are both turned off.
        InAppPurchaseDesc iapSettings = new InAppPurchaseDesc();
        iapSettings.Testing = false;
        iapSettings.ClearNativeCache = false;
        iapSettings.Editor_InAppIDs = tempIapIdsEditor;

        // iOS settings
        iapSettings.iOS_InAppPurchaseAPI = InAppPurchaseAPIs.AppleStore;
        iapSettings.iOS_AppleStore_InAppIDs = tempIapIdsAppleStore;
        iapSettings.iOS_AppleStore_SharedSecretKey = "YOUR_APPLE_SHARED_SECRET";

        // Android settings
        iapSettings.Android_InAppPurchaseAPI = InAppPurchaseAPIs.GooglePlay;
        // Android reuses the editor array, so Google Play sees the same nine products.
        iapSettings.Android_GooglePlay_InAppIDs = tempIapIdsEditor;
        iapSettings.Android_GooglePlay_Base64Key = "YOUR_GOOGLE_PLAY_BASE64_KEY";

        // Initialize the InAppPurchaseManager
        InAppPurchaseManager.Init(iapSettings, InitialisedCallback);
    }

    /// <summary>
    /// Success enables purchasing for the rest of the run. Failure leaves canPurchase false, and no
    /// interrupted purchases are awarded.
    /// </summary>
    void InitialisedCallback(bool succeeded)
    {
        // Check to see if the InAppPurchaseManager was able to be initialised
        canPurchase = succeeded;

        // Each purchase left unfinished from an earlier session is reported one at a time to
        // AwardInterruptedPurchases.
        if (canPurchase)
        {
            // Award any interrupted purchasing sessions
            InAppPurchaseManager.MainInAppAPI.AwardInterruptedPurchases(AwardInterruptedPurchases);
        }
    }

    /// <summary>
    /// Handles each interrupted purchase; IDs that don't resolve to a registered product are
    /// ignored without logging.
    /// </summary>
    void AwardInterruptedPurchases(string inAppID, bool succeeded)
    {
        int inAppIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(inAppID);

        if (inAppIndex != -1)
        {
            if (succeeded)
            {
                // Set the purchase status to true in the PlayerPrefs
                ShopMenu.instance.SetIAPItemPurchased(inAppID);
                // The item is recorded before this log, so ShopMenu.instance must exist when a
                // success arrives.
                Debug.Log("Interrupted purchase successful: " + inAppID);
            }
            else
            {
                // The failure popup needs a live ShopMenu; the error is logged either way.
                if (ShopMenu.instance != null)
                {
                    ShopMenu.instance.ShowIAPError("Purchase failed");
                }

                Debug.LogError("Error while purchasing item " + inAppID);
            }
        }
    }

    /// <summary>
    /// A buy counts only when it succeeded and carries a non-empty receipt. For example, succeeded
    /// true with an empty receipt takes the failure branch and shows "Purchase failed".
    /// </summary>
    void BuyIapCallback(string inAppID, string receipt, bool succeeded)
    {
        // Get the index of the purchased IAP
        int inAppIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(inAppID);

        if (inAppIndex != -1)
        {
            if (succeeded && !string.IsNullOrEmpty(receipt))
            {
                // Set the purchase status to true in the PlayerPrefs
                ShopMenu.instance.SetIAPItemPurchased(inAppID);

                Debug.Log("Product purchase successful: " + inAppID);
            }
            else
            {
                if (ShopMenu.instance != null)
                {
                    ShopMenu.instance.ShowIAPError("Purchase failed");
                }

                Debug.LogError("Error while purchasing item " + inAppID);
            }
        }
    }

    /// <summary>
    /// Called once per restored product. Failed restores and unknown IDs are dropped silently, with
    /// no popup or log.
    /// </summary>
    void RestoreIapCallback(string inAppID, bool succeeded)
    {
        // Get the index of the purchased IAP
        int inAppIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(inAppID);

        if (inAppIndex != -1)
        {
            if (succeeded)
            {
                // Set the purchase status to true in the PlayerPrefs
                ShopMenu.instance.SetIAPItemPurchased(inAppID);
                Debug.Log("Product restore successful: " + inAppID);
            }
        }
    }

    #endregion
}
