/*
 * Restores normal time speed, then fades back to level 0.
 */
using UnityEngine;

public class ExitGameButton : MonoBehaviour
{

	void OnClick()
	{
		// The race runs at CountDownManager.timeScaleModifier, so this undoes that before leaving.
		Time.timeScale = 1.0f;
		FadeManager.instance.SwitchLevel(0);	
	}
}
