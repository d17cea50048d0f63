/*
 * Each frame, hides every widget under this button while the carousel is empty or the label text
 * is empty, and shows them again once both hold. A click asks the pull menu to perform its action,
 * but only while the button is visible.
 */
using UnityEngine;

[RequireComponent( typeof(BoxCollider) )]
public class PullMenuActionButton : MonoBehaviour
{
	public ItemCarousel carousel;
	private UIWidget[] mWidgets;
	private UILabel mLabel;
	
	// Visibility
	private bool isVisible = true;
	
	void Awake()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
		mLabel = GetComponentInChildren<UILabel>();
	}

	void Update()
	{
		UpdateButton();
	}
	
	void OnClick()
	{
		// Disabling widgets leaves the collider active, so clicks still arrive while hidden and
		// must be ignored here.
		if (isVisible)
		{
			PullMenu.instance.PerformButtonAction();
		}
	}
	
	void UpdateButton()
	{
		if (isVisible)
		{
			if (carousel.numberOfItems < 1 || mLabel.text == string.Empty)
			{
				// Hide it
				for (int i = 0; i < mWidgets.Length; i++)
				{
					mWidgets[i].enabled = false;
				}
				isVisible = false;
				
				return;
			}
		}
		
		if (!isVisible)
		{
			if (carousel.numberOfItems > 0 && mLabel.text != string.Empty)
			{
				// Show it
				for (int i = 0; i < mWidgets.Length; i++)
				{
					mWidgets[i].enabled = true;
				}
				isVisible = true;
			}
		}
	}
}
