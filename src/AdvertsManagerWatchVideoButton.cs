/*
 * Drives a rewarded-video button: each frame the label shows whether a video is ready, and a click
 * starts it, passing the service-menu flag so the reward goes to that menu instead of credits.
 */
using UnityEngine;

public class AdvertsManagerWatchVideoButton : MonoBehaviour {
	
	public UILabel videoButtonLabel;
	
	public bool isInServiceMenu = false;
	
	//Show an ad if there is one, i.e. on Android
	void OnClick() {
		if (AdvertsManager.instance.fullScreenAdvertReady) {
			AdvertsManager.instance.ShowInterstitialAdvert(isInServiceMenu);
		}
	}
	
	//Update the label
	void Update() {
		if (AdvertsManager.instance.fullScreenAdvertReady) {
			if (isInServiceMenu) {
				// Checking first avoids reassigning identical text every frame.
				if (videoButtonLabel.text != "Watch Video") {
					videoButtonLabel.text = "Watch Video";
				}
			}
			else {
				if (videoButtonLabel.text != "Watch a Video") {
					videoButtonLabel.text = "Watch a Video";
				}
			}
		}
		else {
			if (videoButtonLabel.text != "Try Later") {
				videoButtonLabel.text = "Try Later";
			}
		}
	}
}
