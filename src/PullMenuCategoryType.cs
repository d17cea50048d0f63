using System;

/// <summary>
/// Pull menu categories; QuickRace comes first, so it has value 0.
/// </summary>
[Serializable]
public enum PullMenuCategoryType
{
    QuickRace,
    Rookie,     // Open the Rookie menu
    Novice,     // Open the Novice menu
    Amateur,    // Open the Amateur menu
    Club,       // Open the Club menu
    Pro         // Open the Pro menu
}
