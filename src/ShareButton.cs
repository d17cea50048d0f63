/*
 * On click, captures a screenshot and, once its bytes arrive, passes them to the social share
 * dialog.
 */
using UnityEngine;
using Reign;

public class ShareButton : MonoBehaviour
{

	void OnClick()
	{
		ReignServices.CaptureScreenShot(CaptureScreenShotCallback);
	}
	
	void CaptureScreenShotCallback(byte[] data)
	{
		// Called with the captured image bytes and shares them as raw data.
		SocialManager.Share(data, "DieselDragRacingShareImage", "Diesel Drag Racing", "Time Slip", string.Empty, SocialShareDataTypes.Data);
	}
}
