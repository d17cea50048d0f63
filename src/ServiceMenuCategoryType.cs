using System;

/// <summary>
/// Service menu categories, numbered from 0 in the order listed.
/// </summary>
[Serializable]
public enum ServiceMenuCategoryType
{
    Diesel,     // Open the Diesel menu
    EngineOil,  // Open the Engine Oil menu
    GearOil,    // Open the Gear Oil menu
    Nitrous     // Open the Nitrous menu
}
