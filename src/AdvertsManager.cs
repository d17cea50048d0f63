using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertsManager : MonoBehaviour {
	//Must be singleton because it persists
	public static AdvertsManager instance = null;
	
	public bool isShowingAd;
	
	/// <summary>
	/// True only when Unity Ads is supported, initialised and has the rewarded video zone ready.
	/// </summary>
	public bool fullScreenAdvertReady {
		get {
			if (Advertisement.isSupported && Advertisement.isInitialized) {
				return Advertisement.IsReady("rewardedVideoZone");
			}
			else {
				return false;
			}
		}
	}
	
	//Persistent player's money
	static int _credits;
	/// <summary>
	/// Same "Credits" key and 500 default as ShopMenu.credits, so both see the same balance.
	/// </summary>
	public static int credits {
		get {
			_credits = PlayerPrefs.GetInt("Credits",500);
			return _credits;
		}
		set {
			_credits = value;
			if (_credits < 0) _credits = 0;
			
			PlayerPrefs.SetInt("Credits",_credits);
			PlayerPrefs.Save();
		}
	}
	
	//The AD object we'll be creating and using	
	static Reign.Ad reignAdmobAd;
	
	void Awake() {
        // The object survives scene loads; duplicate copies made by later scenes destroy
        // themselves.
        if (instance == null) {//If we're the first, make it a singleton
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else { //Otherwise, destroy
			Destroy (gameObject);
			// Return keeps the duplicate from running any more of Awake.
			return;
		}
    }
	
	void Start() {
		//Initialise Unity Ads
		UnityAdsInitialise();
		
		//Initialise Reign
		ReignAdMobInitialise();
	}
	
	//AdMob requires no external calls for the init and show, just the request
	//All of the handling is done by Reign!
	void ReignAdMobInitialise() {
		//Create an AdDesc object to hold all of the details about the ad AND platform
		Reign.AdDesc adDesc = new Reign.AdDesc();

		// Banner starts hidden; ShowAdvert makes it visible.
		adDesc.Testing = false; //No test ads :)
		adDesc.Visible = false; //Don't display!

		//Pass it the delegate that gets called when we receive an event back from Reign
		adDesc.EventCallback = adEvent;
		
		//Editor API and Gravity
		adDesc.Editor_AdAPI = Reign.AdAPIs.iAd_AdMob;
		adDesc.Editor_AdGravity = Reign.AdGravity.BottomRight;
		
		//iOS API and Gravity
		adDesc.iOS_AdAPI = Reign.AdAPIs.iAdOnly;
		adDesc.iOS_iAd_AdGravity = Reign.AdGravity.BottomRight;
	
		//Android API and Gravity
		adDesc.Android_AdAPI = Reign.AdAPIs.AdMobOnly;
		adDesc.Android_AdMob_UnitID = "YOUR_ADMOB_UNIT_ID";
		adDesc.Android_AdMob_AdGravity = Reign.AdGravity.BottomRight;
		adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.Banner_320x50;
		
		//Call CreateAd and pass it our AdDesc and a CreateAd callback
		//to get a message sent back to us once the Ad is created
		reignAdmobAd = Reign.AdManager.CreateAd(adDesc, adCreatedCallback);
	}
	
	void UnityAdsInitialise() {
		if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
        else {
            Debug.Log("UnityAds not supported on this platform.");
        }
	}
	
	//Shows a rewarded video; when it finishes, rewards credits or performs the service menu action
	public void ShowInterstitialAdvert(bool fromServiceMenu = false) {
		if (Advertisement.isSupported && Advertisement.isInitialized) {
			if (Advertisement.IsReady("rewardedVideoZone")){			
				// Cleared before each show so this request can pay out once.
				hasReceivedAwardSinceLastRequest = false;
				// Stored so the callback knows whether to reward the service menu or credits.
				watchingFullscreenFromServiceMenu = fromServiceMenu;
				
				var options = new ShowOptions {
						resultCallback = result => {
							// Only a fully watched video rewards; skipped or failed shows give
							// nothing.
							if (result == ShowResult.Finished && !hasReceivedAwardSinceLastRequest) {
								if (watchingFullscreenFromServiceMenu) {
									ServiceMenu.instance.PerformButtonAction(true);
								}
								else {
									// A watched video gives 25 credits, also used by the shop's ad
									// items.
									credits += 25;
								}
								
								hasReceivedAwardSinceLastRequest = true;
								
								watchingFullscreenFromServiceMenu = false;
							}
						}
					};
			
				// Shows the rewarded zone whose readiness was checked above.
				Advertisement.Show("rewardedVideoZone",options);
			}
		}
	}
	
	static bool watchingFullscreenFromServiceMenu;
		
	//To prevent flooding the game with money, only one reward is given per request
	static bool hasReceivedAwardSinceLastRequest;
	
	//Show the advert
	public void ShowAdvert() {
		// Assumes the banner was created in Start before this is called.
		reignAdmobAd.Visible = true;
		reignAdmobAd.Refresh(); //Always refresh, to prevent glitch
		
		isShowingAd = true;
	}
	
	//Hide the advert
	public void HideAdvert() {
		// Skipped when the banner isn't shown, so a repeat hide does nothing.
		if (isShowingAd) {
			reignAdmobAd.Visible = false;
			
			isShowingAd = false;
		}
	}
	
	//Callback to show whether or not the ad was created OK
	void adCreatedCallback(bool succeeded) {
	}
	
	//Events coming back from Reign
	void adEvent(Reign.AdEvents adEvent, string eventMessage) {
	}
}
