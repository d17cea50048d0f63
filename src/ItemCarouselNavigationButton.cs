/*
 * Hides its sprite while the carousel has fewer than two items or the current race is locked,
 * shows it again otherwise, and turns clicks into a carousel move in the direction set by
 * moveRight.
 */
using UnityEngine;

[RequireComponent( typeof(BoxCollider) )]
public class ItemCarouselNavigationButton : MonoBehaviour
{
	public ItemCarousel carousel;
	public bool moveRight;
	
	private UISprite mSprite;
	private bool isVisible = true;
	
	void Awake()
	{
		mSprite = GetComponent<UISprite>();
	}
	
	void OnClick()
	{
		// Only the sprite is disabled, so the collider still receives clicks while hidden, and
		// they are dropped here.
		if (isVisible)
		{
			if (moveRight)
			{
				carousel.MoveRight();
			}
			else
			{
				carousel.MoveLeft();	
			}
		}
	}

	void Update()
	{
		if (isVisible)
		{
			if (carousel.numberOfItems < 2 || PullMenu.currentRaceLocked)
			{
				// Hide it
				mSprite.enabled = false;
				isVisible = false;
				
				return;
			}
		}
		
		if (!isVisible)
		{
			if (carousel.numberOfItems > 1 && !PullMenu.currentRaceLocked)
			{
				// Show it
				mSprite.enabled = true;
				isVisible = true;
			}
		}
	}
}
