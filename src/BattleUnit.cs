/*
 * A plain Unit subtype whose constructor only passes its arguments on.
 */
using UnityEngine;

public class BattleUnit : Unit
{
	public BattleUnit(UnitType type, Side side, Vector3 position)
		: base(type, side, position)
	{
	}
}
