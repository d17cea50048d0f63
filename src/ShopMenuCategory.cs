using System;
using UnityEngine;


/// <summary>
/// A single shop part or IAP pack.
/// </summary>
[Serializable]
public class ShopMenuItem
{
	// The name used to identify this item in the GUI
	public string name;
	
	// The sprite which points to the image representing this item
	public string spriteName;
	
	// The GameObject containing the mesh and materials needed to disguise
	// this player's vehicle
	public GameObject gameObjectReference;
	
	// The amount in game credits needed to purchase this item
	public string cost;
	
	// Optional delta HP values which can be applied when this part is selected
	public float[] deltaHpValues;
	
	// Is this item available for In-App purchase
	public bool isIap;
	
	// The IAP SKU/Identifier of this item (must be filled out if isIap == true)
	public string iapIdentifier;
	
	// Is this item a currency pack
	public bool isPointsIap;
	
	// The quantity of points to award if this is a pointsIap pack
	public int pointsIapAmount;
	
	// Indicates whether or not this item has been already purchased
	public bool isPurchased;
	
	// Indicates whether or not this item is the currently equipped part
	public bool isInstalled;
	
	/// <summary>
	/// Marks the item as one obtained by watching an advert.
	/// </summary>
	public bool isAdItem;
}



/// <summary>
/// A data structure containing the name of a category within the shop and an array of
/// sub-categories within that category
/// </summary>
[Serializable]
public class ShopMenuCategory
{
	// The name used to identify this category in the GUI
	public string name;
	
	// The type of this category (used to determine which shop category image to display)
	public ShopMenuCategoryType categoryType;
	
	// All the sub-categories within this category
	public ShopMenuSubCategory[] subCategories;
}



/// <summary>
/// A data structure containing the name of a sub-category within the shop and an array of
/// items within that sub-category
/// </summary>
[Serializable]
public class ShopMenuSubCategory
{
	// The name used to identify this sub-category in the GUI
	public string name;
	
	// All the items which are contained within this sub-category
	public ShopMenuItem[] items;
}
