/*
 * Each frame, hides or shows the button's child widgets depending on whether the carousel holds
 * any items, and passes clicks to the service menu only while shown.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ServiceMenuActionButton : MonoBehaviour {
    public ItemCarousel carousel;
    private UIWidget[] mWidgets;
    /// <summary>
    /// Starts true so the first Update hides the widgets if the carousel is empty.
    /// </summary>
    private bool isVisible = true;

    
    void Awake()
    {
        mWidgets = gameObject.GetComponentsInChildren<UIWidget>();
    }

    void Update() {
        UpdateButton();
    }


    void OnClick() {
        // The collider stays active while hidden, so this check is what blocks clicks.
        if (isVisible) { ServiceMenu.instance.PerformButtonAction(false); }
    }

    
    void UpdateButton()
    {
        // Widgets are switched only when visibility changes, not every frame.
        if (isVisible && carousel.numberOfItems < 1)
        {
            for (int i = 0; i < mWidgets.Length; i++) { mWidgets[i].enabled = false; }
            isVisible = false;
        }
        else if(!isVisible && carousel.numberOfItems > 0)
        {
            for (int i = 0; i < mWidgets.Length; i++) { mWidgets[i].enabled = true; }
            isVisible = true;
        }
    }
}
