using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Horizontal carousel on an NGUI grid; 2D items scroll, 3D items are shown one at a time.
/// </summary>
public class ItemCarousel : MonoBehaviour 
{
	public UIGrid itemGrid;
	public int currentItem;
	public int numberOfItems;
	public UIAtlas carouselItemsAtlas;
	public GameObject itemPreviewPrefab;

	private bool isMoving;

	private List<GameObject> carouselItems = new List<GameObject>();

	private void OnEnable()
	{
		isMoving = false;
	}

	// Add a sprite item to the scroll carousel from an atlas
	public void AddItem(string itemSpriteName)
	{
		// The name carries the index, zero-padded so the grid's name sort keeps index order; names
		// are later checked for "3D", so 2D names must not contain it.
		GameObject itemObject = new GameObject("Item " + carouselItems.Count.ToString("D3"));
		UISprite itemSprite = (UISprite)itemObject.AddComponent<UISprite>();

		itemObject.layer = itemGrid.gameObject.layer;
		itemObject.transform.parent = itemGrid.transform;

		itemSprite.atlas = carouselItemsAtlas;
		itemSprite.spriteName = itemSpriteName;
		// Sizes the sprite to its atlas pixel size so grid cells show it unscaled.
		itemSprite.MakePixelPerfect();

		carouselItems.Add(itemObject);
		numberOfItems = carouselItems.Count;
	}

	// Adds a texture item to the scrolling carousel
	public void AddItem(Texture itemTexture)
	{
		GameObject itemObject = new GameObject("Item " + carouselItems.Count.ToString("D3"));
		UITexture itemTextureWidget = (UITexture)itemObject.AddComponent<UITexture>();

		itemObject.layer = itemGrid.gameObject.layer;
		itemObject.transform.parent = itemGrid.transform;

		itemTextureWidget.mainTexture = itemTexture;
		itemTextureWidget.MakePixelPerfect();

		carouselItems.Add(itemObject);
		numberOfItems = carouselItems.Count;
	}
	
	// Adds a 3D object to the scolling carousel
	public void AddItem(GameObject itemObject)
	{
		// Prepare our temp holder
		GameObject tempHolder = new GameObject("Item 3D " + carouselItems.Count);
		tempHolder.transform.parent = itemGrid.transform;
		tempHolder.transform.localPosition = Vector3.zero;
		tempHolder.transform.localPosition = tempHolder.transform.localPosition + new Vector3(0f, 0.2f, -0.2f);
		tempHolder.transform.localScale = Vector3.one;

		// Instantiate the preview prefab
		GameObject previewPrefab = (GameObject)Object.Instantiate(itemPreviewPrefab);
		ShopItemPreview shopItemPreview = previewPrefab.GetComponent<ShopItemPreview>();
		shopItemPreview.previewObject = itemObject;
		previewPrefab.transform.parent = tempHolder.transform;
		previewPrefab.transform.localPosition = Vector3.zero;
		previewPrefab.transform.localRotation = Quaternion.identity;

		// Hide the item if it's not the first
		if(carouselItems.Count > 0)
			tempHolder.SetActive(false);

		carouselItems.Add(tempHolder);
		numberOfItems = carouselItems.Count;
	}

	public void ApplyAddedCarouselItems()
	{
		// Sorting orders children by name before the grid places them.
		itemGrid.sorted = true;
		itemGrid.Reposition();
		itemGrid.repositionNow = true;
	}

	public void ClearItems()
	{
		for(int i = 0; i < carouselItems.Count; i++)
		{
			// Destroy is deferred to end of frame, so the old children still exist during this
			// frame.
			Object.Destroy(carouselItems[i]);
		}

		carouselItems.Clear();

		currentItem = 0;
		numberOfItems = 0;

		// Resets the scroll so item 0 is in view for the next set.
		itemGrid.transform.localPosition = Vector3.zero;
	}

	// Move right
	public void MoveRight()
	{
		// Return early if no items
		if(carouselItems.Count == 0)
			return;
		
		// Increment items
		currentItem++;
		
		// Clamp incremented item to our end of the carousel items
		if(currentItem > carouselItems.Count-1)
			currentItem = carouselItems.Count-1;
		
		// Go to the current item if it is not 3D.
		// Not a great way to go about it either as the user may assign another name containing '3D'
		if(!carouselItems[currentItem].name.Contains("3D"))
		{
			// Restarting stops the old slide so two coroutines never move the grid together.
			if(isMoving)
				StopCoroutine("DoMoveToCurrentItem");
			
			StartCoroutine("DoMoveToCurrentItem");
		}
		else
		{
			// Show the 3D item in the carousel and hide all others
			for(int i = 0; i < carouselItems.Count; i++)
			{
				if(i == currentItem)
				{
					carouselItems[i].SetActive(true);
				}
				else
				{
					carouselItems[i].SetActive(false);
				}
			}
		}
	}

	// Move left
	public void MoveLeft()
	{
		// Return early if no items
		if(carouselItems.Count == 0)
			return;
		
		// Decrement items
		currentItem--;
		
		// Clamp end of carousel items to not go into -1
		if(currentItem < 0)
			currentItem = 0;
		
		// Go to the current item if it is not 3D.
		// Not a great way to go about it either as the user may assign another name containing '3D'
		if(!carouselItems[currentItem].name.Contains("3D"))
		{
			if(isMoving)
				StopCoroutine("DoMoveToCurrentItem");
			
			StartCoroutine("DoMoveToCurrentItem");
		}
		else
		{
			// Show the 3D item in the carousel and hide all others
			for(int i = 0; i < carouselItems.Count; i++)
			{
				if(i == currentItem)
				{
					carouselItems[i].SetActive(true);
				}
				else
				{
					carouselItems[i].SetActive(false);
				}
			}
		}
	}

	// Does the actual movement from current item to target item within the carousel
	private IEnumerator DoMoveToCurrentItem()
	{
		isMoving = true;
		float timeCount = 0f;
		Transform targetTransform = itemGrid.transform;
		Vector3 startPosition = targetTransform.localPosition;
		Vector3 endPosition = startPosition;
		// Each item sits one cellWidth apart, so item 3 with width 200 moves the grid to x -600.
		endPosition.x = -(itemGrid.cellWidth * currentItem);
		
		while(timeCount < 1f)
		{
			targetTransform.localPosition = Vector3.Lerp(startPosition, endPosition, timeCount);
			
			itemGrid.repositionNow = true;
			
			// Speed 4 makes the slide take about a quarter of a second regardless of distance.
			timeCount += Time.deltaTime * 4;
			
			yield return new WaitForEndOfFrame();
		}
		
		// Snaps to the exact end, as the loop may stop short of t 1.
		targetTransform.localPosition = endPosition;
		isMoving = false;
		
		yield break;
	}
}
