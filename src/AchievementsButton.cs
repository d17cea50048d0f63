/*
 * Forwards a click on this object to the score singleton's achievements display.
 */
using UnityEngine;

public class AchievementsButton : MonoBehaviour {
	
	void OnClick() {
		ScoreCentral.instance.ShowAchievements();
	}
}
