using UnityEngine;

public class GPSetup : MonoBehaviour
{
	/// <summary>
	/// Per-level completion scoring inputs. The penalties below are deducted per dead unit and per
	/// second.
	/// </summary>
	public int CompletionBonus;
	public int MaxCompletionSeconds;
	public int MaxCompletionDeaths;
	/// <summary>
	/// These two thresholds are plain ints, and nothing here keeps the two-star value below the
	/// three-star value.
	/// </summary>
	public int TwoStarThreshold;
	public int ThreeStarThreshold;
	public UnitType[] BuildingsAvailableToPlayer;
	public UnitType[] UnitsAvailableToPlayer;
	public PowerType[] PowersAvailableToPlayer;
	
	public int DeadUnitPenalty = 50; // Penalty for a unit who dies before the end of a mission
	public int PerSecondPenalty = 1; // Penalty per second taken to complete a mission
	public int PlayerInitialGold = 100; // number of gold when a level starts
	public int PlayerInitialWood = 100; // number of wood when a level starts
	public int PlayerInitialIron = 100; // number of iron when a level starts
	public int PlayerInitialHonour = 100; // number of honour when a level starts
	public int PlayerInitialCommandPower = 3; // number of command powers when a level starts
	public bool EditorCompletionValuesEnabled = true;
	public bool EditorInitialResourcesEnabled = true;
	public bool EditorAvailableUnitsEnabled = true;
	public bool EditorAvailablePowersEnabled = true;
	public bool EditorAvailableBuildingsEnabled = true;
}
