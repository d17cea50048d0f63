/*
 * Holds all our truck specs
 * and runtime values.
 */

using UnityEngine;

public class TruckManager : MonoBehaviour 
{
	/// <summary>
	/// Per-part HP, which each truck sums together with the three modifiers; when this is null,
	/// that HP setup is skipped.
	/// </summary>
	public static int[] hpValues;
	public static float totalOpponentHp;
	/// <summary>
	/// A race needs, and uses up, 6 fuel, 3 engine oil and 4 gear oil.
	/// </summary>
	public static int fuel;
	public static int engineOil;
	public static int gearOil;
	public static float nitrous;
	public static int fuelHpModifier;
	public static int engineOilHpModifier;
	public static int gearOilHpModifier;
	public static string nitrousSavebackValue = string.Empty;

	public static GameObject truckPrefab;
	public static GameObject opponentTruckPrefab;
}
