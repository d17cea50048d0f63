using UnityEngine;

// This script is part of a hiearchy of scripts that controls the customisation menu.
// This script simply notifies ShopMenu.cs of the category that it pertains to, upon being clicked

public class ShopMenuCategoryButton : MonoBehaviour {
	//Open this category when clicked
	public ShopMenuCategoryType category;
	public int subCategoryIndex;

	//Interacts with the relevant shopmenu scripts to change the category that we're carousing
	void OnClick () {
		// The button's inspector values pick the category and subcategory; -1 for the subcategory
		// opens its button list.
		ShopMenu.instance.ChangeCategory(category, subCategoryIndex);
	}
}
