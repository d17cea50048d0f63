/*
 * On click, cycles the shared follow camera to its next angle.
 */
using UnityEngine;

public class CameraAngleToggleButton : MonoBehaviour
{

	void OnClick()
	{
		CarFollowCamera.instance.SwitchAngle();	
	}
}
