/*
 * Base for units: a fixed type and side, a movable position, and type checks based on UnitType
 * order.
 */
using UnityEngine;

public abstract class Unit
{
	protected Unit(UnitType type, Side side, Vector3 position)
	{
		Type = type;
		Side = side;
		Position = position;
	}

	public UnitType Type { get; private set; }

	public Side Side { get; private set; }

	public Vector3 Position { get; set; }

	public static bool IsBuildingUnit(UnitType type)
	{
		// Dojo (4) and Sawmill (5) pass, so Archer through Cavalry are battle units.
		return type >= UnitType.Dojo;
	}

	public static bool IsBattleUnit(UnitType type)
	{
		return !IsBuildingUnit(type);
	}
}
