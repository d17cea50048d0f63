/*
 * Sets up Reign's ScoreManager on Start. It builds nine leaderboard descriptions, initialises the
 * service and then authenticates the local user. The authentication result sets scoreBoardEnabled,
 * and every public call is ignored until that flag is true. Boards are named by the
 * ScoreCentralScoreboard member's name string. That string is the same ID given to each
 * LeaderboardDesc, so reports and page requests reach the matching board. None is skipped by the
 * send and show calls.
 */
using Reign;
using UnityEngine;

public class ScoreCentral : MonoBehaviour
{
    public static ScoreCentral instance;

    /// <summary>
    /// False until AuthenticateCallback reports success.
    /// </summary>
    public bool scoreBoardEnabled;

    #region Unity_Functions

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    void Start()
    {
        // Initialize score API, create leaderboards and authenticate 
        InitialiseScoreboard();
    }

    #endregion

    #region Public_Methods

    /// <summary>
    /// Uses the enum name as the board ID, e.g. ProFastTruck becomes "ProFastTruck", which is the
    /// ID that NewLeaderboardDesc registered.
    /// </summary>
    public void SendScore(float newScore, ScoreCentralScoreboard scoreboardToPostTo)
    {
        if (scoreboardToPostTo == ScoreCentralScoreboard.None)
        {
            return;
        }

        if (scoreBoardEnabled)
        {
            ScoreManager.ReportScore(scoreboardToPostTo.ToString(), newScore, ReportScoreCallback);
        }
    }

    /// <summary>
    /// Opens the platform's own scores page for one board, using the same enum-name ID as
    /// SendScore.
    /// </summary>
    public void ShowScoreboard(ScoreCentralScoreboard scoreboardToShow)
    {
        if (scoreboardToShow == ScoreCentralScoreboard.None)
        {
            return;
        }

        if (scoreBoardEnabled)
        {
            ScoreManager.ShowNativeScoresPage(scoreboardToShow.ToString(), ShowNativePageCallback);
        }
    }

    public void ShowAchievements()
    {
        if (scoreBoardEnabled)
        {
            // Show a list of user achievements
            ScoreManager.ShowNativeAchievementsPage(ShowNativePageCallback);
        }
    }

    #endregion

    #region Private_Methods

    /// <summary>
    /// Report and page results are ignored; failures leave no trace here.
    /// </summary>
    void ReportScoreCallback(bool succeeded, string errorMessage)
    {
    }

    void ShowNativePageCallback(bool succeeded, string errorMessage)
    {
    }

    /// <summary>
    /// This result alone sets whether scores can be sent or shown.
    /// </summary>
    void AuthenticateCallback(bool succeeded, string errorMessage)
    {
        scoreBoardEnabled = succeeded;
    }

    /// <summary>
    /// One description for each non-None member. Each entry passes the same string as both the Game
    /// Center and the Google Play ID, and the one array serves all platforms.
    /// </summary>
    void InitialiseScoreboard()
    {
        // Create new leaderboards
        LeaderboardDesc[] iOS = new LeaderboardDesc[9];
        iOS[0] = NewLeaderboardDesc(ScoreCentralScoreboard.AmateurBigSpeed, "CgkIp_Hzw_8WEAIQBQ", "CgkIp_Hzw_8WEAIQBQ");
        iOS[1] = NewLeaderboardDesc(ScoreCentralScoreboard.ClubBigSpeed, "CgkIp_Hzw_8WEAIQBg", "CgkIp_Hzw_8WEAIQBg");
        iOS[2] = NewLeaderboardDesc(ScoreCentralScoreboard.ProFastTruck, "CgkIp_Hzw_8WEAIQCA", "CgkIp_Hzw_8WEAIQCA");
        iOS[3] = NewLeaderboardDesc(ScoreCentralScoreboard.ProSmokeyTruck, "CgkIp_Hzw_8WEAIQBw", "CgkIp_Hzw_8WEAIQBw");
        iOS[4] = NewLeaderboardDesc(ScoreCentralScoreboard.QuickRaceHurricane, "CgkIp_Hzw_8WEAIQCg", "CgkIp_Hzw_8WEAIQCg");
        iOS[5] = NewLeaderboardDesc(ScoreCentralScoreboard.QuickRaceSwift, "CgkIp_Hzw_8WEAIQDA", "CgkIp_Hzw_8WEAIQDA");
        iOS[6] = NewLeaderboardDesc(ScoreCentralScoreboard.QuickRaceThunder, "CgkIp_Hzw_8WEAIQCw", "CgkIp_Hzw_8WEAIQCw");
        iOS[7] = NewLeaderboardDesc(ScoreCentralScoreboard.RookieFastTruck, "CgkIp_Hzw_8WEAIQAw", "CgkIp_Hzw_8WEAIQAw");
        iOS[8] = NewLeaderboardDesc(ScoreCentralScoreboard.RookieSmokeyTruck, "CgkIp_Hzw_8WEAIQBA", "CgkIp_Hzw_8WEAIQBA");

        ScoreDesc scoreSettings = new ScoreDesc();
        scoreSettings.LeaderboardDescs = iOS;

        // Settings for platforms
        scoreSettings.Editor_ScoreAPI = ScoreAPIs.None;
        scoreSettings.iOS_ScoreAPI = ScoreAPIs.GameCenter;
        scoreSettings.Android_ScoreAPI = ScoreAPIs.GooglePlay;

        // Initialize the ScoreManager and provide a callback method with the result
        ScoreManager.Init(scoreSettings, ScoreboardInitialiseCallback);
    }

    /// <summary>
    /// Authentication is requested only after a successful init; a failed init leaves
    /// scoreBoardEnabled false.
    /// </summary>
    void ScoreboardInitialiseCallback(bool success, string errorMessage)
    {
        if (success)
        {
            // Authenticate the local user (login to service)
            ScoreManager.Authenticate(AuthenticateCallback);
        }
    }

    /// <summary>
    /// Each board is formatted as a plain number with two decimal places, and its ID is the enum
    /// member's name.
    /// </summary>
    LeaderboardDesc NewLeaderboardDesc(ScoreCentralScoreboard leaderboard, string iOS_Id, string android_Id)
    {
        LeaderboardDesc newDescription = new LeaderboardDesc();
        newDescription.ScoreFormat_DecimalPlaces = 2;
        newDescription.ScoreFormat = LeaderbaordScoreFormats.Numerical;
        newDescription.ID = leaderboard.ToString();
        newDescription.iOS_GameCenter_ID = iOS_Id;
        newDescription.Android_GooglePlay_ID = android_Id;

        return newDescription;
    }

    #endregion
}
