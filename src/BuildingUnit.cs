using UnityEngine;

public class BuildingUnit : Unit
{
	/// <summary>
	/// What each unit type costs to build or to deploy, by UnitType.
	/// </summary>
	static readonly int[] ms_buildCosts = { 40, 50, 30, 80, 150, 100 };

	public BuildingUnit(UnitType type, Side side, Vector3 position)
		: base(type, side, position)
	{
	}

	/// <summary>
	/// True while the building is cut off from its side's base.
	/// </summary>
	public bool IsOrphaned { get; set; }

	public static int GetBuildCost(UnitType unitType)
	{
		return ms_buildCosts[(int)unitType];
	}
}
