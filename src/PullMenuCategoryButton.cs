using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each button registers itself in a shared static list so that clicking one can grey out all the
/// others.
/// </summary>
public class PullMenuCategoryButton : MonoBehaviour
{
	public PullMenuCategoryType category;
	
	public bool isDefault;
	
	
	
	/// <summary>
	/// Static, so it lives across scene loads; destroyed buttons take themselves out of it.
	/// </summary>
	public static List<PullMenuCategoryButton> pullMenuButtons = new List<PullMenuCategoryButton>();
	
	
	void Awake ()
	{
		pullMenuButtons.Add(this);
	}
	
	
	
	void OnDestroy ()
	{
		pullMenuButtons.Remove(this);
	}
	
	
	
	void Start ()
	{
		if (isDefault)
		{
			HighlightSelf();
		}
	}
	
	
	
	void OnClick ()
	{
		// The menu changes category before the highlight is updated, so the highlight follows the
		// click even if the change does nothing.
		PullMenu.instance.ChangeCategory(category);
		
		HighlightSelf();
	}
	
	
	
	void HighlightSelf ()
	{
		for (int i=0; i<pullMenuButtons.Count; i++)
		{
			// If this is null then it'll cause an error so skip this iteration
			if (pullMenuButtons[i] == null)
				continue;
			
			
			if (pullMenuButtons[i] == this)
			{
				pullMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.white;
			}
			else
			{
				pullMenuButtons[i].GetComponentInChildren<UISprite>().color = Color.gray;
			}
		}
	}
}
