using System;

/// <summary>
/// Shop menu categories, numbered from 0 in the order listed; add new ones at the end to keep
/// existing values.
/// </summary>
[Serializable]
public enum ShopMenuCategoryType
{
    Trucks, // Open the Trucks menu
    Engine, // Open the Engine menu
    Turbo,  // Open the Turbo menu
    Fuel, // Open the Fuel menu
    DriveTrain, // Open the DriveTrain menu
    Transmission,   // Open
    Suspension, // Open
    Points, // Open the Points menu
}
