/*
 * On click, activates the options menu object.
 */
using UnityEngine;

public class OptionsMenuOpenButton : MonoBehaviour 
{
	public GameObject optionsMenuObject;

	private void OnClick() 
	{
		optionsMenuObject.SetActive(true);
	}
}
