/*
 * Counts finished games in PlayerPrefs and offers a review prompt on the 2nd, 7th and 20th game
 * until the player accepts. Accepting adds 25 credits, opens the store review page and stores
 * hasReviewed. The credits property reads and writes PlayerPrefs directly on every access.
 */
using System;
using UnityEngine;
using Reign;

public class ReviewManager : MonoBehaviour
{
    public static ReviewManager instance;

    // How many coins has the player got?
    public int credits
    {
        get
        {
            // Reads PlayerPrefs on every get, defaulting to 500 when no value is stored; _credits
            // only caches the last value read or written.
            _credits = PlayerPrefs.GetInt ("Credits", 500);
            return _credits;
        }

        set
        {
            // Negative values are clamped before saving, e.g. setting -30 stores 0.
            _credits = value;

            if (_credits < 0)
            {
                _credits = 0;
            }

            PlayerPrefs.SetInt ("Credits", _credits);
            PlayerPrefs.Save ();
        }
    }

    /// <summary>
    /// Persisted as the string "True" or "False", matching Boolean.ToString and Boolean.Parse.
    /// </summary>
    public bool hasReviewed;

    private int numberOfPlays;
    private int _credits;

    #region Unity_Functions

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad (this.gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Only the surviving instance loads the counters.
        numberOfPlays = PlayerPrefs.GetInt ("Played Sessions", 0);
        hasReviewed = Boolean.Parse(PlayerPrefs.GetString("Has Reviewed", "False"));
    }

    #endregion

    #region Public_Methods

    public void GameFinished ()
    {
        numberOfPlays++;

        if (hasReviewed == false)
        {
            // Exact matches only, so prompts appear on the 2nd, 7th and 20th games and never after
            // the 20th.
            if (numberOfPlays == 2 || numberOfPlays == 7 || numberOfPlays == 20)
            {
                RequestReviewFromUser ();
            }
        }

        PlayerPrefs.SetInt("Played Sessions", numberOfPlays);
        PlayerPrefs.SetString("Has Reviewed", hasReviewed.ToString ());
    }

    #endregion

    #region Private_Methods

    void RequestReviewFromUser()
    {
        // The box reports back asynchronously to ReviewBoxCallback.
        MessageBoxManager.Show("Like this game?", "Rate us for 25 free coins!", MessageBoxTypes.OkCancel, ReviewBoxCallback);
    }

    void ReviewBoxCallback(MessageBoxResult boxResult)
    {
        // Cancel leaves hasReviewed false, so the next milestone prompts again.
        if (boxResult == MessageBoxResult.Ok)
        {

            MarketingDesc marketingSettings = new MarketingDesc();

            marketingSettings.Editor_URL = string.Empty;

            // iOS Settings
            marketingSettings.iOS_AppID = "YOUR_IOS_APP_ID";

            // Android Settings
            marketingSettings.Android_MarketingStore = MarketingStores.GooglePlay;
            marketingSettings.Android_GooglePlay_BundleID = "com.TelnoTra.DieselDragRacing";

            // Goes through the getter and then the setter: it reads PlayerPrefs, adds 25 and
            // saves, e.g. 500 becomes 525.
            credits += 25;

            MarketingManager.OpenStoreForReview(marketingSettings);
            hasReviewed = true;
            PlayerPrefs.SetString("Has Reviewed", hasReviewed.ToString ());
        }
    }

    #endregion
}
