using UnityEngine;

/// <summary>
/// This script also manages the button's visibility, based on the number of Items.
/// </summary>



/// <summary>
/// Handles the area where a user will press to activate 
/// the Shop Button Action.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ShopMenuActionButton : MonoBehaviour {

    /// <summary>
    /// The item carousel.
    /// </summary>
    public ItemCarousel carousel;
    
    /// <summary>
    /// Boolean for whether the button is available for press or not.
    /// </summary>
    bool isVisible = true;
    
    /// <summary>
    /// All the button's UIWidgets.
    /// </summary>
    private UIWidget[] mWidgets;

	void Awake () 
	{
        // Collected once here, so widgets added later are never toggled.
        mWidgets = GetComponentsInChildren<UIWidget>();
	}
	

	void Update () 
	{
        UpdateButton();
	}

    /// <summary>
    /// When user clicks on the button, event is sent to the Shop Menu.
    /// </summary>
    void OnClick()
    {
        // Hiding only disables widgets and never touches the collider, so clicks still arrive
        // while hidden; this check is what blocks the action.
        if (isVisible)
        {
            ShopMenu.instance.PerformButtonAction();
        }
    }


    /// <summary>
    /// Each branch also tests the current state, so the widget loops run only when visibility
    /// changes, not every frame.
    /// </summary>
    private void UpdateButton()
    {
        // Decide to turn off
        if (isVisible && carousel.numberOfItems < 1)
        {
            for (int i = 0; i < mWidgets.Length; ++i)
            {
                mWidgets[i].enabled = false;
            }
            isVisible = false;
        }
        // Decide to turn on
        else if (!isVisible && carousel.numberOfItems > 0)
        {
            for (int i = 0; i < mWidgets.Length; ++i)
            {
                mWidgets[i].enabled = true;
            }
            isVisible = true;
        }
    }
}
