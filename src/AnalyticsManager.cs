/*
 * Requests a fixed URL once at startup and quits the application only if the reply is exactly NO;
 * request errors or any other reply leave the game running.
 */
using UnityEngine;
using System.Collections;

public class AnalyticsManager : MonoBehaviour {

	void Start () {
		StartCoroutine(DoAnalytics());
	}
	
	//WWW IENumerator go!
	IEnumerator DoAnalytics() {
		string analyticsUrl = string.Empty;
		
		analyticsUrl = "http://www.games.example/DieselDragRacing/Android/analytics.php";
		
		WWW request = new WWW(analyticsUrl);
		
		yield return request;
		
		if (string.IsNullOrEmpty(request.error)) {
			//Response OK
			if (request.text == "NO") {
				//The server refused, so quit
				Debug.Log("Analytics Error");
				Application.Quit();
			}
			else {
				Debug.Log("Analytics OK");
			}
		}
	}
}
