/// <summary>
/// Leaderboard keys whose names double as IDs; ScoreCentral skips None.
/// </summary>
public enum ScoreCentralScoreboard
{
    None,
    RookieFastTruck,
    RookieSmokeyTruck,
    AmateurBigSpeed,
    ClubBigSpeed,
    ProSmokeyTruck,
    ProFastTruck,
    QuickRaceHurricane,
    QuickRaceThunder,
    QuickRaceSwift,
}
