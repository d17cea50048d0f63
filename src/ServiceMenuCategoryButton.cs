using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Does the same job as PullMenuCategoryButton, but drives ServiceMenu.
/// </summary>
public class ServiceMenuCategoryButton : MonoBehaviour
{
	public ServiceMenuCategoryType category;
	
	// Determines in which category the Menu will be set to when it is first parsed
	public bool isDefault;
	
	
	/// <summary>
	/// Static and shared by every instance; destroyed buttons take themselves out of it.
	/// </summary>
	public static List<ServiceMenuCategoryButton> serviceMenuButtons = new List<ServiceMenuCategoryButton>();
	
	
	
	void Awake ()
	{
		serviceMenuButtons.Add(this);
	}
	
	
	
	void OnDestroy ()
	{
		serviceMenuButtons.Remove(this);
	}
	
	
	
	// Called when the Menu is created
	void Start ()
	{
		if (isDefault)
		{
			HighlightSelf();
		}
	}
	
	
	
	// Called when the Menu Button is clicked
	void OnClick ()
	{
		// The category enum value becomes ServiceMenu's array index.
		ServiceMenu.instance.ChangeCategory(category);
		
		HighlightSelf();
	}
	
	
	
	// Makes sure only one button is highlighted at any given time
	void HighlightSelf ()
	{
		for (int i=0; i<serviceMenuButtons.Count; i++)
		{
			// If this is null then it'll cause an error so skip this iteration
			if (serviceMenuButtons[i] == null)
				continue;
			
			
			if (serviceMenuButtons[i] == this)
			{
				serviceMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.white;
			}
			else
			{
				serviceMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.gray;
			}
		}
	}
}
