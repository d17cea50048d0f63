/*
 * On click, activates the coins menu object.
 */
using UnityEngine;

public class FreeCoinsMenuOpenButton : MonoBehaviour
{
	public GameObject coinsMenuObject;

	private void OnClick() 
	{
		coinsMenuObject.SetActive(true);
	}
}
