/*
 * Button that opens a leaderboard through ScoreCentral. The end-of-race variant picks the board
 * for the race just run; the other variant uses the board of the truck currently selected in the
 * shop.
 */
using UnityEngine;

public class LeaderboardButton : MonoBehaviour
{
    public bool endOfRaceButton;

    #region Unity_Functions

    void Start()
    {
        // A shop-side button with no selected truck has no board to show, so it removes itself.
        if (!endOfRaceButton && ShopMenu.instance.currentTruck == null)
        {
            Destroy (this.gameObject);
        }
    }

    void OnClick()
    {
        if (endOfRaceButton)
        {
            // Quick pulls use the player truck's own board; other pulls use the board that
            // PullMenu recorded.
            if (PullMenu.isQuickPull)
            {
                // If it's a quick pull, show the specific race scoreboard
                ScoreCentral.instance.ShowScoreboard(RaceController.instance.playerTruck.scoreboardName);
            }
            else
            {
                ScoreCentral.instance.ShowScoreboard(PullMenu.currentScoreboard);
            }
        }
        else
        {
            ScoreCentral.instance.ShowScoreboard(ShopMenu.instance.currentTruck.gameObjectReference.GetComponent<TruckController>().scoreboardName);
        }
    }

    #endregion
}
