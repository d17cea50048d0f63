/*
 * On click, closes the points dialog through its static instance.
 */
using UnityEngine;

public class PointsDialogCloseButton : MonoBehaviour 
{
	private void OnClick()
	{
		PointsDialog.instance.CloseDialog();
	}
}
