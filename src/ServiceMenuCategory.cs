using System;
using UnityEngine;


/// <summary>
/// A single service purchase; amount replaces the stored level outright rather than adding to it.
/// </summary>
[Serializable]
public class ServiceMenuItem
{
	// The name used to identify this item in the GUI
	public string name;
	
	// The sprite which points to the image representing this item
	public string spriteName;
	
	// The amount in game credits needed to purchase this item
	public string cost;
	
	// The fluid level applied when this item is purchased
	public int amount;
	
	// The HP modifier applied when this item is purchased
	public int hpModifier;
	
	// Is this item obtained by watching an advert
	public bool isAdItem;
}



/// <summary>
/// A data structure containing the name of a category within the service menu and an array of
/// items within that category
/// </summary>
[Serializable]
public class ServiceMenuCategory
{
	// The name used to identify this category in the GUI
	public string name;
	
	// The type of this category (used to determine what service action is performed
	// when a purchase is made)
	public ServiceMenuCategoryType categoryType;
	
	// All the items which are contained within this category
	public ServiceMenuItem[] items;
}
