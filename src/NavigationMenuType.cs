using System;

/// <summary>
/// Menus a navigation action can open; Back names no particular menu.
/// </summary>
[Serializable]
public enum NavigationMenuType
{
    Back,       // Back... 
    Main,       // Open the main menu
    Pull,       // Open the pull menu
    Shop,       // Open the shop menu
    Garage,     // Open the garge menu
    Service,    // Open the service menu
    Options,    // Open the options menu
    Leaderboards    // Open the Leaderboards
}
