using UnityEngine;

public class TapjoyOfferWallButton : MonoBehaviour
{
    #region Button_Handling

    /// <summary>
    /// Requires TapjoyCentral.instance to exist already, created in this scene or an earlier one.
    /// </summary>
    void OnClick()
    {
        Debug.Log("Offer Wall Button Pressed");

        // Get an instance of Tapjoy Central
        TapjoyCentral.instance.ShowOfferWall();
    }

    #endregion
}
