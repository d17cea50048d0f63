/*
 * Creates submenu buttons from a prefab under a UIGrid, and slides a separate transform sideways
 * between two fixed x positions to switch between the main menu and the submenu. Callers add
 * buttons with AddSubMenuButton and then call ApplyAddedButtons so the grid lays them out.
 * ClearSubMenuButtons destroys every listed button before a new set is built. HighlightButton
 * indexes the same list, so its indices follow the order in which buttons were added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Controls the dynamic creation and placement of SubMenu buttons
/// </summary>
public class ButtonCarousel : MonoBehaviour
{
	public UIGrid buttonGrid;
	public GameObject buttonPrefab;
	
	public Transform movingTransform;
	
	
	
	[System.NonSerialized]
	public bool isInSubmenu;
	
	
	
	/// <summary>
	/// Buttons are kept in creation order; HighlightButton indices and the number in each button's
	/// name both refer to this order.
	/// </summary>
	private List<GameObject> subCategoryButtonList = new List<GameObject>();
	
	
	
	public void AddSubMenuButton (string buttonLabel, ShopMenuCategoryType buttonCategory, int buttonSubCategoryIndex)
	{
		GameObject newButtonObject = (GameObject) Instantiate(buttonPrefab);
		UILabel newButtonLabel = newButtonObject.GetComponentInChildren<UILabel>();
		ShopMenuCategoryButton newButtonScript = newButtonObject.GetComponent<ShopMenuCategoryButton>();
		
		newButtonObject.layer = buttonGrid.gameObject.layer;
		
		// Setting parent keeps the world scale, so the local scale is reset to one straight after.
		newButtonObject.transform.parent = buttonGrid.transform;
		newButtonObject.transform.localScale = Vector3.one;
		
		// The count is read before the Add, so the first button is named "Submenu Button 0", the
		// second "Submenu Button 1".
		newButtonObject.name = "Submenu Button " + subCategoryButtonList.Count;
		newButtonLabel.text = buttonLabel;
		newButtonScript.category = buttonCategory;
		newButtonScript.subCategoryIndex = buttonSubCategoryIndex;
		
		
		subCategoryButtonList.Add(newButtonObject);
	}
	
	
	
	public void ApplyAddedButtons ()
	{
		buttonGrid.sorted = true;
		// Lays the buttons out at once and also flags the grid to reposition again on its own
		// update.
		buttonGrid.Reposition();
		buttonGrid.repositionNow = true;
	}
	
	
	
	/// <summary>
	/// Removes and destroys all of the created menu buttons in preparation for creating new ones
	/// </summary>
	public void ClearSubMenuButtons ()
	{
		for (int i=0; i<subCategoryButtonList.Count; i++)
		{
			Destroy(subCategoryButtonList[i]);
		}
		
		subCategoryButtonList.Clear();
	}
	
	
	
	/// <summary>
	/// Darkens all buttons except the given button
	/// </summary>
	public void HighlightButton (int buttonToHighlight)
	{
		// An index outside the list, such as -1, leaves every button gray.
		for (int i=0; i<subCategoryButtonList.Count; i++)
		{
			if (i == buttonToHighlight)
			{
				subCategoryButtonList[i].GetComponentInChildren<UISprite>().color = Color.white;
			}
			else
			{
				subCategoryButtonList[i].GetComponentInChildren<UISprite>().color = Color.gray;
			}
		}
	}
	
	
	
	public void MoveToMainMenu ()
	{
		if (!isInSubmenu)
			return;
		
		// Cancels any slide still running, so the new slide starts from the transform's current
		// position.
		StopCoroutine("DoMoveMenu");
		StartCoroutine("DoMoveMenu", true);
	}
	
	
	
	public void MoveToSubMenu ()
	{
		if (isInSubmenu)
			return;
		
		StopCoroutine("DoMoveMenu");
		StartCoroutine("DoMoveMenu", false);
	}
	
	
	
	/// <summary>
	/// Moves x from its current value to 152 (main menu) or -149 (submenu). timeCount rises by four
	/// times the frame time, so a slide takes about a quarter second, about 15 frames at 60 fps.
	/// </summary>
	private IEnumerator DoMoveMenu (bool movingToMainMenu)
	{
		float timeCount = 0;
		Transform targetTransform = movingTransform;
		
		Vector3 startPosition = targetTransform.localPosition;
		Vector3 endPosition = startPosition;
		
		if (movingToMainMenu)
		{
			endPosition.x = 152;
		}
		else
		{
			endPosition.x = -149;
		}
		
		
		while (timeCount < 1)
		{
			targetTransform.localPosition = Vector3.Lerp(startPosition, endPosition, timeCount);
			buttonGrid.repositionNow = true;
			
			timeCount += (Time.deltaTime * 4);
			
			yield return new WaitForEndOfFrame();
		}
		
		// The last Lerp step stops short of 1, so the position is snapped exactly onto the end.
		targetTransform.localPosition = endPosition;
		
		if (movingToMainMenu)
		{
			// The flag changes only once the slide has finished, so during a slide the Move guards
			// still see the old state.
			isInSubmenu = false;
		}
		else
		{
			isInSubmenu = true;
		}
	}
}
